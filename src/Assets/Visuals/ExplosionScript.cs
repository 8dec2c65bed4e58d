/*
 * Removes the explosion object once AnimationCompleted is invoked.
 */
using UnityEngine;

public class ExplosionScript : MonoBehaviour {

    public void AnimationCompleted()
    {
        Destroy(gameObject);
    }
}

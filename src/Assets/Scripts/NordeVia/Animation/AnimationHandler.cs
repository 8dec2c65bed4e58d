/*
 * Tells the first JingleAnimation found in the scene to load the next scene once Finished is
 * invoked.
 */
using UnityEngine;

namespace NordeVia.Animation
{
    public class AnimationHandler : MonoBehaviour
    {
        private void Finished()
        {
            FindObjectOfType<JingleAnimation>().LoadNextScene();
        }
    }
}

/*
 * A DOTween demo that moves cubeA and cubeB back and forth by (-2,2,0) from where they start, in
 * endless one-second yoyo loops. One uses the shortcut method and one uses a getter/setter tween.
 */
using UnityEngine;
using DG.Tweening;
public class Basics : MonoBehaviour
{
    public Transform cubeA, cubeB;

    void Start()
    {
        // Sets up DOTween before any tween is made, with recycling off, safe mode on and only
        // errors logged.
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        // Tween any vector3 object
        cubeA.DOMove(new Vector3(-2, 2, 0), 1)
             .SetRelative().SetLoops(-1, LoopType.Yoyo);

        // Tween a method directly
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1)
               .SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}

using UnityEngine;
using DG.Tweening;
public class Sequences : MonoBehaviour
{
    public Transform target;

    void Start()
    {
        Sequence sequence = DOTween.Sequence();

        // Insert the movement tween at the sequence beginning
        sequence.Append(target.DOMoveY(2, 1));
        // Start rotation and position tweens together
        sequence.Join(target.DORotate(new Vector3(0, 135, 0), 1));
        // Scale down after previous two tweens
        sequence.Append(target.DOScaleY(0.2f, 1));
        // Insert a relative position movement at the beginning, lasting the whole sequence
        sequence.Insert(0, target.DOMoveX(4, sequence.Duration()).SetRelative());

        // Make the whole sequence repeat itself 4 times.
        sequence.SetLoops(4, LoopType.Yoyo);
    }
}

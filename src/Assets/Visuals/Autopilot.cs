/*
 * Flies the bird on its own to a point 1 unit above the object named NestEnd, within ±1 on x. It
 * then lands the bird and tells LevelControl the end was reached. X eases over 4 seconds and calls
 * Landing when done, while Y eases alongside it over the same time.
 */
using UnityEngine;
using DG.Tweening;

public class Autopilot : MonoBehaviour {

    private GameObject nestEnd;
    Rigidbody2D rb2d;
    Animator animator;
    Vector2 targetPosition;

    void Start ()
    {
        rb2d = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        nestEnd = GameObject.Find("NestEnd");
        // +- 1
        float randX = nestEnd.transform.position.x + Random.Range(-1f, 1f);
        // +UPPER 1
        float randY = nestEnd.transform.position.y + 1f;
        targetPosition = new Vector2(randX, randY);
        // Clearing the current velocity stops leftover physics motion from adding to the tweened
        // movement.
        rb2d.velocity = Vector2.zero;
        transform.DOMoveX(targetPosition.x, 4f).SetEase(Ease.OutSine).OnComplete(Landing);
        transform.DOMoveY(targetPosition.y, 4f).SetEase(Ease.InOutSine);

        //flap at specific time
        float randStart = Random.Range(0f, 0.5f);
        // A random normalized start time from 0 to 0.5 keeps birds from flapping in step.
        animator.Play("Flap", 0, randStart);
    }
	
    private void Landing()
    {
        animator.Play("Idle");
        // A gravity scale of 1 lets the bird fall under gravity once the tween has placed it.
        rb2d.gravityScale = 1f;
        LevelControl.instance.EndReached();
    }
}

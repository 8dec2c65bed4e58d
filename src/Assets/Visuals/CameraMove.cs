/*
 * Each frame, pushes the camera right whenever it is behind leaderBird's x plus idealPosition,
 * with force equal to the gap, and brakes it otherwise. With no leader, it only brakes.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {

    private Rigidbody2D rb2d;
    private GameObject leaderBird;
    private int idealPosition = 2;

	// Use this for initialization
	void Start () {
        rb2d = GetComponent<Rigidbody2D>();
    }
	
	// Update is called once per frame
	void Update () {
        leaderBird = LevelControl.instance.leaderBird;

        if (leaderBird)
        {
            if (transform.position.x < leaderBird.transform.position.x + idealPosition)
            {
                // With the leader at 10 and the camera at 9, the target is 12, so the force is
                // 12-9=3.
                rb2d.AddForce(new Vector2(leaderBird.transform.position.x + idealPosition - transform.position.x, 0));
            }
            else if (rb2d.velocity.x > 1f)
            {
                // Braking applies only above 1 unit/s, with a force of 80% of the velocity pointed
                // against it.
                rb2d.AddForce(new Vector2(-rb2d.velocity.x * 0.8f, 0));
            }
        }
        else
        {
            // When the leader is gone, the camera always brakes and coasts to a stop.
            rb2d.AddForce(new Vector2(-rb2d.velocity.x * 0.8f, 0));
        }
	}
}

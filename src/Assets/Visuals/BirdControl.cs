/*
 * Drives one bird each physics step. While the mouse button, up arrow or space is held, it flaps
 * and adds rightward and upward force, doubled for the leader. Rightward speed is damped, and
 * followers are pulled toward an offset from LevelControl's leaderBird. A bird outside the
 * camera's x range by destroyLimitX is destroyed, and LevelControl is told if it was the leader.
 * SetLeader and SetSmall switch a bird between leader and follower size and mass.
 */
using UnityEngine;
using DG.Tweening;

public class BirdControl : MonoBehaviour {

    public float upForce;
    public float rightForce;
    public float leaderDistance;
    private Rigidbody2D rb2d;
    private Animator animator;
    private bool isFlying;
    private Vector2 optimalPositionToLeader;

    void Awake ()
    {
        rb2d = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }

    private void Start()
    {
        // x, y pozice vuci vedouci
        optimalPositionToLeader = new Vector2(Random.Range(leaderDistance - 1, leaderDistance + 1), Random.Range(-0.25f, 0.25f));
    }

    void FixedUpdate ()
    {
        Vector2 forces = new Vector2(0, 0);

        //try moving up
        if (Input.GetMouseButton(0) || Input.GetKey("up") || Input.GetKey("space"))
        {
            if ( ! isFlying)
            {
                // A random start frame from 0 to 0.5 keeps flock members from flapping in unison.
                float startFrame = Random.Range(0f, 0.5f);
                animator.Play("Flap", 0, startFrame);
                isFlying = true;
            }

            // Vedouci pta - silnejsi tah nahoru i do predu
            float forceUplift;
            if (gameObject == LevelControl.instance.leaderBird)
            {
                forceUplift = 2f;
            }
            else
            {
                forceUplift = 1f;
            }

            //flap wings
            forces += new Vector2(rightForce * forceUplift, upForce * forceUplift);
        }
        else if (isFlying)
        {
            animator.Play("Idle");
            isFlying = false;
        }

        //slow down movement to the right
        if (rb2d.velocity.x > 0)
        {
            // The force is the negative of x velocity, so rightward speed decays like drag.
            // Leftward motion is not damped.
            forces += new Vector2( -rb2d.velocity.x, 0);
        }

        //force towards leader
        if (gameObject != LevelControl.instance.leaderBird)
        {
            // This acts like a spring toward the offset. With the leader at x=10, an offset x of 5
            // and the bird at x=3, the x force is 10-5-3=2. The y error is multiplied by 4, so
            // height in the formation is held more firmly.
            forces += new Vector2(LevelControl.instance.leaderBird.transform.position.x - optimalPositionToLeader.x - transform.position.x, (LevelControl.instance.leaderBird.transform.position.y - optimalPositionToLeader.y - transform.position.y) * 4);
        }

        //destroy outside area
        if (transform.position.x < Camera.main.transform.position.x - LevelControl.instance.destroyLimitX
            || transform.position.x > Camera.main.transform.position.x + LevelControl.instance.destroyLimitX)
        {
            // The leader check has to come before Destroy. Destroy takes effect only at the end of
            // the frame, so the AddForce below still runs this step.
            if (gameObject == LevelControl.instance.leaderBird)
            {
                LevelControl.instance.LeaderLost();
            }
            Destroy(gameObject);
        }

        //send forces to rigibody
        rb2d.AddForce(forces);
    }

    /// <summary>
    /// Shrinks the bird to half scale over 0.3 seconds and gives it mass 1, the follower
    /// counterpart of SetLeader.
    /// </summary>
    private void SetSmall()
    {
        transform.DOScale(0.5f, 0.3f);
        GetComponent<Rigidbody2D>().mass = 1f;
    }

    /// <summary>
    /// Called from LevelControl when the previous leader is lost
    /// </summary>
    public void SetLeader()
    {
        // A leader is full scale with mass 2, twice a small bird's mass.
        transform.DOScale(1f, 0.3f);
        GetComponent<Rigidbody2D>().mass = 2f;
        GetComponent<SpriteRenderer>().sortingOrder = 20; //pozadi 2 nadchoziri trnky 5 kytky 25
    }
}

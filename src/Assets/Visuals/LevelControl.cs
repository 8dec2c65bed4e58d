/*
 * Coordinates one level of a bird flock. It picks the bird type for the nests from the leader's
 * name and hands leadership to another bird when the leader is lost. For the finish it switches
 * birds, camera and parallax to scripted motion, then chooses between the continue button and the
 * fail screen. It shares state with other scripts through the static instance and GameControl's
 * gameOver, endReached, birdNum and sfxVolume.
 */
using UnityEngine;
using DG.Tweening;

public class LevelControl : MonoBehaviour {

    public static LevelControl instance;
    public GameObject birds;
    public GameObject leaderBird;
    public GameObject failScreen;
    public GameObject continueButton;
    public GameObject paralax;
    public AudioClip gameOverSound;
    public string birdType;
    public int destroyLimitX;
    public float paralaxSpeedScale;

    void Awake()
    {
        // Set in Awake so that other objects can reach it from their own Start.
        instance = this;
    }

    // Use this for initialization
    void Start () {

        // Both flags are reset so the new level starts neither over nor finished.
        GameControl.instance.gameOver = false;
        GameControl.instance.endReached = false;

        // Vypnuti jinych nez aktualniho ptaka v hnizdech
        switch (leaderBird.name)
        {
            case "BluetitLeader":
                birdType = "Bluetit";
                break;
            case "GoldfinchLeader":
                birdType = "Goldfinch";
                break;
            // Any leader name other than the two above, a Sparrow leader included, falls back to
            // Sparrow.
            default:
                birdType = "Sparrow";
                break;
        }
        print(birdType);
        GameObject nests = GameObject.Find("Nests");

        // Vsechny zdroje
        for (int j = 0; j < nests.transform.childCount; j++)
        {
            GameObject nest = nests.transform.GetChild(j).gameObject;
            if (nest.tag == "SpawnNest") // doplnuje
            {
                // Vsechny ptaci v dane zdroji
                for (int i = 0; i < nest.transform.childCount; i++)
                {
                    GameObject bird = nest.transform.GetChild(i).gameObject;
                    // In each SpawnNest only the child named exactly like birdType stays active;
                    // nests with other tags are left as they are.
                    bird.SetActive(bird.name == birdType);
                }
            }
        }
    }

    public void LeaderLost()
    {
        GameObject nextBird = null;
        // Starting at the window's left edge means the first bird inside the window always
        // qualifies.
        float nextBirdPosition = Camera.main.transform.position.x - destroyLimitX;

        //find bird after leader
        for (int i = 0; i < birds.transform.childCount; i++)
        {
            if (birds.transform.GetChild(i).position.x >= Camera.main.transform.position.x - destroyLimitX)
            {
                if (birds.transform.GetChild(i).position.x <= Camera.main.transform.position.x + destroyLimitX)
                {
                    GameObject bird = birds.transform.GetChild(i).gameObject;
                    float birdPos = bird.transform.position.x;
                    // Keeps the rightmost bird within camera x ± destroyLimitX, and because of >=
                    // a later child wins a tie. For example, with the camera at 10, a limit of 5
                    // and birds at 7, 12 and 16, the window is 5..15, so the bird at 12 becomes
                    // leader.
                    if (birdPos >= nextBirdPosition)
                    {
                        nextBird = bird;
                        nextBirdPosition = birdPos;
                    }
                }
            }
        }

        if (nextBird)
        {
            leaderBird = nextBird;
            nextBird.GetComponent<BirdControl>().SetLeader();
        }
        else
        {
            //game over
            StartCoroutine(GameOver());
        }
    }

    public void Autopilot()
    {
        //turn off birds
        for (int i = 0; i < birds.transform.childCount; i++)
        {
            GameObject bird = birds.transform.GetChild(i).gameObject;
            bird.GetComponent<BirdControl>().enabled = false;
            bird.GetComponent<Autopilot>().enabled = true;
            bird.GetComponent<Rigidbody2D>().gravityScale = 0;
        }

        //detrming finish direction
        Camera.main.GetComponent<CameraMove>().enabled = false;
        Camera.main.GetComponent<CameraAutoPilot>().enabled = true;
        GameObject nestEnd = GameObject.Find("NestEnd");
        for (int i = 0; i < paralax.transform.childCount; i++)
        {
            GameObject par = paralax.transform.GetChild(i).gameObject;
            par.GetComponent<ScrollingObject>().enabled = false;
            par.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            // Each layer moves by the camera's remaining distance to NestEnd times
            // paralaxSpeedScale over 3 s; for example, NestEnd at 50, the camera at 30 and a scale
            // of 0.5 give +10 units.
            par.transform.DOMoveX(par.transform.position.x + ((nestEnd.transform.position.x - Camera.main.transform.position.x) * paralaxSpeedScale), 3f).SetEase(Ease.OutSine);

        }
    }

    public void EndReached()
    {
        GameControl.instance.birdNum = birds.transform.childCount;
        // More than one bird left allows continuing, while one or none shows the fail screen.
        if (birds.transform.childCount > 1)
        {
            continueButton.SetActive(true);
        }
        else
        {
            failScreen.SetActive(true);
        }
        GameControl.instance.endReached = true;
    }

    private System.Collections.IEnumerator GameOver()
    {
        yield return new WaitForSeconds(0.5f);
        failScreen.SetActive(true);
        GameControl.instance.gameOver = true;
        // The sound plays at the camera's x with y and z at zero, through a temporary source at
        // the stored SFX volume.
        Vector3 soundPosition = new Vector3(Camera.main.transform.position.x, 0f, 0f);
        AudioSource.PlayClipAtPoint(gameOverSound, soundPosition, GameControl.instance.sfxVolume);
    }
}

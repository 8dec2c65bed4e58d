/*
 * Turns a nest into a flock spawner: when the level's leader bird enters the trigger, the nest
 * switches itself off, hides its child named after LevelControl's current bird type, and spawns
 * birdsNum birds of the matching prefab at that child's position under the scene's Birds object.
 */
using UnityEngine;

public class NestHitControl : MonoBehaviour
{
    public GameObject sparrowPrefab;
    public GameObject bluetitPrefab;
    public GameObject goldfinchPrefab;

    public int birdsNum;

    private BoxCollider2D bc2d;

    // Start is called before the first frame update
    void Start()
    {
        bc2d = GetComponent<BoxCollider2D>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject == LevelControl.instance.leaderBird)
        {
            // Disable current script
            this.enabled = false;
            // Disabling both the script and the collider keeps a second contact from spawning
            // again.
            bc2d.enabled = false;

            // Spawn birds rest type of birds
            GameObject bird;
            switch (LevelControl.instance.birdType)
            {
                case "Bluetit":
                    bird = bluetitPrefab;
                    break;
                case "Goldfinch":
                    bird = goldfinchPrefab;
                    break;
                // Any other birdType value, not just Sparrow, uses the sparrow prefab.
                default:
                    // "Sparrow"
                    bird = sparrowPrefab;
                    break;
            }

            // Get leader bird child object
            GameObject leader = transform.Find(LevelControl.instance.birdType).gameObject;
            // disable
            leader.SetActive(false);

            for (int i = 0; i < birdsNum; i++)
            {
                GameObject bird_instance = Instantiate(bird, leader.transform.position, Quaternion.identity);
                bird_instance.transform.parent = GameObject.Find("Birds").transform;
                SpriteRenderer bird_instance_sr = bird_instance.GetComponent<SpriteRenderer>();
                // Each bird sorts one step above the last: with birdsNum 3, the orders are base,
                // base+1 and base+2.
                bird_instance_sr.sortingOrder += i;
            }
        }
    }
}

using UnityEngine;

public class ScrollingObject : MonoBehaviour
{
    private float speedScale;
    private Rigidbody2D rb2d;
    private Rigidbody2D cameraRb2d;

    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        cameraRb2d = Camera.main.GetComponent<Rigidbody2D>();
        speedScale = LevelControl.instance.paralaxSpeedScale;
    }

    // Update is called once per frame
    void Update()
    {
        rb2d.velocity = new Vector2 (cameraRb2d.velocity.x * speedScale, 0f);
    }
}

/*
 * Loops a background tile: once it is a full tile width (16 units) behind the camera, it jumps
 * forward by partsTotal tile widths.
 */
using UnityEngine;

public class RepeatingBackground : MonoBehaviour
{
    private float groundHorizontalLength;
    public int partsTotal = 2;
    private Rigidbody2D cameraRb2d;

    // Start is called before the first frame update
    void Start()
    {
        cameraRb2d = Camera.main.GetComponent<Rigidbody2D>();
        groundHorizontalLength = 16f;
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.x < cameraRb2d.transform.position.x - groundHorizontalLength)
        {
            RepositionBackground();
        }
    }
    private void RepositionBackground()
    {
        // With the default two parts of 16 units, the jump is 32 units.
        Vector2 groundOffset = new Vector2(groundHorizontalLength * partsTotal, 0);
        transform.position = (Vector2)transform.position + groundOffset;
    }
}

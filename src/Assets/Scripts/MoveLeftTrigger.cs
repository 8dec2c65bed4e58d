/*
 * Starts moving left when first touched, then is destroyed once ten units behind the camera.
 */
using UnityEngine;

public class MoveLeftTrigger : MonoBehaviour
{
    public float speed;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        GetComponent<Rigidbody2D>().velocity = new Vector2(-speed, 0);
        // Disabling the collider keeps later contacts from firing this again.
        GetComponent<BoxCollider2D>().enabled = false;
    }

    private void Update()
    {
        if(transform.position.x < Camera.main.transform.position.x - 10)
        {
            Destroy(gameObject);
        }
    }
}

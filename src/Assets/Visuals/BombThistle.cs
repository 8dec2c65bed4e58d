/*
 * On any trigger contact, spawns the explosion prefab at this position under the same parent and
 * deactivates itself.
 */
using UnityEngine;

public class BombThistle : MonoBehaviour {

    public GameObject explosionPrefab;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        GameObject explosion = Instantiate(explosionPrefab, transform.position, Quaternion.identity);
        explosion.transform.parent = transform.parent;
        gameObject.SetActive(false);
    }
}

using UnityEngine;

public class ObjectSpawner : MonoBehaviour
{
    public GameObject prefab;
    public float spawnTime;
    public float minX, maxX, minY, maxY;

    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("Spawn", 0f, spawnTime);
    }

    private void Spawn()
    {
        GameObject instance = Instantiate(prefab, transform.position + new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 0), Quaternion.identity);
        float scale = Random.Range(0.6f, 1.0f);
        instance.transform.localScale = new Vector3(scale, scale, 1);
    }

    // Update is called once per frame
    void Update()
    {
        if(transform.position.x < -10)
        {
            CancelInvoke();
        }
    }
}

using UnityEngine;

public class DestroyerHorizontal : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		if (transform.position.y > 7 || transform.position.y < -7)
        {
            Destroy(gameObject);
        }
	}
}

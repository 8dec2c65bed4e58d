/*
 * On the first trigger contact, turns off its own collider so it cannot fire again and switches
 * the level to autopilot.
 */
using UnityEngine;

public class AutopilotStarter : MonoBehaviour {

    private BoxCollider2D bc2d;

    // Use this for initialization
    void Start () {
        bc2d = GetComponent<BoxCollider2D>();
    }
	
    private void OnTriggerEnter2D(Collider2D collision)
    {
        bc2d.enabled = false;
        LevelControl.instance.Autopilot();
    }
}

/*
 * Stops the camera's rigidbody and eases its x to the NestEnd object's x over 3 seconds, leaving y
 * unchanged.
 */
using UnityEngine;
using DG.Tweening;

public class CameraAutoPilot : MonoBehaviour {

    private GameObject nestEnd;

    // Use this for initialization
    void Start () {
        gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        nestEnd = GameObject.Find("NestEnd");
        transform.DOMoveX(nestEnd.transform.position.x, 3f).SetEase(Ease.OutSine);
    }
}

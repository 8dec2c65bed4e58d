using UnityEngine;

public class Flower : MonoBehaviour {

    public string direction = "CW";
    public int speed = 2;
    private int dir;

    // Use this for initialization
    void Start () {
        switch (direction)
        {
            case "CW":
                dir = -1;
                break;
            case "CCW":
                dir = 1;
                break;
        }
    }

    // Update is called once per frame
    void Update () {
        transform.Rotate(0, 0, speed * dir);
    }
}

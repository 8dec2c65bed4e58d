using UnityEngine;

public class ResizeView : MonoBehaviour
{
    private float initialSize;
    private float targetAspect;

    // Start is called before the first frame update
    void Start()
    {
        // Save the initial configuration of the camera
        initialSize = Camera.main.orthographicSize;

        // Calcukate the targeted aspect
        targetAspect = 1920f / 1080f;

        // Resize the camera
        Camera.main.orthographicSize = initialSize * (targetAspect / Camera.main.aspect);
    }
}

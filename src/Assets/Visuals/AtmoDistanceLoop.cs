/*
 * Plays a looping ambient sound only while its object is near the camera horizontally, and pans
 * the sound by that horizontal offset.
 */
using UnityEngine;

public class AtmoDistanceLoop : MonoBehaviour
{

    private AudioSource audioSource;
    private Camera mainCamera;

    private void Start()
    {
        mainCamera = Camera.main;
        audioSource = GetComponent<AudioSource>();
        audioSource.volume = GameControl.instance.sfxVolume;
    }

    void Update()
    {
        if (transform.position.x - mainCamera.transform.position.x < -8f)
        {
            audioSource.enabled = false;
            return;
        }

        if (!audioSource.enabled)
        {
            if (transform.position.x - mainCamera.transform.position.x < 8f)
            {
                audioSource.enabled = true;
            }
        }

        if (audioSource.enabled)
        {
            // Dividing the offset by 8 maps -8..8 to full left through full right; for example, 4
            // units right of the camera gives a pan of 0.5.
            audioSource.panStereo = (transform.position.x - mainCamera.transform.position.x) / 8;
        }
    }
}

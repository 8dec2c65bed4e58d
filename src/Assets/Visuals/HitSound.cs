/*
 * On any 2D collision, plays a random clip at GameControl's sfx volume, but only while this object
 * is within 8 units of the main camera on x.
 */
using UnityEngine;

public class HitSound : MonoBehaviour {
    public AudioClip[] audioClips;
    private AudioSource audioSource;
    private Camera mainCamera;

    // Use this for initialization
    void Start () {
        mainCamera = Camera.main;
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.volume = GameControl.instance.sfxVolume;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        PlaySound();
    }

    void PlaySound()
    {
        // Both bounds are exclusive, so at exactly camera x ± 8 nothing plays.
        if (transform.position.x > mainCamera.transform.position.x - 8)
        {
            if (transform.position.x < mainCamera.transform.position.x + 8)
            {
                // The upper bound is excluded, so every clip can be picked. An empty array throws
                // here.
                int index = Random.Range(0, audioClips.Length);
                AudioClip clip = audioClips[index];
                audioSource.clip = clip;
                audioSource.Play();
            }
        }
    }
}

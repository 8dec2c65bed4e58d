/*
 * Plays a random clip from audioClips each time a 2D trigger is entered, through an AudioSource
 * added at start at GameControl's sfx volume.
 */
using UnityEngine;

public class TriggerSound : MonoBehaviour
{
    public AudioClip[] audioClips;
    private AudioSource audioSource;

    // Use this for initialization
    void Start()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.volume = GameControl.instance.sfxVolume;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        PlaySound();
    }

    void PlaySound()
    {
        int index = Random.Range(0, audioClips.Length);
        AudioClip clip = audioClips[index];
        audioSource.clip = clip;
        // Play restarts the one shared source, so a new trigger cuts off a clip that is still
        // playing.
        audioSource.Play();
    }
}

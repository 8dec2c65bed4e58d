/*
 * As soon as the object starts, plays one clip picked at random from audioClips through a newly
 * added AudioSource at GameControl's sfx volume.
 */
using UnityEngine;

public class SoundOnStart : MonoBehaviour
{
    public AudioClip[] audioClips;
    AudioSource audioSource;

    // Use this for initialization
    void Start()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.volume = GameControl.instance.sfxVolume;
        
        // The upper bound is excluded, so every clip can be picked. An empty array throws.
        int index = Random.Range(0, audioClips.Length);
        AudioClip clip = audioClips[index];
        audioSource.clip = clip;
        audioSource.Play();
    }
}

/*
 * Plays a random ambient clip once this object is less than startDistance ahead of the main camera
 * on x. It then replays one every interval seconds until the camera is more than startDistance
 * past it. Update only starts the loop, and the StartDelay coroutine then schedules itself again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AtmoRandomSound : MonoBehaviour
{
    public AudioClip[] audioClips;
    public float interval;
    public float startDistance;

    private bool coroutineEnabled;
    private AudioSource audioSource;
    private Camera mainCamera;

    // Use this for initialization
    void Start()
    {
        mainCamera = Camera.main;
        audioSource = gameObject.AddComponent<AudioSource>();
        // Volume is read only once, so GameControl.instance must already exist, and later changes
        // to sfxVolume are not applied.
        audioSource.volume = GameControl.instance.sfxVolume;
    }

    // Update is called once per frame
    void Update()
    {
        // coroutineEnabled is never reset, so the loop can start only once in this object's
        // lifetime.
        if (!coroutineEnabled)
        {
            if (transform.position.x - mainCamera.transform.position.x < startDistance)
            {
                coroutineEnabled = true;
                PlaySound();
                StartCoroutine(StartDelay());
            }
        }
    }

    IEnumerator StartDelay()
    {
        yield return new WaitForSeconds(interval);
        PlaySound();
        // The clip for this tick plays before the check, so one last sound plays after the camera
        // has moved far enough past.
        if (transform.position.x - mainCamera.transform.position.x > -startDistance)
        {

            StartCoroutine(StartDelay());
        }
    }

    void PlaySound()
    {
        // The integer overload of Random.Range excludes the upper bound, so every clip can be
        // picked. An empty array throws here.
        int index = Random.Range(0, audioClips.Length);
        AudioClip clip = audioClips[index];
        audioSource.clip = clip;
        audioSource.Play();
    }
}

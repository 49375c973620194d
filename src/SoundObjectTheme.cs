/*
 * Plays the intro source once and schedules the loop source to start exactly when the intro clip
 * ends.
 */
using UnityEngine;

public class SoundObjectTheme : MonoBehaviour
{
    public AudioSource intro;
    public AudioSource loop;

    void Start()
    {
        intro.Play();
        loop.PlayDelayed(intro.clip.length);
    }
}

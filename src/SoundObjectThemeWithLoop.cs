/*
 * Plays an intro, then alternates two sources forever. Each new play starts once the current
 * source reaches timeToLoop seconds, so the tail of one clip overlaps the start of the next.
 */
using UnityEngine;
using System.Collections;

public class SoundObjectThemeWithLoop : MonoBehaviour
{
    public AudioSource intro;
    public AudioSource audio1;
    public AudioSource audio2;

    public float       timeToLoop;
    public bool        keepPlaying;

    IEnumerator StartLooping()
    {
        intro.Play();

        // This waits frame by frame until the intro has finished before the loop begins.
        while(intro.isPlaying)
            yield return null;
        
        int counter = 0;
        // Setting keepPlaying to false from elsewhere ends the loop after the current wait
        // finishes.
        keepPlaying = true;
        
        while(keepPlaying)
        {
            counter++;
            AudioSource nextAudio;

            // counter is 1 on the first pass, so audio2 plays first, then audio1, then audio2
            // again, and so on.
            if(counter%2==0)
            {
                nextAudio = audio1;
            }
            else
            {
                nextAudio = audio2;
            }

            nextAudio.Play();

            // This waits until the playing source has passed timeToLoop before starting the other
            // one. A timeToLoop longer than the clip would keep this waiting.
            while(nextAudio.time < timeToLoop)
                yield return null;
        }
        
        
    }

    void Start()
    {
        StartCoroutine(StartLooping());
    }
}

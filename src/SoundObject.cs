/*
 * Plays audio for the whole game from one object that survives scene loads. Sound effects rotate
 * through a pool of sources, so clips can overlap. PlayMusic fades out the current music and
 * starts a track chosen by its MusicName enum. A track can be a single looping clip, or an intro
 * clip followed by a looping second clip that plays on the other source.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;


[System.Serializable]
public class Music
{
    public string Name;
    /// <summary>
    /// When true, neither clip loops, so the track plays through once.
    /// </summary>
    public bool mustNotLoop;
    public AudioClip clipOne;
    public AudioClip clipTwo;
}

public class SoundObject : MonoBehaviour 
{
    public static SoundObject instance;
    public delegate void GameHandler(bool pause);
    public static event GameHandler OnGamePause;

    public MusicName   currentMusicName;

    /// <summary>
    /// Points to the next pool source to use for a sound effect.
    /// </summary>
    int index;

    public AudioSource[] soundArray;

    public AudioSource musicSourceOne;
    public AudioSource musicSourceTwo;
    public Music[]     musicArray;

    public void PlaySound(AudioClip clip)
    {
        // Sources are used in turn. With three sources the indexes run 0, 1, 2, 0, so a new clip
        // only lands on a source used three plays earlier, and PlayOneShot lets it overlap
        // whatever is still playing there.
        soundArray[index].PlayOneShot(clip);
        index++;

        if(index >soundArray.Length-1)
        {
            index = 0;
        }
    }

    public void PlayMusic(MusicName music)
    {
        // A request for the music already set is ignored. The name is set at the start of the
        // fade, so repeated calls during a fade do not restart it.
        if(currentMusicName != music)
            StartCoroutine("FadeMusic",music);
    }

    IEnumerator FadeMusic(MusicName music)
    {
        currentMusicName = music;
        // The enum value is shifted down by one, so MusicName value 1 uses musicArray[0] and value
        // n uses element n-1.
        Music musicToPlay = musicArray[(int)currentMusicName - 1];
        bool hasSecondClip = musicToPlay.clipTwo != null;

        float timer = 0f;
        float time = 0.25f;

        // This is a linear fade over 0.25 seconds. Each playing source is set from 1 down to 0 by
        // elapsed time, whatever its volume was before.
        while(timer < time)
        {
            if(musicSourceOne.isPlaying)
                musicSourceOne.volume = Mathf.Lerp(1f, 0f, timer / time);
            if(musicSourceTwo.isPlaying)
                musicSourceTwo.volume = Mathf.Lerp(1f, 0f, timer / time);
            timer+=Time.deltaTime;
            yield return null;
        }
        
        
        musicSourceOne.Stop();
        musicSourceTwo.Stop();

        if(musicToPlay.mustNotLoop)
        {
            musicSourceOne.loop = false;
            musicSourceTwo.loop = false;
        }
        else
        {
            // With a second clip, clip one plays once as an intro and source two loops; without
            // one, source one loops on its own.
            musicSourceOne.loop = !hasSecondClip;
            musicSourceTwo.loop = hasSecondClip;
        }

        musicSourceOne.volume = 1f;
        musicSourceTwo.volume = 1f;
        musicSourceOne.clip = musicToPlay.clipOne;
        
        if(hasSecondClip)
        {
            musicSourceTwo.clip = musicToPlay.clipTwo;
        }
            
        musicSourceOne.Play(); 

        if(hasSecondClip)
        {
            // Source two is scheduled to start when clip one ends, which gives a seamless change
            // from the intro into the loop.
            musicSourceTwo.PlayDelayed(musicSourceOne.clip.length);
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            // The first instance persists across scenes; any copy in a scene loaded later destroys
            // its own GameObject in the else branch.
            DontDestroyOnLoad(this);
        }
        else
            Destroy(gameObject);
    }
}

/*
 * Drives two settings toggles: a sound switch that mutes or unmutes all audio through
 * AudioListener.volume, and a colour-blind mode selector that cycles an index through 0 to 3. The
 * index is stored in PlayerPrefs under "DaltonismIndex", and ColorBlindFilter reads it back from
 * there, which links the two classes. Start restores the saved index but always begins unmuted.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonGameSettingsSounds : MonoBehaviour
{
    public bool isSoundTrackMute;
    public Image soundImage;
    public Sprite soundOnSprite;
    public Sprite soundOffSprite;

    public bool isDaltonismModeOn;
    public Image daltonismImage;
    public Sprite daltOnSprite;
    public Sprite daltOffSprite;

    /// <summary>
    /// Holds the colour-blind mode index, from 0 to 3, where 0 means the mode is off.
    /// </summary>
    int index;

    public void EnableSoundTrack()
    {
        // Each call flips the mute state, so two calls return audio to full volume.
        isSoundTrackMute = !isSoundTrackMute;

        soundImage.sprite = (isSoundTrackMute) ? soundOffSprite : soundOnSprite;

        // AudioListener.volume is global, so muting here silences every audio source in the game.
        AudioListener.volume = (isSoundTrackMute) ? 0 : 1;
    }

    public void EnableDaltonismMode()
    {
        // Steps through 1, 2 and 3, then wraps: starting at 3, the index becomes 4 and is reset to
        // 0, which turns the mode off.
        index++;
        if(index > 3)
        {
            index = 0;
        }

        isDaltonismModeOn = index != 0;
        // The value must be saved before ChangeMode is called, because ColorBlindFilter.ChangeMode
        // reads the mode from PlayerPrefs rather than from this object.
        PlayerPrefs.SetInt("DaltonismIndex", index);

        // This needs a ColorBlindFilter in the loaded scene; without one, the call is made on
        // null.
        FindObjectOfType<ColorBlindFilter>().ChangeMode();

        daltonismImage.sprite = (isDaltonismModeOn) ? daltOnSprite : daltOffSprite;

    }

    void Start()
    {
        isSoundTrackMute = false;

        soundImage.sprite = (isSoundTrackMute) ? soundOffSprite : soundOnSprite;

        AudioListener.volume = (isSoundTrackMute) ? 0 : 1;

        // On the first run no key exists yet, so index 0 is written to PlayerPrefs and later reads
        // find a value.
        if(PlayerPrefs.HasKey("DaltonismIndex"))
            index = PlayerPrefs.GetInt("DaltonismIndex");
        else
        {
            index = 0;
            PlayerPrefs.SetInt("DaltonismIndex", 0);
        }

        isDaltonismModeOn = index != 0;
        daltonismImage.sprite = (isDaltonismModeOn) ? daltOnSprite : daltOffSprite;
    }

    void Update()
    {
    }
}

using UnityEngine;

/// <summary>
/// Pauses and resumes a scene. Pieces, point-click objects and gallery frames listen to OnGamePause.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public static event SoundObject.GameHandler OnGamePause;

    void Awake()
    {
        instance = this;
        // A scene starts in play.
        Time.timeScale = 1;
    }

    public void Pause()
    {
        Time.timeScale = 0;
        if (OnGamePause != null)
            OnGamePause(true);
    }

    public void Play()
    {
        Time.timeScale = 1;
        if (OnGamePause != null)
            OnGamePause(false);
    }
}

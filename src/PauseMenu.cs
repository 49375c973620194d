/*
 * Shows and hides a pause overlay by switching a CanvasGroup's alpha, interactivity and raycast
 * blocking together, and pauses or resumes the game through GameManager as it opens or closes.
 * Pressing Escape opens or closes it depending on isOpen. Closing also switches back from the
 * settings panel to the main options.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour 
{
    public GameObject settings, mainOptions;
    public CanvasGroup pause;

    /// <summary>
    /// Records whether the overlay is showing, so Escape knows which way to toggle. Only
    /// EnableThisCanvasGroup and DisableThisCanvasGroup change it.
    /// </summary>
    bool isOpen;

	// Use this for initialization
	void Start () 
    {
        this.pause.alpha = 0;
        this.pause.interactable = false;
        this.pause.blocksRaycasts = false;
	}
	
    public void EnableSettings()
    {
        this.settings.SetActive(true);
        this.mainOptions.SetActive(false);
    }

    public void DisableSettings()
    {
        this.mainOptions.SetActive(true);
        this.settings.SetActive(false);
    }

    public void EnableThisCanvasGroup()
    {
        GameManager.instance.Pause();
        this.pause.alpha = 1;
        this.pause.interactable = true;
        this.pause.blocksRaycasts = true;
        this.isOpen = true;
    }

    public void DisableThisCanvasGroup()
    {
        // Resetting to the main options here means the next opening starts there rather than on
        // settings.
        this.DisableSettings();
        this.pause.alpha = 0;
        this.pause.interactable = false;
        this.pause.blocksRaycasts = false;
        GameManager.instance.Play();
        this.isOpen = false;
    }

    public void BackToMainMenu()
    {
        Application.LoadLevel("Main Menu");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(this.isOpen)
            {
                this.DisableThisCanvasGroup();
            }
            else
            {
                this.EnableThisCanvasGroup();
            }
        }
    }
}

/*
 * Chooses what the gallery button does when it starts. Once the current game has reached map 8 or
 * beyond, the game pauses, the ending object is shown and the gallery canvas is hidden; otherwise
 * a click loads sceneName.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonGallery : MonoBehaviour 
{
	public string sceneName;

	public GameObject ending;
	public CanvasGroup canvasGallery;

	bool endGame;

	// Use this for initialization
	void Start () 
	{
		// With no loaded game, endGame stays false and the button gets its normal scene-change
		// listener.
		if(Game.current != null)
		{
			if (Game.current.currentMap >=8)
			{
				endGame = true;
			}
		}

		if (endGame == true)
		{
			GameManager.instance.Pause();
			ending.SetActive(true);

			// Setting alpha to zero, interactable to false and blocksRaycasts to false hides the
			// gallery and stops it from catching clicks.
			canvasGallery.alpha = 0f;
			canvasGallery.interactable = false;
			canvasGallery.blocksRaycasts = false;
		}
		else
		{
			GetComponent<Button>().onClick.AddListener( ()=>{  SceneInteractions.GoToSceneString(sceneName); } );
		}
	}
}

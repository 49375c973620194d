/*
 * Makes a button that goes to sceneName, unless that scene is already active, in which case the
 * button is greyed out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonPuzzleSpecial : MonoBehaviour {

	public string sceneName;

	// Use this for initialization
	void Start () 
	{
		// The names are compared once, in Start, so a button placed in its own target scene never
		// gets a listener.
		if (SceneManager.GetActiveScene().name == sceneName)
		{
			GetComponent<Button>().interactable = false;	
		}
		else
		{
			GetComponent<Button>().onClick.AddListener( ()=> {  SceneInteractions.GoToSceneString(sceneName); }  );	
		}
	}
}

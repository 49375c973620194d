/*
 * Wires this object's Button so that each click loads the scene named in sceneName through
 * SceneInteractions.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonChangeScene : MonoBehaviour 
{
	public string sceneName;
	
	// Use this for initialization
	void Start () 
	{
		// The lambda reads sceneName when the click happens, so a change made after Start still
		// takes effect.
		GetComponent<Button>().onClick.AddListener( ()=>{  SceneInteractions.GoToSceneString(sceneName); } );
	}
}

/*
 * Wires this object's Button so that each click quits through SceneInteractions.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ButtonQuit : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
        GetComponent<Button>().onClick.AddListener(()=> { SceneInteractions.Quit(); });
    }
}

/*
 * Wires this object's Button so that each click resumes the game through the shared GameManager
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonPlayGame : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		GetComponent<Button>().onClick.AddListener( ()=>{Play();}  );
	}

	void Play()
	{
		GameManager.instance.Play();
	}
}

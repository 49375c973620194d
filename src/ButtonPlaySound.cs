/*
 * Wires this object's Button so that each click plays the assigned clip through the shared
 * SoundObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonPlaySound : MonoBehaviour 
{
	public AudioClip clip;

	// Use this for initialization
	void Start () 
	{
		GetComponent<Button>().onClick.AddListener( ()=>{ SoundObject.instance.PlaySound(clip); } );
	}
}

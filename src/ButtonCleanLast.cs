/*
 * Wires this object's Button so that each click asks the shared nMapManager instance to remove
 * only the last route.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonCleanLast : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Button>().onClick.AddListener( ()=> {CleanLast(); } );
	}

	public void CleanLast()
	{
		nMapManager.instance.RemoveLastRoute();
	}
}

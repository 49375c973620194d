/*
 * Wires this object's Button so that each click asks the shared nMapManager instance to remove
 * every route.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonCleanAll : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Button>().onClick.AddListener( ()=> {CleanAll(); } );
	}

	public void CleanAll()
	{
		nMapManager.instance.RemoveAllRoutes();
	}
}

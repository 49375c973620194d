using UnityEngine;
using UnityEngine.UI;

public class ButtonChooseMap : MonoBehaviour 
{
	public int mapIndex;

	// Use this for initialization
	void Start () 
	{
		GetComponent<Button>().onClick.AddListener( ()=> {ChooseMap(mapIndex);} );
	}

	void ChooseMap(int index)
	{
		// inicia o curso do mapeamento

		// index é a id da troca de cena que ele vai levar
		Game.current.currentMap = index;

		// Game.current must be set before the click, because the chosen map is stored on it.
		SceneInteractions.GoToSceneString("Map Intro");
	}
}

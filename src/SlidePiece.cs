using UnityEngine;

[System.Serializable]
public class SlidePiece : MonoBehaviour {

	// Posição inicial da peça 
	public Vector2 initialPosition;

	// Posição X e Y da peça
	public int row;
	public int col;
	
	public int id;
	public bool correct;
}

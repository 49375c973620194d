/*
 * Holds the piece dropped on it; the tag flips between FilledSlot and EmptySlot, and piece_id is
 * matched against Piece.id.
 */
using UnityEngine;

public class Slot : MonoBehaviour {

	public int piece_id;
	public bool hasPiece{get;private set;}

	public Piece connectedPiece{get; private set;}

	public void ConnectToPiece(Piece p){
		tag = "FilledSlot";
		hasPiece = true;
		connectedPiece = p;
	}

	public void Disconnect(){
		tag = "EmptySlot";
		connectedPiece = null;
		hasPiece = false;
	}
}

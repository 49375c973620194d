/*
 * A draggable puzzle piece that fits into a Slot. StartDrag frees it from any slot it holds and
 * takes back that slot's score, StopDrag brings a loose piece to the front, and FitTo snaps it to
 * a slot, judges it right when its id equals the slot's piece_id, and scores it. While enabled it
 * follows GameManager.OnGamePause.
 */
using UnityEngine;

public class Piece : MonoBehaviour {

	public int id;
	public bool beingDragged;
	public bool oneByOne;
	public bool traditional;

	private Rigidbody2D body;
	private SpriteRenderer spRenderer;
	private Slot connectedSlot;
	private bool connected;
	private bool gotRight;
	private Vector3 originalPosition;

	public AudioClip startDragClip;
	public AudioClip gotRightClip;
	public AudioClip gotWrongClip;

	// Use this for initialization
	void Start () {
		originalPosition = transform.position;
		spRenderer = GetComponent<SpriteRenderer>();
		body = GetComponent<Rigidbody2D>();
		spRenderer.sortingOrder = id; 
	}

	void OnEnable(){
		GameManager.OnGamePause += ColliderPauseUnpause;
	}

	void OnDisable(){
		GameManager.OnGamePause -= ColliderPauseUnpause;
	}

	/// <summary>
	/// Colliders are off while paused so no drag or click can reach a piece; a right piece stays off.
	/// </summary>
	void ColliderPauseUnpause(bool pause){
		GetComponent<Collider2D>().enabled = !pause && !gotRight;
	}

	public void StartDrag(){
		gameObject.layer = LayerMask.NameToLayer("Piece_Normal");
		spRenderer.sortingLayerName = "Piece_Normal";
		spRenderer.color = ScoreManager.instance.colorNormal;

		// UnscorePiece gets gotRight before it is reset, so the point taken back is of the same
		// kind that FitTo scored.
		if(connected){
			body.isKinematic = false;
			connected = false;
			connectedSlot.Disconnect();
			connectedSlot = null;
			ScoreManager.instance.UnscorePiece(gotRight);
			gotRight = false;
		}

		beingDragged = true;
		spRenderer.sortingLayerName = "Piece_Drag";

		SoundObject.instance.PlaySound(startDragClip);
	}
	public void StopDrag(){
		beingDragged = false;
		
		if(!connected){
			gameObject.layer = LayerMask.NameToLayer("Piece_Normal");

			spRenderer.sortingLayerName = "Piece_Normal";

			// Unless it is already at pieceLayerNumberCount, a loose piece takes a new highest
			// sorting order.
			if(spRenderer.sortingOrder !=  ScoreManager.instance.pieceLayerNumberCount){
				spRenderer.sortingOrder = ScoreManager.instance.GetNewHighestLayerNumber();
			}
		}
	}

	public void FitTo(Slot slotToConnect){
		transform.localScale = Vector3.one;

		gameObject.layer = LayerMask.NameToLayer("Piece_Connected");
		spRenderer.sortingLayerName = "Piece_Connected";
		connectedSlot = slotToConnect;
		connected = true;
		// Kinematic so physics no longer moves it off the slot; StartDrag turns this back off.
		body.isKinematic = true;
		slotToConnect.ConnectToPiece(this);

		if(id == slotToConnect.piece_id){
			gotRight = true;
			// A right piece loses its collider for good, so it can't be picked up again.
			GetComponent<Collider2D>().enabled=false;
			spRenderer.color = ScoreManager.instance.colorRight;
			SoundObject.instance.PlaySound(gotRightClip);
		}
		else{
			spRenderer.color = ScoreManager.instance.colorWrong;
			SoundObject.instance.PlaySound(gotWrongClip);
		}

		// In traditional mode a right piece returns to originalPosition, read in Start, instead of
		// going onto the slot.
		if(traditional && gotRight){
			transform.position = originalPosition;
		}
		else{
			transform.position = slotToConnect.transform.position;
		}

		if(oneByOne && gotRight){
			transform.parent.GetComponent<RandomizePieces>().SetNextPieceActive();
		}
		
		ScoreManager.instance.ScorePiece(gotRight);
	}

}

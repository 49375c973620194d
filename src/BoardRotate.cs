using UnityEngine;
using System.Collections;

public class BoardRotate : MonoBehaviour {

	public float rotationTime;
	public GameObject canvasLoading;

	// Start do mapa quando a tela de Loading sumir
	bool start;

	bool isAndroid;

	Vector3 inputPosition;

	void Start () {
		if(Application.platform == RuntimePlatform.Android)
			isAndroid = true;

		StartCoroutine("Load");
	}

	/// <summary>
	/// Input is ignored until the loading delay ends and the game starts.
	/// </summary>
	IEnumerator Load(){

		// Ativa a tela de loading
		if(!canvasLoading.activeSelf){
			canvasLoading.SetActive(true);
		}

		start = false;

		// Random sorteada do tempo de exibiçã do loading
		yield return new WaitForSeconds(Random.Range(3.5f,5));

		// Desativa a tela de loading
		canvasLoading.SetActive(false);
		GameManager.instance.Play();
		
		start = true;
	}

	void Update () {

		if(!start) return;

		// On Android only the first touch's Began phase counts; elsewhere a left mouse press.
		if (isAndroid) {
			if (Input.touchCount > 0) {
				if (Input.GetTouch (0).phase == TouchPhase.Began) {
					inputPosition = Input.GetTouch (0).position;
				} else return;
			} else return;
		} else {
			if (!Input.GetMouseButtonDown (0))
				return;
			else
				inputPosition = Input.mousePosition;
		}

		// Calcula o raio de vetor a partir do ponto de toque
		RaycastHit2D[] raycast =  Physics2D.RaycastAll( (Vector2)Camera.main.ScreenPointToRay(inputPosition).origin, Vector2.zero, 10);

		// Verifica se o raio foi lançado corretamente e se existe algum objeto no meio da colisão
		if(raycast.Length<=0) return;

		// Retorna todos os objetos existentes na trajetória do raio lançado a partir do toque
		foreach(RaycastHit2D col in raycast){

			// Caso o objeto seja do tipo "Piece" rotaciona o objeto em 90 graus
			if(col.collider.tag == "Piece"){

				// Clicks on a piece still turning are dropped, so each rotation is a whole 90
				// degrees.
				RotatePiece p = col.collider.GetComponent<RotatePiece>();
				if(!p.rotating){
					p.StartRotation(rotationTime);
				}
				// Only the first piece hit is handled, so overlapping colliders turn just one
				// piece.
				break; //Corrige o DOUBLE CLICK
			}
		}
	}
}

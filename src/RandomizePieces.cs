using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomizePieces : MonoBehaviour {

	public PuzzleMode puzzleMode;
	public PuzzleType puzzleType;
	public Vector2 colunasEsquerda;
	public Vector2 colunasDireita;
	public Vector2 positionYRange;

	[HideInInspector]
	public GameObject currentPiece;

	// Loading screen
	public GameObject canvasLoading;

	void Start () {

		StartCoroutine("ShufflePieces");
	}

	/// <summary>
	/// Every step yields one frame, so the loading canvas covers the whole layout pass.
	/// </summary>
	IEnumerator ShufflePieces(){
		// Ativa a tela de Loading
		if(!canvasLoading.activeSelf){
			canvasLoading.SetActive(true);
		}

		bool oneByOne = puzzleMode == PuzzleMode.OneByOne;
		bool traditional = puzzleType == PuzzleType.traditional;
		bool tangram = puzzleType == PuzzleType.Tangram;

		// Obtem o número total de peças existentes no puzzle
		int numberOfChildren = transform.childCount;

		List<int> numbersToChoose = new List<int>();
		
		for(int i=0;i<numberOfChildren;i++){
			numbersToChoose.Add(i);
			yield return new WaitForEndOfFrame();
		}

		int children = transform.childCount;

		// Int que determina quantas colunas temos no tabuleiro
		int columnTotal =  (traditional) ? 4 : 2;

		// The piece count is rounded up to a multiple of the column count so each column has equal
		// rows; 7 pieces in 4 columns become 8, two rows each.
		while(children % columnTotal != 0){
			children++;
			yield return new WaitForEndOfFrame();
		} 

		int piecesPerColumn = children / columnTotal;
		// Rows are spread evenly over positionYRange; one row per column stands at positionYRange.x.
		float distanceY = (piecesPerColumn > 1) ? (positionYRange.y-positionYRange.x) / (piecesPerColumn-1) : 0;

		int rowCount = 0;
		int columnCount = 0;

		List<Vector2> allPositions = new List<Vector2>();

		while(columnCount < columnTotal){

			// Cria os valores das posições disponíveis para as peças
			float positionX  = 0;
			// Tangram uses two columns placed at the midpoint of each side's pair of X values.
			if(tangram){
				if(columnCount == 0){
					positionX = (colunasEsquerda.x + colunasEsquerda.y) / 2f; 
				}
				else if(columnCount == 1){
					positionX = (colunasDireita.x + colunasDireita.y) / 2f; 
				}
			}
			else{
				// Pega os valores de X de acordo com a coluna atual
				switch (columnCount)
				{
				case 0:
					positionX = colunasEsquerda.x;
					break;
				case 1:
					positionX = colunasEsquerda.y;
					break;
				case 2:
					positionX = colunasDireita.x;
					break;
				case 3:
					positionX = colunasDireita.y;
					break;
				}
			}

			float positionY = positionYRange.x + (rowCount * distanceY);

			allPositions.Add(new Vector2(positionX, positionY));

			rowCount ++;

			if(rowCount >= piecesPerColumn){
				rowCount = 0;
				columnCount ++;
			}

			yield return new WaitForEndOfFrame();
		}

		foreach(Transform child in transform){

			if(oneByOne){
				child.GetComponent<Piece>().oneByOne = true;
			}

			if(traditional){
				child.GetComponent<Piece>().traditional = true;
			}

			// Each child takes a distinct random slot; the rounding above can leave spare slots
			// unused.
			int newIndex = Random.Range(0,allPositions.Count);
			child.localPosition = allPositions[newIndex];
			allPositions.RemoveAt(newIndex);

			if(oneByOne)
				child.gameObject.SetActive(false);
			else{
				child.localScale = new Vector3(0.5f,0.5f,1);
			}

			yield return new WaitForEndOfFrame();
		}

		if(oneByOne){
			SetNextPieceActive();
		}

		// Random sorteada do tempo de exibiçã do loading
		yield return new WaitForSeconds(Random.Range(3.2f,4.5f));

		// Desativa a tela de Loading e começa o jogo
		canvasLoading.SetActive(false);
		GameManager.instance.Play();
	}

	public void SetNextPieceActive(){
		// The previous piece is detached from this parent, so the childCount test below only
		// counts unshown pieces.
		if(currentPiece != null){
			currentPiece.GetComponent<Collider2D>().enabled = false;
			currentPiece.transform.parent = null;
		}

		// With no children left nothing is activated and currentPiece keeps its last value.
		if(transform.childCount > 0){

			currentPiece = transform.GetChild(Random.Range(0,transform.childCount)).gameObject;
			currentPiece.GetComponent<Collider2D>().enabled = true;
			currentPiece.SetActive(true);
		}
	}
}

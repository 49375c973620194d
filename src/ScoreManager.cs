using UnityEngine;

public class ScoreManager : MonoBehaviour {

	public static ScoreManager instance;

	// Cores da peça: normal, no lugar certo e no lugar errado
	public Color colorNormal = Color.white;
	public Color colorRight;
	public Color colorWrong;

	// Número de peças do puzzle
	public int numberOfPieces;

	// Maior ordem de desenho já entregue a uma peça
	public int pieceLayerNumberCount;

	// Janela exibida quando o puzzle é resolvido
	public CanvasGroup endWindow;

	int score;

	void Awake(){
		instance = this;
	}

	public int GetNewHighestLayerNumber(){
		pieceLayerNumberCount++;
		return pieceLayerNumberCount;
	}

	/// <summary>
	/// Counts a right piece; a wrong placement counts nothing. All pieces right solves the puzzle.
	/// </summary>
	public void ScorePiece(bool right){
		if(!right) return;

		score++;

		if(score == numberOfPieces){
			GameManager.instance.Pause();
			endWindow.alpha = 1;
			endWindow.interactable = true;
			endWindow.blocksRaycasts = true;
		}
	}

	public void UnscorePiece(bool right){
		if(right) score--;
	}
}

using UnityEngine;
using System.Collections;

public class RotatePiece : MonoBehaviour {

	public Quaternion initialRotation;
	public bool rotating;
	
	bool gotRight;

	// Clip de som de rotacionar o bloco
	public AudioClip clip1;

	void Start () {
		// Obtém o valor atual da rotação atual do objeto
		initialRotation = transform.rotation;

		// Rotaciona o objeto em 90 graus, de forma aleatória
		int random = Random.Range(0,4);
		transform.Rotate(0,0,random*90);

		// A piece that randomly starts upright (one chance in four) is scored at once.
		gotRight = CheckRight();

		if(gotRight){
			ScoreManager.instance.ScorePiece(true);
		}
	}
	
	public void StartRotation(float rotationTime){
		rotating = true;
		StartCoroutine("Rotate", rotationTime);
	}

	void OnEnable(){
		GameManager.OnGamePause += ColliderPauseUnpause;
	}
	
	void OnDisable(){
		GameManager.OnGamePause -= ColliderPauseUnpause;
	}
	
	void ColliderPauseUnpause(bool pause){
		GetComponent<Collider2D>().enabled = !pause;
	}
	
	IEnumerator Rotate(float timer){
		float counter = 0;

		// Obtém o atual valor de angulação do objeto atual
		Vector3 initialAngles = transform.rotation.eulerAngles;
		
		// Realiza o cálculo de angulação final a partir da atual angulação do objeto + 90 graus fixos
		Vector3 finalAngles = initialAngles + new Vector3(0,0,90);
		
		// Efetua o som de giro do bloco
		SoundObject.instance.PlaySound(clip1);

		// Efetua a rotação do objeto em até 90 graus
		while(counter < timer){
			// Euler angles are lerped so the turn stays exactly 90 degrees about Z.
			transform.rotation = Quaternion.Euler(Vector3.Lerp(initialAngles, finalAngles, counter/timer));
			counter += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}

		// Posiciona o objeto rotacionado, em sua nova posição
		transform.rotation = Quaternion.Euler(finalAngles);

		// Caso a etapa da animação de girar esteja concluída, permite que o jogador continue sua navegação
		rotating = false;

		// Verifica se a rotação está correta e atualiza o placar do jogo a partir do resultado obtido na verificação
		if(CheckRight()){
			// gotRight keeps each piece scored at most once and unscored only after it was scored.
			if(!gotRight){
				ScoreManager.instance.ScorePiece(true);
				gotRight = true;
			}
		}else if(gotRight){
			ScoreManager.instance.UnscorePiece(true);
			gotRight = false;
		}
		
		yield return null;
	}
	
	bool CheckRight(){
		float angle = Quaternion.Angle(transform.rotation, initialRotation);

		// Caso a angulação esteja correta, responde o motivo do Chek estar perfeito
		if(angle <= 15){
			return true;
		}
		
		return false;
	}
}

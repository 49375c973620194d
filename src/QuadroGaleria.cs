/*
 * A gallery frame for one map. Start compares mapIndex with the highest unlocked map, which is
 * Game.current.maximumMap, or 7 with no current game: frames at or past it turn invisible with no
 * collider, and the last unlocked one shines and fades in. Mouse events drive the Animator, and
 * releasing opens this map's canvas group and pauses the game.
 */
using UnityEngine;

public class QuadroGaleria : MonoBehaviour {

	public int mapIndex;
	public Animator starAnimation;

	Animator anim;
	int maxMap;

	bool invisible;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();

		if(Game.current==null){
			maxMap = 7;
		}else{
			maxMap = Game.current.maximumMap;
		}

		if(mapIndex >= maxMap){
			anim.SetTrigger("TurnInvisible");
			invisible = true;
			GetComponent<Collider2D>().enabled = false;
		}
		else if(mapIndex == maxMap-1){
			starAnimation.SetBool("Shine",true);
			anim.SetTrigger("FadeIn");
		}
	}

	void OnMouseOver(){
		anim.SetBool("Highlighted",true);
	}

	void OnMouseExit(){
		anim.SetBool("Highlighted",false);
	}

	void OnMouseDown(){
		starAnimation.SetBool("Shine",false);
		anim.SetBool("Clicked",true);
	}

	void OnMouseUp(){
		QuadroManager.instance.EnableCanvasGroup(mapIndex);
		anim.SetBool("Clicked",false);
		anim.SetBool("Highlighted",false);
		GameManager.instance.Pause();
	}

	void OnEnable(){
		GameManager.OnGamePause += ColliderPauseUnpause;
	}
	
	void OnDisable(){
		GameManager.OnGamePause -= ColliderPauseUnpause;
	}
	
	public void ColliderPauseUnpause(bool pause){
		// Invisible frames keep their collider off through pause changes.
		if(!invisible)
			GetComponent<Collider2D>().enabled = !pause;
	}
}

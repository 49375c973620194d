/*
 * Closes a window on click: the click resumes the game through GameManager and then destroys the
 * window's GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonCloseWindow : MonoBehaviour {

	public CanvasGroup window;

	private bool isOpen;

	void Start()
	{
		GetComponent<Button>().onClick.AddListener( ()=>{CloseWindow();} );
		isOpen = true;
	}

	void CloseWindow()
	{
		// Play runs before Destroy, so the game resumes even though the window disappears in the
		// same step.
		GameManager.instance.Play();
		Destroy(window.gameObject);
	}
}

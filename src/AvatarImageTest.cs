/*
 * Shows one sprite from an array on this object's UI Image, starting with the sprite at index 1
 * when the object starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AvatarImageTest : MonoBehaviour 
{
	public Sprite[] avatarNumber;

	void Start()
	{
		// Index 1 is the second element, so avatarNumber must hold at least two sprites before
		// Start runs.
		SetAvatarPicture(1);
	}

	public void SetAvatarPicture(int index)
	{
		GetComponent<Image>().sprite = avatarNumber[index];
	}
}

/*
 * Binds a button to a save slot. A click copies the saved game at gameIndex into Game.current so
 * later steps act on that slot, and other code can switch the button on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonGameErase : MonoBehaviour
{
    public int gameIndex;

    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => { PrepareGameToErase(); });
    }

    void PrepareGameToErase()
    {
        // gameIndex must be a valid index into SaveLoad.savedGames, or this lookup fails.
        Game.current = SaveLoad.savedGames[gameIndex];
    }

    public void TurnInteractableOn()
    {
        GetComponent<Button>().interactable = true;
    }

    public void TurnInteractableOff()
    {
        GetComponent<Button>().interactable = false;
    }
}

/*
 * Sets up a save-slot button in the main menu. Other code calls AddContinueFunction or
 * AddNewGameFunction to choose the button's role. Continue loads the slot and moves to a scene
 * picked by the slot's progress, while New Game records the slot and opens a menu panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonGameStart : MonoBehaviour
{

    public int gameIndex;

    public MainMenu menuManager;

    public void AddContinueFunction()
    {
        // Removing the old listeners first keeps a single handler on the button, so switching
        // roles never makes one click run both functions.
        GetComponent<Button>().onClick.RemoveAllListeners();
        GetComponent<Button>().onClick.AddListener(() => { ContinueFunction(); });
    }

    public void AddNewGameFunction()
    {
        GetComponent<Button>().onClick.RemoveAllListeners();
        GetComponent<Button>().onClick.AddListener(() => { NewGameFunction(); });
    }


    void ContinueFunction()
    {
        // Both the index and the game object are stored, so later saves can write back to this
        // same slot.
        LoadSlotManager.instance.currentGameIndex = gameIndex;
        Game.current = SaveLoad.savedGames[gameIndex];

        // A slot that has started goes straight to the map selector; an unstarted slot plays the
        // game intro first.
        if (Game.current.started)
        {
            SceneInteractions.GoToSceneString("Map Selector");
        }
        else
        {
            SceneInteractions.GoToSceneString("Game Intro");
        }
    }

    void NewGameFunction()
    {
        // chamar a janela de escolha de slot

        LoadSlotManager.instance.currentGameIndex = gameIndex;
        // Opens canvas group 0 of the menu manager; the slot index stored just above is what that
        // panel works with.
        menuManager.EnableCanvasGroup(0);
    }
}

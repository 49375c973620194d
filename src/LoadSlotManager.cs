using UnityEngine;

public class LoadSlotManager : MonoBehaviour
{
    public static LoadSlotManager instance;

    public int currentGameIndex;

    public ButtonGameStart[] gameStartButtons;
    public ButtonGameErase[] gameEraseButtons;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Slots holding a saved game continue it and can be erased; empty slots start a new game.
    /// </summary>
    void Start()
    {
        SaveLoad.Load();

        foreach (ButtonGameStart button in gameStartButtons)
        {
            if (SaveLoad.savedGames[button.gameIndex].existent)
                button.AddContinueFunction();
            else
                button.AddNewGameFunction();
        }

        foreach (ButtonGameErase button in gameEraseButtons)
        {
            if (SaveLoad.savedGames[button.gameIndex].existent)
                button.TurnInteractableOn();
            else
                button.TurnInteractableOff();
        }
    }
}

using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public CanvasGroup[] canvasGroups;

    /// <summary>
    /// Shows the canvas group at index, as PauseMenu shows its own, and hides the others.
    /// </summary>
    public void EnableCanvasGroup(int index)
    {
        for (int i = 0; i < canvasGroups.Length; i++)
        {
            bool show = i == index;
            canvasGroups[i].alpha = (show) ? 1 : 0;
            canvasGroups[i].interactable = show;
            canvasGroups[i].blocksRaycasts = show;
        }
    }
}

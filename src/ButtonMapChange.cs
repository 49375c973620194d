using UnityEngine;
using UnityEngine.UI;

public class ButtonMapChange : MonoBehaviour
{
    public int index;
    public string sceneName;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => { ChangeMap(); });
    }

    void ChangeMap()
    {
        // index is an offset, so 1 advances to the next map. Progress is saved to the loaded slot
        // before the scene changes.
        Game.current.currentMap += index;
        // The furthest map reached unlocks the map selector and the gallery up to it.
        if (Game.current.currentMap > Game.current.maximumMap)
            Game.current.maximumMap = Game.current.currentMap;
        Game.current.started = true;
        SaveLoad.SaveIndex(Game.current, LoadSlotManager.instance.currentGameIndex);

        SceneInteractions.GoToSceneString(sceneName);
    }
}

using UnityEngine;
using UnityEngine.UI;

public class ButtonMapChange : MonoBehaviour
{
    public int index;
    public string sceneName;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => { DoIt(); });
    }

    void DoIt()
    {
        // index is an offset, so 1 advances to the next map. Progress is saved to slot 0 before
        // the scene changes.
        Game.current.currentMap += index;
        SaveLoad.SaveIndex(Game.current, 0);

        SceneInteractions.GoToSceneString(sceneName);
    }
}

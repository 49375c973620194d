using UnityEngine;
using UnityEngine.UI;

public class MapSelectorDisplay : MonoBehaviour
{
    public static MapSelectorDisplay instance;

    public Image display;
    // One icon a map, then icon 9, shown when no map is under the mouse.
    public Sprite[] icons;

    void Awake()
    {
        instance = this;
    }

    public void SetIcon(int index)
    {
        display.sprite = icons[index];
    }
}

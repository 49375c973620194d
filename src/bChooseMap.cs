/*
 * Drives one clickable map icon on the map selector. In Start, its index is compared with the
 * furthest map reached to set its Animator state and whether it can be clicked. Hovering
 * highlights it and updates the selector display, and releasing the mouse over an unlocked icon
 * stores the map as current and loads "Map Intro". Other code can swap in a light sprite, spin the
 * icon or play its unlock state.
 */
using UnityEngine;

public class bChooseMap : MonoBehaviour
{
    public AudioClip    clip;
    public int          mapIndex;

    public Sprite       lightSprite;
    /// <summary>
    /// Holds the child sprite captured at Start, so UnlightenSprite can restore it.
    /// </summary>
    Sprite              normalSprite;

    Animator            anim;
    public  bool        unlocked;
    bool                lighten;
    int                 maxMap;

    // Use this for initialization
    void Start()
    {
        normalSprite = transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;

        anim = GetComponent<Animator>();
        
        // With no loaded game, the limit is 8, which treats every lower map index as reached.
        if (Game.current == null)
            maxMap = 8;
        else
            maxMap = Game.current.maximumMap;


        // With maximumMap 3, maps 0 to 2 get state 2 and are unlocked, map 3 gets state 0 and
        // keeps its inspector value for unlocked, and map 4 and above get state 0 and are locked.
        if (mapIndex < maxMap)
        {
            anim.SetInteger("CurrentState",2);
            unlocked = true;
        }    
        else if (mapIndex == maxMap)
        {
            anim.SetInteger("CurrentState", 0);
        }
        else
        {
            anim.SetInteger("CurrentState", 0);
            unlocked = false;
        }
	}

    public void LightenSprite()
    {
        // Both sprite methods do nothing without a light sprite, and the lighten flag stops
        // repeated swaps.
        if(lightSprite != null)
            if(!lighten)
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = lightSprite;
                lighten = true;
            }
    }

    public void UnlightenSprite()
    {
        if (lightSprite != null)
            if (lighten)
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = normalSprite;
                lighten = false;
            }
    }

    public void Spin()
    {
        /*  Animator:
		 * 
		 * 
		 * Trigger
		 * Spin*/
        anim.SetTrigger("Spin");
        // Spinning makes the icon clickable even if Start left it locked.
        unlocked = true;
    }

    public void Unlock()
    {
        // This changes only the Animator state; clicks still depend on the unlocked field.
        anim.SetInteger("CurrentState", 1);
    }

    void OnMouseOver()
    {
        if (unlocked)
        {
            anim.SetBool("Highlighted", true);
            MapSelectorDisplay.instance.SetIcon(mapIndex);
        }
    }

    void OnMouseExit()
    {
        if (unlocked)
        {
            anim.SetBool("Highlighted", false);
            // Icon 9 is the value sent to the display when no map is hovered.
            MapSelectorDisplay.instance.SetIcon(9);
        }
    }

    void OnMouseDown()
    {
        if (unlocked)
        {
            anim.SetBool("Clicked", true);
        }
    }

    void OnMouseUp()
    {
        // Clicked is cleared on every release, even on a locked icon, so the Animator never stays
        // pressed.
        anim.SetBool("Clicked", false);
        if (unlocked)
        {
            if (Game.current == null)
            {
                // Without a loaded game, a new one is created and marked as existing so the map
                // intro has a Game to read.
                Game.current = new Game();
                Game.current.existent = true;
            }
            Game.current.currentMap = mapIndex;

            SoundObject.instance.PlaySound(clip);

            SceneInteractions.GoToSceneString("Map Intro");
        }
    }
}

/*
 * Drives a clickable collectable's Animator (hover highlight, light up and out, right or wrong
 * feedback). Once SetObject has marked it active, it turns its 2D collider off while the game is
 * paused and back on when play resumes. It does this through the GameManager.OnGamePause event,
 * which it subscribes to only while enabled.
 */
using UnityEngine;

public class PointClickObject : MonoBehaviour 
{
    [HideInInspector]
    public int id;

    bool activate, mouseOver;
    public bool hasDouble;

    void OnEnable()
    {
        GameManager.OnGamePause += this.ColliderPauseUnpause;
    }

    void OnDisable()
    {
        GameManager.OnGamePause -= this.ColliderPauseUnpause;
    }

    public void ColliderPauseUnpause(bool pause)
    {
        // Pausing leaves the collider of an object never set up through SetObject untouched.
        if(this.activate)
            this.GetComponent<Collider2D>().enabled = !pause;
    }

    // This function is used to set the collectable correctly.
    public void SetObject(int newID, bool objectOn)
    {
        this.id = newID;
        this.activate = true;
        this.GetComponent<Animator>().enabled = objectOn;
    }

    void OnMouseOver()
    {
        this.GetComponent<Animator>().SetBool("Highlighted", true);
    }

    void OnMouseExit()
    {
        this.GetComponent<Animator>().SetBool("Highlighted", false);
    }

    public void LightUp()
    {
        this.GetComponent<Animator>().SetBool("LightenUp", true);
    }

    public void LightOut()
    {
        this.GetComponent<Animator>().SetBool("LightenUp", false);
    }

    public void GetRight()
    {
        this.GetComponent<Animator>().SetTrigger("GetRight");
        // Clearing LightenUp along with the trigger keeps the lit state from lingering after an
        // answer.
        this.LightOut();
    }

    public void GetWrong()
    {
        this.GetComponent<Animator>().SetTrigger("GetWrong");
        this.LightOut();
    }

    // Animation completes this.
    void Destroy()
    {
        Destroy(this.gameObject);
    }
    
}

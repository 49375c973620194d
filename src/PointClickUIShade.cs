/*
 * Plays a Resolve animation on the first Animator found on itself or its children.
 */
using UnityEngine;

public class PointClickUIShade : MonoBehaviour 
{
    public void Resolve()
    {
        this.GetComponentInChildren<Animator>().SetTrigger("Resolve");
    }
}

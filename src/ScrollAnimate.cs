using UnityEngine;

/// <summary>
/// ScrollBehaviour shows the text once the scroll's state passes animationIndex/8 of its clip.
/// </summary>
public class ScrollAnimate : MonoBehaviour
{
    public int animationIndex;
}

/*
 * Copies a sorting layer name and order from the inspector onto this object's MeshRenderer at
 * Start, which decides where the mesh draws among sprites.
 */
using UnityEngine;

public class SortingLayer : MonoBehaviour
{
    public string sortingLayer;
    public int sortingOrder;

    void Start()
    {
        GetComponent<MeshRenderer>().sortingLayerName = sortingLayer;
        GetComponent<MeshRenderer>().sortingOrder = sortingOrder;
    }
}

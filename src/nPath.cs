/*
 * Holds a serialized list of 2D points; its Start does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class nPath : MonoBehaviour 
{
    public List<Vector2> points = new List<Vector2>();
	// Use this for initialization
	void Start () 
    {
	    
	}
}

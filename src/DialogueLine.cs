/*
 * Defines one serializable line of dialogue: a speaker ID, an emotion, the text, and an optional
 * special call flagged by hasSpecial.
 */
using UnityEngine;

using System;

[System.Serializable]
public class DialogueLine
{
	public int  	characterID;
	public string 	emotion;
 	public string 	text;
	public string 	specialCall;
	public bool     hasSpecial;
}

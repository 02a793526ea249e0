/*
 * Shows a full-screen win message with the victor and a restart key picked at random from
 * possibleKeys; releasing that key reloads scene 0.
 */
using UnityEngine;
using System.Collections.Generic;


public class Dead : MonoBehaviour {

	public GUIStyle style;
	public List<string> possibleKeys;
	public string restartKey;
	public string victor = "player 1";
	
	// Use this for initialization
	public void Start () {
		restartKey = randomPick(possibleKeys);
	}
	
	public void OnGUI () {
		GUI.Label(new Rect(0,0,Screen.width,Screen.height), victor + " has won!" +
		                                                  "\n\npress " + restartKey + " to restart",style);
		if (Input.GetKeyUp (restartKey))
		{
			Application.LoadLevel (0);
		}
	}
	
	
	string randomPick(List<string> strings){
		// The integer Random.Range excludes its upper bound, so the index stays in range; an empty
		// list throws.
		return strings[Random.Range(0, strings.Count)];
	}
}

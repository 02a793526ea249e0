/*
 * Moves one player on a grid. Each of four keys either turns the object 90 degrees about y or
 * steps it 10 units along its local x axis through iTween. Each used key is then swapped for a new
 * random one. The tweening flag blocks input until iTween calls FinishedTweening, which clears the
 * flag and fires a projectile carrying this player's layers. A hit loads the defeat scene, and
 * OnGUI shows the current keys on this player's side.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GridMovement : MonoBehaviour {

	public string playerString="P1";
	public int enemyLayer;
	public GameObject projectile;
	public iTween.EaseType ease = iTween.EaseType.easeInOutSine;
	public float moveTime;

	public bool tweening = false;
	public string defeatScreen;
	public string upKey = "up";
	public string downKey = "down";
	public string leftKey = "left";
	public string rightKey = "right";
	public LayerMask movementMask;
	
	public GUIStyle style;
	public List<string> possibleKeys;

	
	// Use this for initialization
	void Start () {
		// Each pick avoids all four current keys, including the defaults, so the four keys end up
		// distinct.
		leftKey = randomPick(possibleKeys);
		rightKey = randomPick(possibleKeys);
		upKey = randomPick(possibleKeys);
		downKey = randomPick(possibleKeys);
	}
	
	// Update is called once per frame
	void Update (){
		
		// The else-if chain handles at most one key per frame, in the order left, right, up, down.
		if(!tweening){
			if(Input.GetKey(leftKey)){
				var tween = new Hashtable();
				tween.Add("rotation", transform.rotation.eulerAngles + new Vector3(0,-90,0));
				tween.Add("time",moveTime);
				tween.Add("oncomplete","FinishedTweening");
				tween.Add("easetype",ease);
				iTween.RotateTo(gameObject,tween);
				tweening = true;
				leftKey = randomPick(possibleKeys);
			} else if (Input.GetKey(rightKey)){
				var tween = new Hashtable();
				tween.Add("rotation", transform.rotation.eulerAngles + new Vector3(0,90,0));
				tween.Add("time",moveTime);
				tween.Add("oncomplete","FinishedTweening");
				tween.Add("easetype",ease);
			
			
				iTween.RotateTo(gameObject,tween);
				tweening = true;	
				rightKey = randomPick(possibleKeys);
			} else if (Input.GetKey(upKey)){
				// Up and down cast a 10-unit ray along local +x or -x against movementMask. They
				// only move, lock and reassign the key when nothing is hit, so a blocked key stays
				// the same.
				if(!Physics.Raycast(transform.position, transform.TransformDirection(new Vector3(10f,0,0)),10f,movementMask)){
					var tween = new Hashtable();

					tween.Add("position", transform.TransformPoint(new Vector3(10,0,0)));
					tween.Add("oncomplete","FinishedTweening");
					tween.Add("time",moveTime);
					tween.Add("easetype",ease);
					iTween.MoveTo(gameObject,tween);
					tweening = true;
					upKey = randomPick(possibleKeys);
				}
			} else if (Input.GetKey(downKey)){
				if(!Physics.Raycast(transform.position, transform.TransformDirection(new Vector3(-10f,0,0)),10f,movementMask)){
					var tween = new Hashtable();
	
					tween.Add("position", transform.TransformPoint(new Vector3(-10,0,0)));
					tween.Add("oncomplete","FinishedTweening");
					tween.Add("time",moveTime);
					tween.Add("easetype",ease);
					iTween.MoveTo(gameObject,tween);
					tweening = true;
					downKey = randomPick(possibleKeys);
				}
			}
		}
		
		
		
	}
	
	/// <summary>
	/// iTween finds this method by the name given as oncomplete, so renaming it leaves tweening
	/// stuck at true.
	/// </summary>
	public void FinishedTweening(){
		tweening=false;
		Fire();
	}
	void Fire(){
		GameObject newP = (GameObject)Instantiate(projectile,this.transform.position,this.transform.rotation);
		// SetParent copies the enemy layer and this object's layer, so the shot ignores its
		// shooter and reports hits on the opponent.
		newP.GetComponent<Projectile>().SetParent(this);
	}
	
	void OnHit(Projectile projectile){
		
		print("Hit!");
		Application.LoadLevel(defeatScreen);
	}
	
	void OnGUI(){
		Rect position;
		// Player one's label fills the left third of the screen width. Any other player's label
		// fills the right third, both in the middle third vertically.
		if (playerString == "P1"){
			position = new Rect(0,Screen.height/3,Screen.width/3,Screen.height/3);
		} else {
			position = new Rect(Screen.width * 2/3, Screen.height/3,Screen.width/3,Screen.height/3);
		}
		GUI.Label(position,upKey + "\n" + leftKey + ", " + downKey + ", " + rightKey ,style);
	}
	
	
	void OnDrawGizmos(){
		Gizmos.DrawRay(transform.position, transform.TransformDirection(new Vector3(10f,0,0)));
	}
	
	string randomPick(List<string> strings){
		var key = strings[Random.Range(0, strings.Count)];
		// Redraws until the key matches none of the four current keys, including the one being
		// replaced. The loop therefore needs at least five distinct entries to end.
		while (key == leftKey ||key == rightKey ||key == upKey ||key == downKey ){
			key = strings[Random.Range(0, strings.Count)];
			
		}
		return key;
	}
}

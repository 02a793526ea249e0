/*
 * Moves a shot along its local x axis every physics step. On trigger contact it ignores its
 * shooter's layer and sends OnHit up the enemy's hierarchy. Anything else destroys it.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {

	public float speed;
	public int enemyLayer;
	public int parentLayer;
	
	// Use this for initialization
	void Start () {
	}
	
	void FixedUpdate () {
		transform.Translate(speed,0,0);
	}
	
	void OnTriggerEnter(Collider other){
		Debug.Log("Collison! layer:" + other.gameObject.layer, other.gameObject);
		if (other.gameObject.layer == parentLayer){
			return;
		} else if (other.gameObject.layer == enemyLayer)
		{
			// The projectile is not destroyed here; the receiver's OnHit handles the outcome.
			other.gameObject.SendMessageUpwards("OnHit",this);
		} else {
			FizzleOut();
		}
	}
	
	void FizzleOut(){
		Destroy(this.gameObject);
	}
	
	public void SetParent(GridMovement parent){
		enemyLayer = parent.enemyLayer;
		parentLayer = parent.gameObject.layer;
	}
	
}

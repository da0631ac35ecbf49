/*
 * Makes a hunter walk its tween path until the bear is within 15 units, then stops it, turns it
 * toward the bear, loops its gun animation and sound, and spawns blood at the bear. BearController
 * reads its range field to drain the bear's health.
 */
using UnityEngine;
using System.Collections;

public class ActionHeroScript : MonoBehaviour {
	
	public GameObject bear;
	
	private Vector3 bearPos;
	private Vector3 heroPos;
	public HUDText hud;
	public GameObject bloodEffect;
	private Vector3 movingToward = new Vector3 ();
	/// <summary>
	/// This hunter's distance to the bear, written each frame; BearController reads it from every
	/// live hunter.
	/// </summary>
	public float range;
	/// <summary>
	/// Gates the blood coroutine so each hunter spawns one effect and HUD message per 2 seconds,
	/// though Update starts the coroutine on every frame in range.
	/// </summary>
	private bool spawned=false;
	
	void Awake(){
		audio.volume = 0;
	}
	
	void Update () {
		heroPos = this.gameObject.transform.position;
		bearPos = bear.transform.position;
		
		range = (bearPos - heroPos).magnitude;
		
		if (range < 15) { 
			animation ["ah_gunplay"].wrapMode = WrapMode.Loop;
			animation.Play ("ah_gunplay");
			this.gameObject.GetComponent<iTween> ().enabled = false;
			AttackBear ();
			
			if (!BearController.isGameOver) {
				audio.volume = 1;
				StartCoroutine("blood");
				
			} else {
				audio.volume = 0;
				
			}
		} else {
			audio.volume = 0;
			animation ["ah_walking"].wrapMode = WrapMode.Loop;
			animation.Play ("ah_walking");
			this.gameObject.GetComponent<iTween> ().enabled = true;
		}
	}
	
	
	void AttackBear () {
		// Slerp with t = 2 * deltaTime closes a fraction of the remaining angle each frame, about
		// 3% at 60 fps, so the turn eases in.
		transform.rotation= Quaternion.Slerp(transform.rotation, 
		Quaternion.LookRotation(bear.transform.position-transform.position),2.0f * Time.deltaTime);
		
	}
	
	IEnumerator blood() {
		
		if(spawned==false){
			Instantiate(bloodEffect,new Vector3(bear.transform.position.x, 11.45f, bear.transform.position.z), bear.transform.rotation);
			hud.Add("-Hunter ATTACK!!" , Color.red,1f);
			spawned=true;
			yield return new WaitForSeconds(2f);
			spawned=false;
		}
		
	}
	
}

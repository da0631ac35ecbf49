/*
 * Makes a human react to the bear. Within 10 units it screams once and sets the Animator's isNear
 * flag. It removes itself after moving more than 50 units from where it started, and spawns blood
 * when the bear touches it.
 */
using UnityEngine;

public class HumanScript : MonoBehaviour {
	
	public Animator anim;
	public GameObject bear;
	private float range;
	private float startRange;
	private Vector3 startPos;
	private bool isPlayed;
	public GameObject bloodEffect;
	public AudioClip screamAudio;
	private static int runState = Animator.StringToHash("Base Layer.Run");

	// Use this for initialization
	void Start () {
		
		startPos = this.gameObject.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		range = (this.gameObject.transform.position - bear.transform.position).magnitude;
		startRange = (this.gameObject.transform.position - startPos).magnitude;
		if (range < 10) { 

			if(isPlayed==false){
				audio.PlayOneShot(screamAudio);
				isPlayed=true;
			}
			anim.SetBool("isNear",true);
			
				} else {
			anim.SetBool("isNear",false);
				}
		
		// This measures distance from the start point, not from the bear, so a human that runs far
		// enough away leaves the scene.
		if (startRange > 50) { Destroy(this.gameObject);}

	}
		

		
	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag=="bear")
		{
			Instantiate(bloodEffect,new Vector3(this.gameObject.transform.position.x, 11.45f, this.gameObject.transform.position.z), this.gameObject.transform.rotation);
	}
}
}

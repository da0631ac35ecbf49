/*
 * Spawns a blood effect at a fixed height of 11.45 under the stag when the bear collides with it.
 */
using UnityEngine;

public class StagScript : MonoBehaviour {
	
	public GameObject bloodEffect;

	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag=="bear")
		{
			Instantiate(bloodEffect,new Vector3(this.gameObject.transform.position.x, 11.45f, this.gameObject.transform.position.z), this.gameObject.transform.rotation);
		}
	}
}

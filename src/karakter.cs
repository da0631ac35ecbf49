using UnityEngine;

public class karakter : MonoBehaviour {
	
	private CharacterController ch;
	private Vector3 moveDirection; 
	private float gravity = 8.0F;
	
	
	// Use this for initialization
	void Start () {
		ch = GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	void Update () {
		// Nothing resets moveDirection.y, so fall speed grows by 8 units per second every second.
		moveDirection.y -= Time.deltaTime * gravity;
		ch.Move(moveDirection * Time.deltaTime);
	}
	
	
}

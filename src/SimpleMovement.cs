/*
 * Moves the object by speed per second; Start zeroes speed, so it only moves once something sets
 * it.
 */
using UnityEngine;

public class SimpleMovement : MonoBehaviour {

	public Vector3 speed;
	
	void Start () {
		speed = Vector3.zero;
	}
	
	void Update () {
		gameObject.transform.position += speed*Time.deltaTime;
	}
}

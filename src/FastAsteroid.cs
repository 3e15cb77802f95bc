/*
 * Spawns two trailing copies of a moving asteroid when it starts. Each copy sits behind it along
 * its direction of travel and gets the same velocity, spin, scale and parent, so one asteroid
 * arrives as a staggered line of three.
 */
using UnityEngine;

public class FastAsteroid : MonoBehaviour {

	// Useful data
	private Vector3 position;
	private Vector3 direction;
	public float distance = 2.0f; // Duplication distance, x2 every time
	private Quaternion rotation;
	private Vector3 velocity;
	private Vector3 scale;
	private float angular;
	private Vector3 instPosition;
	private GameObject instantiated;
	private int i;
	
	// Allocating data
	void Start() {
		
		// Randomizes the gap once per asteroid; the default 2 gives a value between 1 and 3.
		distance = Random.Range(distance-1,distance+1);
		direction = GetComponent<Rigidbody2D>().velocity.normalized;
		scale = gameObject.transform.localScale;
		position = gameObject.transform.position;
		rotation = gameObject.transform.rotation;
		velocity = GetComponent<Rigidbody2D>().velocity;
		angular = GetComponent<Rigidbody2D>().angularVelocity;

		for(i = 0; i < 2; i++) {
			// The gap doubles after each clone, so a gap of 2.4 puts the copies 2.4 and 4.8
			// behind.
			instantiated = Instantiate(gameObject, position-direction*distance, rotation);
			instPosition = instantiated.transform.position;
			instantiated.transform.position = new Vector3(instPosition.x + Random.Range(-0.5f,0.5f), instPosition.y, instPosition.z);
			instantiated.transform.parent = gameObject.transform.parent;
			// This is disabled before the clone's own Start runs, so copies never spawn copies of
			// their own.
			instantiated.GetComponent<FastAsteroid>().enabled = false;
			instantiated.GetComponent<Rigidbody2D>().velocity = velocity;
			instantiated.transform.localScale = scale;
			instantiated.GetComponent<Rigidbody2D>().angularVelocity = angular;
			distance += distance;
		}
	}
}

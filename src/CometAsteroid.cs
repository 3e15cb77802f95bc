/*
 * Scales the initial Rigidbody2D velocity once on start, doubling it by default.
 */
using UnityEngine;

public class CometAsteroid : MonoBehaviour {

	public float multiplier = 2;
	void  Start (){
	      gameObject.GetComponent<Rigidbody2D>().velocity *= multiplier;
	}
}

/*
 * Places four walls named Top, Bottom, Left and Right at the midpoints of the camera's edges so
 * they bound the play area. This runs once in Start and is not updated afterwards.
 */
using UnityEngine;

public class PlayerScreenCostriction : MonoBehaviour {
	private GameObject top;
	private GameObject bottom;
	private GameObject left;
	private GameObject right;
	private Vector2 pos;

	// Getting just how much the player can go beyond the screen and putting this on those walls.
	void Start () {
		top = GameObject.Find ("Top");
		bottom = GameObject.Find ("Bottom");
		left = GameObject.Find ("Left");
		right = GameObject.Find ("Right");

		top.transform.position = Camera.main.ViewportToWorldPoint (new Vector2 (0.5f, 1.0f));
		bottom.transform.position = Camera.main.ViewportToWorldPoint (new Vector2 (0.5f, 0.0f));
		left.transform.position = Camera.main.ViewportToWorldPoint (new Vector2 (0.0f, 0.5f));
		right.transform.position = Camera.main.ViewportToWorldPoint (new Vector2 (1.0f, 0.5f));

		// Depth is forced to 1 because the viewport conversion uses a two-value point, which means
		// a depth of zero from the camera.
		top.transform.position = new Vector3 (top.transform.position.x, top.transform.position.y, 1);
		bottom.transform.position = new Vector3 (bottom.transform.position.x, bottom.transform.position.y, 1);
		left.transform.position = new Vector3 (left.transform.position.x, left.transform.position.y, 1);
		right.transform.position = new Vector3 (right.transform.position.x, right.transform.position.y, 1);
	}
	
	// Update is called once per frame
	void Update () {

	}
}

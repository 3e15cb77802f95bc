/*
 * Wraps a background piece: when it falls below limit it jumps up by respawnDistance. While no
 * collectible has been collected it is held at its starting height, which resets it between runs.
 */
using UnityEngine;

public class ScrollingBackground : MonoBehaviour {
	
	public float limit;
	public float respawnDistance;
	private float startingY;
	private ScoreManager scoreManager;
	
	void Start () {
		startingY = transform.position.y;
		scoreManager = GameObject.Find("Level").GetComponent<ScoreManager>();
	}
	
	void Update() {
		if(transform.position.y < limit) {
			transform.position = new Vector3 (transform.position.x,transform.position.y + respawnDistance, transform.position.z);
		}
		if(scoreManager.collected == 0) {
			transform.position = new Vector3 (transform.position.x,startingY, transform.position.z);
		}
	}
	
}

using UnityEngine;

public class SpacePlatform : MonoBehaviour {

	public Transform player;
	public float offset;            // meters below the player
	public float spawnHeight;       // the score where the platform spawns
	private ScoreManager scoreManager;

	void Start () {
		scoreManager = GameObject.Find("Level").GetComponent<ScoreManager>();
	}
	
	void Update () {
		if (scoreManager.graphicScore > spawnHeight) {
			// Above spawnHeight it follows the player at offset meters: player y 2
			// and offset -3 give -1.
			transform.position = new Vector3(player.position.x,player.position.y + offset,transform.position.z);
		} else {
			// Parked at 40,40 otherwise.
			transform.position = new Vector3(40,40,transform.position.z); // moved out of view
		}
	}
}

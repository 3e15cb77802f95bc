/*
 * In debug builds, a click in the bottom-right tenth of the viewport before more than one
 * collectible is collected turns on god mode. Holding there afterwards raises the target graphic
 * score by 50 per second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MobileDebug : MonoBehaviour {

	// Useful variables
	private bool debugMode;
	private ScoreManager scoreManager;
	private PlayerScript playerScript;
	private Vector2 screenPoint;

	// Getting the required components
	void Start () {
		scoreManager = GameObject.Find("Level").GetComponent<ScoreManager>();
		playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
	}
	
	// Debug mode checks
	void Update() {
		if(scoreManager.collected <= 1 && Debug.isDebugBuild && Input.GetMouseButtonDown(0)) {
			screenPoint = Camera.main.ScreenToViewportPoint (Input.mousePosition);
			if(screenPoint.x > 0.9f && screenPoint.y < 0.1f) {
				debugMode = true;
				playerScript.godMode = true;
			}
		}

		// This checks the held button, so the score rises continuously rather than once per click.
		if(debugMode && Input.GetMouseButton(0)) {
			screenPoint = Camera.main.ScreenToViewportPoint (Input.mousePosition);
			if(screenPoint.x > 0.9f && screenPoint.y < 0.1f) {
				scoreManager.newGraphicScore += 50.0f * Time.deltaTime;
			}
		}
	}
}

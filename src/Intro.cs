/*
 * Holds the intro animation. GUI and player controls stay off until the public trigger flag turns
 * true, then both come back on and the intro object removes itself.
 */
using UnityEngine;

public class Intro : MonoBehaviour {

	// Useful variables
	private ScoreManager scoreManager;
	private PlayerScript playerScript;
	public bool trigger;
	private Animator animator;
	private bool skipped;

	// Getting the components
	void Awake() {
		scoreManager = GameObject.Find("Level").GetComponent<ScoreManager>();
		playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
		animator = gameObject.GetComponent<Animator>();

		scoreManager.enableGui = false;
		playerScript.enableControls = false;
	}

	void Update() {
		// Skipping the animation and waiting for the trigger
		if(Input.GetMouseButtonDown(0) && !skipped) {
			// A first click jumps to 80% of the intro, and only once.
			animator.Play("intro",0,0.8f);
			skipped = true;
		}

		if(trigger) {
			scoreManager.enableGui = true;
			playerScript.enableControls = true;
			Destroy(gameObject);
		}
	}
}

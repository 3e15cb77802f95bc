/*
 * Drives the player. A tap dashes it toward the tapped point with a force and sound scaled by the
 * distance, and gravity stays off until it has travelled that far. Falling physics and animation
 * states then resume. The combo expires after a pause. Hitting an asteroid ends the run: the code
 * shows the score, updates and saves the records in ScoreManager, resets scores and spawn flags,
 * and clears all asteroids and collectibles.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {

	// Force applied to the player in a move.
	public float force = 40.0f;

	// Speed reduction when the player makes a move.
	public float speedReduction = 10.0f;

	// Maximum force applied
	public float maxForce = 500.0f;

	// Sound pitch control where 1.0 is proportional to the distance
	public float pitchConstant = 1.0f;

	// Combo auxiliar
	private float distance;
	private float traveledDistance;
	private float magnitude;
	private Vector3 worldPoint;
	private Vector2 lastPlayerPosition;
	private Vector2 playerPosition;
	public int combo;
	public int bestCombo;
	public float comboResetTime = 0.5f;
	[HideInInspector]
	public float timeCounter;
	private float angle;
	public float originalGravityScale = 1;
	private Vector3 direction;
	public bool godMode;
	public float minDistance;
	private LayerMask mask;

	//The current game object animator component
	private Animator anim;

	//The particle system component
	public bool isDashing = true;
	private ParticleSystem trail;
	public AudioClip dash;
	public AudioClip death;

	private GameObject[] asteroids;

	private ScoreManager scoreManager;
	private AsteroidSpawn asteroidSpawn;
	private UIManager ui;
	private TextMesh gameoverText;
	private TextMesh recordText;
	public bool enableControls;

	void Start () {
		anim = GetComponentInChildren<Animator>();
		transform.position = new Vector3(transform.position.x,transform.position.y,1.1f);
		lastPlayerPosition = transform.position;
		originalGravityScale = GetComponent<Rigidbody2D>().gravityScale;
		trail = GameObject.Find ("TrailEffect").GetComponent<ParticleSystem>(); 
		scoreManager = GameObject.Find("Level").GetComponent<ScoreManager>();
		asteroidSpawn = GameObject.Find("Level").GetComponent<AsteroidSpawn>();
		ui = GameObject.Find("UI").GetComponent<UIManager>();
		gameoverText = GameObject.Find("score_text").GetComponent<TextMesh>();
		recordText = GameObject.Find("record_text").GetComponent<TextMesh>();
		// Bit mask with only layer 9 set, so the line check below sees only that layer.
		mask = 1 << 9; // Asteroid
	}

	void Update () {

		// Dashing towards the tapped point if it's free and far enough.
		if (Input.GetMouseButtonDown (0) && enableControls) { 
			worldPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			playerPosition = new Vector2(transform.position.x,transform.position.y);
			// A dash starts only if the tapped point is not on the player's own collider, is
			// farther than minDistance, and no layer-9 collider lies on the line between them.
			if(GetComponent<Rigidbody2D>().GetComponent<Collider2D>() != Physics2D.OverlapPoint(worldPoint) && Vector2.Distance (transform.position, worldPoint) > minDistance && !Physics2D.Linecast(worldPoint,playerPosition,mask)) {
				anim.SetInteger ("playerAnimState", 1);
				isDashing = true;
				// Velocity is cleared so the impulse sets the new direction instead of adding to
				// old motion. lastPlayerPosition marks where the dash is measured from.
				GetComponent<Rigidbody2D>().velocity = Vector2.zero;
				lastPlayerPosition = transform.position;

				direction = worldPoint - transform.position;
				angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
				transform.rotation =  Quaternion.AngleAxis (angle , Vector3.forward);


				// Rotating toward the left turns the sprite upside down, so its y scale is flipped
				// to keep it upright.
				if(direction.x > 0) {
					transform.localScale = Vector3.one;
				} else {
					transform.localScale = new Vector3(1,-1,1); // flipped
				}

				// Example with radius 0.5 and a point 5 away: distance is 4.29, volume 0.61, pitch
				// 0.23 with pitchConstant 1, and force min(171.6, 500) = 171.6. Shorter dashes
				// sound higher and quieter.
				distance = Vector2.Distance (transform.position, worldPoint) - GetComponent<CircleCollider2D>().radius*1.42f;
				GetComponent<AudioSource>().clip = dash;
				GetComponent<AudioSource>().volume = distance/7;
				GetComponent<AudioSource>().pitch = pitchConstant * (1.0f/distance);
				GetComponent<AudioSource>().Play();
				magnitude = Mathf.Min(force*distance,maxForce);
				GetComponent<Rigidbody2D>().AddForce (transform.right * magnitude); // Add to player velocity
			}
		}

		// isDashing is set true
		if (isDashing) {
			// Gravity stays off for the whole dash so the path stays straight.
			// originalGravityScale is restored once the dash ends.
			GetComponent<Rigidbody2D>().gravityScale = 0.0f;
			trail.enableEmission = true;
		} else { // otherwise rigidbody is controlled by physics
			GetComponent<Rigidbody2D>().gravityScale = originalGravityScale;

			//Player animation state flags
			if (GetComponent<Rigidbody2D>().velocity.y > 0.9f) {
				anim.SetInteger ("playerAnimState", 2);
			} else if (GetComponent<Rigidbody2D>().velocity.y < -0.1f) {
				anim.SetInteger ("playerAnimState", 0);
			} else if (GetComponent<Rigidbody2D>().velocity.magnitude == 0.0f) {
				anim.SetInteger ("playerAnimState", 3);
				// At rest the sprite is set level, facing the direction of the last dash.
				if(direction.x >= 0) {
					transform.rotation = Quaternion.Euler(0,0,0);	
				} else {
					transform.rotation = Quaternion.Euler(0,0,180);
				}
			}

			trail.enableEmission = false;
		}

		traveledDistance = Vector2.Distance (transform.position, lastPlayerPosition);

		// Stoping the player approximately what's needed
		if (distance - traveledDistance < -0.1f && isDashing) {
			isDashing = false;
			GetComponent<Rigidbody2D>().velocity = (GetComponent<Rigidbody2D>().velocity / 100) * speedReduction; // lower acceleration
		}

		// Combo system
		timeCounter += Time.deltaTime;
		// The combo ends after comboResetTime seconds unless timeCounter is reset. The breaker
		// sound plays once, since combo is 0 afterwards.
		if (timeCounter > comboResetTime && combo != 0) {
			combo = 0;
			scoreManager.PlayComboBreaker();
		}

		if (combo > bestCombo) {
			bestCombo = combo;
		}
	}

	//If the player collides with an asteroid, the game is over and everything is reset.
	void OnCollisionEnter2D(Collision2D collision) { // Player gameover
		if (collision.gameObject.tag == "Asteroid") {
			// The run ends unless god mode is on in a debug build, so release builds ignore
			// godMode.
			if(!godMode || !Debug.isDebugBuild) {
				ui.enableUI(UIType.Gameover);
				gameoverText.text = scoreManager.newScore+"\n"+"<color=#00ff00>"+ bestCombo +"</color>";
				// The record banner is decided before highScore is overwritten below; otherwise
				// the new score could never exceed it.
				if(scoreManager.newScore > scoreManager.highScore) {
					recordText.GetComponent<Renderer>().enabled = true;
				} else {
					recordText.GetComponent<Renderer>().enabled = false;
				}

				if(scoreManager.newScore > scoreManager.highScore) {
					scoreManager.highScore = scoreManager.newScore;
				}

				if(bestCombo > scoreManager.maxCombo) {
					scoreManager.maxCombo = bestCombo;
				}
				scoreManager.attempts++;

				GetComponent<Rigidbody2D>().velocity = Vector3.zero;
				isDashing = false;
				transform.position = new Vector3(0.0f,-2f,transform.position.z);
				combo = 0;
				bestCombo = 0;
				asteroidSpawn.allowBig = false;
				asteroidSpawn.allowFast = false;
				asteroidSpawn.allowComet = false;
				asteroidSpawn.spawn = false;
				scoreManager.score = 0;
				scoreManager.newScore = 0;
				scoreManager.graphicScore = scoreManager.startGrScore;
				scoreManager.newGraphicScore = scoreManager.startGrScore;
				scoreManager.collected = 0;
				// Every object tagged Asteroid, then every one tagged Collectible, is destroyed so
				// the next run starts empty.
				asteroids = GameObject.FindGameObjectsWithTag("Asteroid");
				foreach(GameObject asteroid in asteroids) {
					if(asteroid) {
						Destroy(asteroid);
					}
				}
				asteroids = GameObject.FindGameObjectsWithTag("Collectible");
				foreach(GameObject coll in asteroids) {
					if(coll) {
						Destroy(coll);
					}
				}
				GetComponent<AudioSource>().clip = death;
				GetComponent<AudioSource>().volume = 1f;
				GetComponent<AudioSource>().pitch = 1.0f;
				GetComponent<AudioSource>().Play();
				if(scoreManager.enableVibration == 1)
					Handheld.Vibrate();

				// These are the same PlayerPrefs keys ScoreManager loads at start.
				PlayerPrefs.SetFloat("HighScore",scoreManager.highScore);
				PlayerPrefs.SetInt("Pictures",scoreManager.pictures);
				PlayerPrefs.SetInt("MaxCombo",scoreManager.maxCombo);
				PlayerPrefs.SetInt("Attempts",scoreManager.attempts);
				PlayerPrefs.SetFloat("TotalTime",scoreManager.totalTime);
				PlayerPrefs.Save();
			}
		}
	}
}

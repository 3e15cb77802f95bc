using UnityEngine;

/// <summary>
/// Holds score, records and settings, and sets difficulty from graphicScore every frame.
/// </summary>
public class ScoreManager : MonoBehaviour {
	
	public float scoreChangeRate = 0.2f;
	
	public float score;                         // the score displayed
	public float newScore;                      // the real score
	public float highScore;                     // the high scrore
	
	//Environment score
	public float graphicScore;                      // the score displayed
	public float newGraphicScore;                   // the real score
	
	public int attempts;
	public float totalTime;
	public int maxCombo;
	public int pictures;
	
	public float startGrScore = 0;
	private float timeElapsed;
	private float lerp;
	public AnimationCurve curve;
	public int collected;
	
	public Font font;                                 //The Font variable.
	GUIStyle normal;                                  //GUIStyle that uses the font.
	
	private GameObject level;
	private AsteroidSpawn asteroidSpawn;
	private BackgroundGraphics bgGraphics;
	private CollectibleSpawn collSpawn;
	private PlayerScript playerScript;
	
	private GameObject pause;
	private bool pauseEnabled;
	
	public bool enableGui = true;
	public int enableVibration = 1;
	public int enableMute = 0;
	
	public void PlayComboBreaker() {
		GetComponent<AudioSource>().Play();
	}

	void Awake() {
		Screen.SetResolution (Screen.width,Screen.height,true);
		// Frame rate capped at 50.
		Application.targetFrameRate = 50;
		useGUILayout = false;
		Shader.WarmupAllShaders();
		graphicScore = startGrScore;
		newGraphicScore = startGrScore;
		pause = GameObject.Find("Pause");
		// Found while active, since GameObject.Find does not return inactive objects.
		pause.SetActive(false);
	}
	
	void Start () {
		if(Application.isEditor) {
			// In the editor the saved high score is cleared on every start.
			PlayerPrefs.SetFloat("HighScore",0);
		}
		normal = new GUIStyle();                      //Construction of the GUi style. Assigning bytes on memory.
		normal.font = font;                           //Definning the font to use it.
		normal.fontSize = (int)(Screen.height*0.08f); //Easily responsive font.
		normal.normal.textColor = Color.white;        // I thing you should know what this means.
		

		//Find all the managers
		level = GameObject.Find ("Level");
		
		//Check the player prefs and fill them with standard values
		if (!PlayerPrefs.HasKey ("HighScore")) {
			// Each key gets a default before it is read; vibration defaults on, mute off.
			PlayerPrefs.SetFloat("HighScore",0);
		}
		highScore = PlayerPrefs.GetFloat ("HighScore");

		if (!PlayerPrefs.HasKey ("Pictures")) {
			PlayerPrefs.SetInt("Pictures",0);
		}
		pictures = PlayerPrefs.GetInt ("Pictures");

		if (!PlayerPrefs.HasKey ("MaxCombo")) {
			PlayerPrefs.SetInt("MaxCombo",0);
		}
		maxCombo = PlayerPrefs.GetInt ("MaxCombo");

		if (!PlayerPrefs.HasKey ("Attempts")) {
			PlayerPrefs.SetInt("Attempts",0);
		}
		attempts = PlayerPrefs.GetInt ("Attempts");

		if (!PlayerPrefs.HasKey ("TotalTime")) {
			PlayerPrefs.SetFloat("TotalTime",0);
		}
		totalTime = PlayerPrefs.GetFloat ("TotalTime");
		
		if (!PlayerPrefs.HasKey ("Vibration")) {
			PlayerPrefs.SetInt("Vibration",1);
		}
		enableVibration = PlayerPrefs.GetInt ("Vibration");
		
		if (!PlayerPrefs.HasKey ("Mute")) {
			PlayerPrefs.SetInt("Mute",0);
		}
		enableMute = PlayerPrefs.GetInt ("Mute");
		
		if(enableMute == 1) {
			AudioListener.volume = 0.0f;
		} else {
			AudioListener.volume = 1.0f;
		}		

		asteroidSpawn = level.GetComponent<AsteroidSpawn>();
		bgGraphics = level.GetComponentInChildren<BackgroundGraphics>();
		collSpawn = level.GetComponent<CollectibleSpawn>();
		playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
	}
	
	void Update () {

		// Counting the total time
		totalTime += Time.deltaTime;

		// Creating certain asteroids according to the game score
		// Spawning starts once the start pickup lifts graphicScore to 0.
		if (graphicScore >= 0) {
			asteroidSpawn.spawn = true;
		}
		if (graphicScore > 160) {
			// These flags are only ever set here; game over clears them.
			asteroidSpawn.allowBig = true;
		}
		if (graphicScore > 380) {
			asteroidSpawn.allowFast = true;
		}
		if (graphicScore > 700) {
			asteroidSpawn.allowComet = true;
		}
		
		// Creating the and unlocking pictures according to the game score
		if (graphicScore > 730) {
			// Pictures only grow; graphicScore 500 gives at least 3.
			pictures = Mathf.Max (4, pictures);
		} else if (graphicScore > 440) {
			pictures = Mathf.Max (3, pictures);
		} else if (graphicScore > 235) {
			pictures = Mathf.Max (2, pictures);
		} else if (graphicScore > 140) {
			pictures = Mathf.Max (1, pictures);
		}

		// Smoothly transition between the game background sequences according to the score

		/*
		 * basic steps:
		 * 
		 * 1) check what time interval was reached
		 * 2) linearly transition between two values
		 * 3) set the background accordingly
		 */
		
		if(graphicScore < 0) {
			// Below 0 the starting difficulty values apply.
			asteroidSpawn.spawnRate = 3.5f;
			asteroidSpawn.spawnVelocity = 4.0f;
			collSpawn.maxOnScreen = 3;
			playerScript.originalGravityScale = 1.0f;
		} else if (graphicScore < bgGraphics.dayLimit) {
			// The limits must increase day < sunset < night < space, or a band divides by zero or
			// a negative span. Each band lerps 0..1 across it: dayLimit 100 and graphicScore 50
			// give spawnRate 3.25.
			lerp = (graphicScore) / bgGraphics.dayLimit;
			
			asteroidSpawn.spawnRate = Mathf.Lerp (3.5f, 3f,lerp);
			asteroidSpawn.spawnVelocity = Mathf.Lerp(4,4.2f,lerp);
			
		} else if (graphicScore < bgGraphics.sunsetLimit) { 
			lerp = (graphicScore - bgGraphics.dayLimit) / (bgGraphics.sunsetLimit - bgGraphics.dayLimit);
			
			asteroidSpawn.spawnRate = Mathf.Lerp (3, 2.2f, lerp);
			asteroidSpawn.spawnVelocity = Mathf.Lerp(4.2f,4.4f,lerp);
			
		} else if (graphicScore < bgGraphics.nightLimit) {  
			lerp = (graphicScore - bgGraphics.sunsetLimit) / (bgGraphics.nightLimit - bgGraphics.sunsetLimit);
			
			asteroidSpawn.spawnRate =  Mathf.Lerp (2.2f, 2.0f, lerp);
			asteroidSpawn.spawnVelocity = Mathf.Lerp(4.4f,4.5f,lerp);
			
		} else if (graphicScore < bgGraphics.spaceLimit) {
			lerp = (graphicScore - bgGraphics.nightLimit) / (bgGraphics.spaceLimit - bgGraphics.nightLimit);
			
			asteroidSpawn.spawnRate = 2.0f;
			asteroidSpawn.spawnVelocity = Mathf.Lerp(4.5f,6f,lerp);
			collSpawn.maxOnScreen = 4;
			// Gravity fades from 1 to 0 across the night-to-space band.
			playerScript.originalGravityScale = Mathf.Lerp(1,0,lerp);
			
			
		} else if (graphicScore < bgGraphics.spaceLimit + 1000) {
			// The final band is 1000 wide.
			lerp = (graphicScore - bgGraphics.spaceLimit) / (bgGraphics.spaceLimit + 1000  - bgGraphics.spaceLimit);
			
			asteroidSpawn.spawnRate = Mathf.Lerp (2.0f, 1.5f, lerp);
			asteroidSpawn.spawnVelocity = Mathf.Lerp (6f, 8f, lerp);
			
		} else {	//Finally, the top difficulty for that score
			asteroidSpawn.spawnRate = 1.5f;
			asteroidSpawn.spawnVelocity = 8;
			collSpawn.maxOnScreen = 5;
			playerScript.originalGravityScale = 0.0f;
		}

		// Counts up to the graphic score
		if (graphicScore < newGraphicScore) {
			// Rate grows with the square root of the gap: gap 100 climbs at 20 per second, gap 4
			// at 4.
			graphicScore += Time.deltaTime * Mathf.Sqrt (newGraphicScore - graphicScore) * 2;
		}
		
		// Counts up to the score
		timeElapsed += Time.deltaTime;
		// Every scoreChangeRate seconds score steps by 111, 11 or 1, e.g. a gap of 250 adds 111.
		if(timeElapsed > scoreChangeRate) {
			if (score < newScore) {
				if(newScore - score >= 111) {
					score += 111;
				} else if(newScore - score >= 11) {
					score += 11;
				} else {
					score += 1;
				}
			}
			timeElapsed = 0.0f;
		}
		
		// Score color shows whether a combo is running
		if(graphicScore >= 0.0f) {
			if (playerScript.combo == 0) {
				// Red while no combo is running.
				normal.normal.textColor = Color.red;
			} else {
				normal.normal.textColor = Color.white;
			}
		}
		
		// Pause game
		if (graphicScore >= 0.0f) {
			// Time.timeScale 0 freezes physics and deltaTime while Update keeps running.
			if (Input.GetKey(KeyCode.Escape) && !pauseEnabled) {
				Time.timeScale = 0.0f;
				pauseEnabled = true;
				pause.SetActive(true);
			}
			
			if (Input.GetMouseButtonDown(0) && pauseEnabled) {
				Time.timeScale = 1.0f;
				pauseEnabled = false;
				pause.SetActive(false);
				// Resuming costs 10 combo, never below 0.
				playerScript.combo = Mathf.Max(0,playerScript.combo - 10);
			}
		}
	}
	
	//GUI stuff
	void OnGUI() {
		// Hidden while graphicScore is negative or enableGui is off.
		if (graphicScore >= 0.0f && enableGui)
			GUI.Label(new Rect(Screen.width*0.01f, Screen.height*0.02f, Screen.width*0.1f, Screen.height*0.08f),"<b>"+score+"<color=black><size=0.5>»</size></color></b>",normal);
	}	
	
	public float getScore(float combo) {
		// The curve maps a combo count to points.
		return curve.Evaluate (combo);
	}
	
	public string timeFormat(float timeF){ 
		
		int secondsDesc;
		int minutesDesc = 0;
		int hoursDesc = 0;
		
		// 3725 seconds gives "1:2:5"; fractions are dropped and fields are not zero-padded.
		hoursDesc = ((int)(timeF)/3600);
		minutesDesc = ((int)(timeF)-(hoursDesc*3600))/60;
		secondsDesc = ((int)(timeF)-(hoursDesc*3600)-(minutesDesc*60));
		
		return hoursDesc+":"+minutesDesc+":"+secondsDesc;
	}
}

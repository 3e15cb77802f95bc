using UnityEngine;

public class Parallax : MonoBehaviour {

	public GameObject[] levels;  //Array (list) of parallax layers
	public GameObject player;    //The player

	private Vector2 position;			// position of the player on screen as "minus one to one"
	private Vector3 finalPosition;  	// Final position of the layer
	private float lvlZ;					// Just a way for deciding how a layer must appear closer than the previous then
	private float score;				// Score value
	private ScoreManager scoreManager;

	public float parallaxIntensityX = 1.0f; //Intensity the layers move horizontally
	public float parallaxIntensityY = 1.0f; //Intensity the layers move vertically

	public float lerpX = 0.01f;
	public float lerpY = 0.01f;

	void Start() {
		scoreManager = GameObject.Find("Level").GetComponent<ScoreManager>();
	}

	//Now we update the position of the layers based on the position of the player over the screen and the score.
	void Update () {

		position = player.transform.position;	//taking the player position as vector2
		position = Camera.main.WorldToViewportPoint (position);			//getting the screen points in viewport and not World position
		// Maps viewport 0..1 to -1..1, so x 0.75 becomes 0.5.
		position = new Vector2 ((position.x-0.5f)*2,(position.y-0.5f)*2);
		score = scoreManager.graphicScore;

		lvlZ = 1;
		foreach(GameObject layer in levels) {
			// Later layers get a larger lvlZ and shift more: with 4 layers the first moves a
			// quarter of the intensity, the last all of it. Score sinks layers by score/7, so 70
			// gives 10 units.
			finalPosition = new Vector3(-position.x*parallaxIntensityX*lvlZ/levels.Length,-position.y*parallaxIntensityY*lvlZ/levels.Length - score/7 + transform.position.y,layer.transform.position.z);
			lvlZ++;
			// Scaled by deltaTime*100, so at lerp 0.01 and 50 fps each frame closes 2% of the gap.
			layer.transform.position = new Vector3(Mathf.Lerp(layer.transform.position.x,finalPosition.x,lerpX*Time.deltaTime*100.0f),Mathf.Lerp(layer.transform.position.y,finalPosition.y,lerpY*Time.deltaTime*100.0f),layer.transform.position.z);
		}
	}
}

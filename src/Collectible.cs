/*
 * A pickup triggered when the player's collider enters it. It raises the player's combo, resets
 * the combo timer, and adds to both score totals. Its sprite and collider are then removed so it
 * cannot be collected twice. It plays its sound and particles, floats a coloured +combo label, and
 * decrements the spawner's on-screen count. It destroys itself once the particles' duration has
 * elapsed.
 */
using UnityEngine;

public class Collectible : MonoBehaviour 
{
	public GameObject scoreText;

	GameObject level;
	GameObject player;
	GameObject textInstance;
	Animator anim;
	int combo;

	public float scoreDistance = 1;
	PlayerScript playerScript;
	ScoreManager scoreManager;

	void Start () 
	{
		level = GameObject.Find ("Level");
		player = GameObject.Find ("Player");
		anim = GetComponentInChildren<Animator> ();
		// The appear, spin and pulse clips play on Animator layers 0, 1 and 2, so they run
		// together.
		anim.Play("collectible_appear 0", 0);
		anim.Play ("collectible_spin", 1);
		anim.Play ("collectible_pulse", 2);
		playerScript = player.GetComponent<PlayerScript> ();
		scoreManager = level.GetComponent<ScoreManager> ();
	}

	void Update () 
	{
	}

	void ScoreNotify()
	{
		if (combo < 1)
			return;

		string comboText;
		Color color;
		// The label colour steps up at each power of two from 16. For example, combo 40 is under
		// 64 and shows green; 1024 and above shows gold.
		if (combo < 16) {
			color = new Color (1, 1, 1, 1); //white
		} else if (combo < 32) {
			color = new Color (1, 0.4f, 0, 1); //orange
		} else if (combo < 64) {
			color = new Color (0, 1, 0, 1); //green
		} else if (combo < 128) {
			color = new Color (0.4f, 0, 0.8f, 1); //purple
		} else if (combo < 256) {
			color = new Color (0, 0, 0.8f, 1); //blue
		} else if (combo < 512) {
			color = new Color (0.4f, 1, 1, 1); //aqua
		} else if(combo < 1024) {
			color = new Color (1, 0, 1, 1); //pink
		} else {
			color = new Color (1, 1, 0, 1); //golden
		}
		comboText = "+" + combo;

		// The label sits scoreDistance above the pickup, shifted 0.2 left and 0.5 lower in z.
		textInstance = Instantiate (scoreText, new Vector3 (gameObject.transform.position.x - 0.2f, gameObject.transform.position.y + scoreDistance, gameObject.transform.position.z - 0.5f), Quaternion.identity);
		textInstance.GetComponent<TextMesh> ().text = comboText;
		textInstance.GetComponent<TextMesh> ().color = color;
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.GetComponent<Collider2D> () == player.GetComponent<Collider2D> ()) 
		{
			playerScript.combo++;
			playerScript.timeCounter = 0;
			scoreManager.collected++;
			// The combo read back includes the increment above, so the label and both scores use
			// the new count.
			combo = player.GetComponent<PlayerScript> ().combo;
			ScoreNotify ();
			GetComponent<AudioSource> ().Play ();

			//diseable sprite
			Destroy (gameObject.transform.Find ("sprites & animation").gameObject);

			Destroy (gameObject.GetComponent<Collider2D> ());

			//particle
			ParticleSystem particle = gameObject.transform.Find ("Particle System").gameObject.GetComponent<ParticleSystem>();
			particle.Play ();

			level.GetComponent<CollectibleSpawn> ().nowOnScreen--;

			//kills this
			Destroy (gameObject, particle.duration);

			//adding combo to score
			scoreManager.newScore += combo;
			// newGraphicScore grows by getScore of the combo, while newScore takes the raw combo.
			scoreManager.newGraphicScore += scoreManager.getScore (combo);
		}
	}
}

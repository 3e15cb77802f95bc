/*
 * Drives one spawned asteroid prefab. Start finds the child asteroid, its particle system and the
 * nested arrow, and records how far the arrow is from the asteroid. Each frame, Update grows and
 * fades in the arrow as the asteroid closes in, with a colour set by the arrow's tag. Once the
 * asteroid is on screen, the arrow is destroyed and the asteroid's sound plays. The whole prefab
 * is removed after the asteroid falls below y = -8.
 */
using UnityEngine;

public class Asteroid : MonoBehaviour 
{
	GameObject particles;
	GameObject asteroid;
	GameObject arrow;
	SpriteRenderer arrowRenderer;
	SpriteRenderer asteroidRenderer;
	float distance, maxDistance, distanceTraveled;
	Color clearRed = new Color (1f, 0f, 0f, 0f);
	Color clearGreen = new Color (0f, 1f, 0f, 0f);
	Color clearMagenta = new Color (1f, 0f, 1f, 0f);
	Color clearWhite = new Color (1f, 1f, 1f, 0f);
	

	void Start ()
	{
		asteroid = gameObject.transform.Find ("asteroid").gameObject;
		particles = asteroid.transform.Find ("particle_sys").gameObject;
		arrow = gameObject.transform.Find ("arrow").Find ("arrow").gameObject;
		arrowRenderer = arrow.GetComponent<SpriteRenderer> ();
		// This is the reference length for the progress ratio in Update: the gap between arrow and
		// asteroid at spawn.
		maxDistance = Vector2.Distance (arrow.transform.position, asteroid.transform.position);
	}

	void Update()
	{
		// A destroyed GameObject compares as false in Unity, so this block stops once the asteroid
		// has become visible and its arrow is gone.
		if (arrow) {
			distance = Vector2.Distance (arrow.transform.position, asteroid.transform.position);
			// Progress runs from 0 at spawn to 1 when the asteroid reaches the arrow. For example,
			// maxDistance 10 and distance 4 give 0.6, so the arrow is 60% opaque and a comet arrow
			// is 1.08 tall.
			distanceTraveled = 1 - (distance / maxDistance);

			if (arrow.tag == "comet") {
				arrowRenderer.color = Color.Lerp (clearWhite, Color.white, distanceTraveled);
				arrow.transform.localScale = new Vector3 (0.4f, Mathf.Lerp (0, 1.8f, distanceTraveled), 1);
			}
			else if (arrow.tag == "fast") {
				arrowRenderer.color = Color.Lerp (clearMagenta, Color.magenta, distanceTraveled);
				arrow.transform.localScale = new Vector3 (0.4f, Mathf.Lerp (0, 1.6f, distanceTraveled), 1);
			}
			else if (arrow.tag == "big") {
				arrowRenderer.color = Color.Lerp (clearGreen, Color.green, distanceTraveled);
				arrow.transform.localScale = new Vector3 (0.6f, Mathf.Lerp (0, 1.6f, distanceTraveled), 1);
			}
			else {
				arrowRenderer.color = Color.Lerp (clearRed, Color.red, distanceTraveled);
				arrow.transform.localScale = new Vector3 (0.4f, Mathf.Lerp (0, 1.6f, distanceTraveled), 1);
			}
		}

		if (asteroid.transform.position.y < 8)
			particles.SetActive (true);

		// Being visible to any camera ends the warning. The sound is started only if it is not
		// already playing, so it is not restarted every frame.
		if (asteroid.GetComponent<Renderer> ().isVisible) 
		{
			Destroy (arrow);
			if (!GetComponent<AudioSource> ().isPlaying) {
				GetComponent<AudioSource> ().Play ();
			}
		} 

		if (!asteroid.GetComponent<Renderer> ().isVisible && GetComponent<AudioSource> ().isPlaying) 
		{
			GetComponent<AudioSource> ().Stop ();	
		}

		// Removes the whole prefab, arrow included, two seconds later.
		if (asteroid.transform.position.y < -8)
			Destroy (gameObject, 2f);
	}
}

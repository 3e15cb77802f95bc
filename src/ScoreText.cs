/*
 * Floats a text upward at speed units per second while its alpha drops by 1.5% of what remains
 * each frame. It schedules its own destruction duration seconds ahead.
 */
using UnityEngine;

public class ScoreText : MonoBehaviour {

	public float duration = 1.0f;
	public float speed = 1.0f;
	private Color currentColor;
	private Color transparent;

	void Start() {
	}

	void Update() {
		currentColor = gameObject.GetComponent<TextMesh>().color;
		transparent = new Color (currentColor.r,currentColor.g,currentColor.b,0);
		gameObject.GetComponent<TextMesh>().color = Color.Lerp(currentColor,transparent,0.015f);
		transform.Translate (Vector3.up * Time.deltaTime * speed);
		Destroy (gameObject,duration);
	}
}

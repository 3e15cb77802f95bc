/*
 * Scrolls a cloud sideways and wraps it back into view. Past 15 local units it reappears at -15 on
 * the other side. Below world y -5 it returns to y 5 with a random scale between 2.5 and 4.5.
 */
using UnityEngine;

public class CloudSpawn : MonoBehaviour 
{
	Vector3 startPosition;
	ScoreManager scoreManager;
	float random;
	public int direction = 1;
	public float velocity = 1;

	void Start () 
	{
		startPosition = transform.position;
		scoreManager = GameObject.Find ("Level").GetComponent<ScoreManager> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.Translate (Vector3.right * Time.deltaTime * velocity * direction);

		// Multiplying by direction lets one test serve both directions. For example, direction -1
		// wraps when x drops below -15, back to 15.
		if (transform.localPosition.x * direction > 15) {
			transform.localPosition = new Vector3 (-15 * direction, transform.localPosition.y, transform.localPosition.z);
		}

		if (transform.position.y < -5)
		{
			transform.position = new Vector3 (transform.position.x, 5, transform.position.z);
			random = Random.Range (-1f, 1f);
			transform.localScale = Vector3.one * (3.5f + random);
		}

		// A graphic score near zero sends the cloud back to its start position.
		if(scoreManager.graphicScore < 0.001f)
		{
			transform.position = startPosition;
		}
	}
}

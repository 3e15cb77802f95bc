/*
 * Standalone credits toggle. A press on this layer-11 collider shows the Thanks object and plays
 * the UI sound. The next press anywhere hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button_credits : MonoBehaviour 
{
	protected UIManager ui;

	GameObject thanks;
	Vector3 touchPosition;
	LayerMask mask = 1 << 11;
	bool isActive;

	void Start()
	{
		ui = GameObject.Find ("UI").GetComponent<UIManager> ();
		thanks = GameObject.Find ("Thanks");
		thanks.SetActive (false);
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0)) 
		{
			touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if (gameObject.GetComponent<Collider2D>() == Physics2D.OverlapPoint (touchPosition, mask) && !isActive) 
			{
				//show thx msg
				thanks.SetActive(true);
				ui.GetComponent<AudioSource> ().Play (); 
			}
			if (isActive) {
				thanks.SetActive (false);
				isActive = false;
			}
			// The state is recorded after handling, so the press that opens the message does not
			// also close it.
			isActive = thanks.activeSelf;		
		}
	}
}

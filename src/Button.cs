/*
 * Base class for world-space buttons. Each press is tested against colliders on layer 11. When
 * this object's collider is the one hit, the subclass action runs and the UI sound plays.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button : MonoBehaviour 
{
	protected UIManager ui;

	Vector3 touchPosition;
	LayerMask mask = 1 << 11;

	void Awake() 
	{
		ui = GameObject.Find ("UI").GetComponent<UIManager> ();
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if (gameObject.GetComponent<Collider2D>() == Physics2D.OverlapPoint (touchPosition,mask)) 
			{
				buttonPressed ();
				ui.GetComponent<AudioSource> ().Play ();
			}
		}
	}

	protected virtual void buttonPressed()
	{
		Debug.Log ("Attach a Button_xxxxx script instead");
	}
}

using UnityEngine;

/// <summary>
/// Shows one menu panel at a time by moving it into the camera's view. A hidden panel waits at
/// hiddenPosition, so its objects stay active for GameObject.Find and its buttons can't be touched.
/// </summary>
public class UIManager : MonoBehaviour 
{
	// One panel for each UIType, in its order.
	public GameObject[] panels;
	public Vector3 hiddenPosition = new Vector3 (0, 100, 0);

	public void enableUI(UIType type)
	{
		disableUI ();
		Transform panel = panels [(int)type].transform;
		Vector3 center = Camera.main.ViewportToWorldPoint (new Vector2 (0.5f, 0.5f));
		panel.position = new Vector3 (center.x, center.y, panel.position.z);
	}

	public void disableUI()
	{
		foreach (GameObject panel in panels) {
			panel.transform.position = new Vector3 (hiddenPosition.x, hiddenPosition.y, panel.transform.position.z);
		}
	}
}

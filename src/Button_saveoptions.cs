/*
 * Button that writes the vibration and mute values from ScoreManager to PlayerPrefs, closes the
 * UI, and saves the preferences.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button_saveoptions : Button
{
	ScoreManager scoreManager;

	void Start()
	{
		scoreManager = GameObject.Find ("Level").GetComponent<ScoreManager> ();
	}

	protected override void buttonPressed()
	{
		//vibration
		PlayerPrefs.SetInt ("Vibration", scoreManager.enableVibration);
		//mute
		PlayerPrefs.SetInt ("Mute", scoreManager.enableMute);
		ui.disableUI ();
		PlayerPrefs.Save ();
	}
}

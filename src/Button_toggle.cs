/*
 * Options button whose type field selects the setting it flips. Type 1 toggles vibration and type
 * 2 toggles mute, each stored as a 0/1 int on ScoreManager. The icon is swapped between the
 * enabled and disabled sprites held by Triggers.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button_toggle : Button 
{
	ScoreManager scoreManager;
	Triggers trigger;
	public int type;

	void Start()
	{
		trigger = GameObject.Find ("Options_t").GetComponent<Triggers>();
		scoreManager = GameObject.Find ("Level").GetComponent<ScoreManager>();
	}

	protected override void buttonPressed()
	{	
		if (type == 1) {
			if (scoreManager.enableVibration == 1) {
				scoreManager.enableVibration = 0;
				trigger.vibration.sprite = trigger.disabledS;
			} else {
				scoreManager.enableVibration = 1;
				trigger.vibration.sprite = trigger.enabledS;
			}
		}
		if (type == 2) {
			if (scoreManager.enableMute == 1) {
				scoreManager.enableMute = 0;
				trigger.mute.sprite = trigger.disabledS;
				// Mute takes effect at once through the global listener volume. PlayerPrefs is
				// written only by the save button.
				AudioListener.volume = 1f;
			} else {
				scoreManager.enableMute = 1;
				trigger.mute.sprite = trigger.enabledS;
				AudioListener.volume = 0f;
			}
		}
	}
}

/*
 * Button that closes the current UI panel through UIManager.disableUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button_back : Button 
{
	protected override void buttonPressed()
	{
		ui.disableUI ();
	}
}

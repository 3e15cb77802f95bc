/*
 * Button that exits the application through Application.Quit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button_quit : Button
{
	protected override void buttonPressed()
	{
		Application.Quit ();
	}
}

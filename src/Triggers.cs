using UnityEngine;

/// <summary>
/// Holds the option icons and the sprites that Button_toggle puts on them.
/// </summary>
public class Triggers : MonoBehaviour 
{
	public SpriteRenderer vibration;
	public SpriteRenderer mute;
	public Sprite enabledS;
	public Sprite disabledS;
}

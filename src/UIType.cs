/// <summary>
/// The menu panels that UIManager can show.
/// </summary>
public enum UIType
{
	Gameover
}

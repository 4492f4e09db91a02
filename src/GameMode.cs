/// <summary>
/// Game mode enumeration; it declares no members.
/// </summary>
public enum GameMode
{
}

/// <summary>
/// The third-party account that the player logged in with; None for the game's own accounts.
/// </summary>
public enum ThirdType
{
    None = 0,
}

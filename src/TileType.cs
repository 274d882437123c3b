/// <summary>
/// How a mahjong tile shows (TileData.SetType): standing with its face to the player or its back,
/// or lying face up or face down.
/// </summary>
public enum TileType
{
    FRONT,
    BACK,
    LIEUP,
    LIEDOWN,
}

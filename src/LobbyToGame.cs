using UnityEngine;

/// <summary>
/// How one game is entered from the lobby and left again. Each game has its own flow asset (a
/// LobbyToGameNormal, LobbyToGameMGDH, LobbyToGameQuanotra) that LobbyToGameManager hands out by
/// game name.
/// </summary>
public abstract class LobbyToGame : ScriptableObject
{
    /// <summary>
    /// Where the player goes after leaving a seat.
    /// </summary>
    public enum OutType
    {
        /// <summary>
        /// One page back: the game's hall or seat list.
        /// </summary>
        BackPage,
        /// <summary>
        /// Straight back to the lobby.
        /// </summary>
        GoLobby,
    }

    /// <summary>
    /// The game (User.GameName) that this flow enters; LobbyToGameManager sets it.
    /// </summary>
    [HideInInspector]
    public string gameName;

    /// <summary>
    /// Opens the game's first page from the lobby.
    /// </summary>
    public abstract void In();

    /// <summary>
    /// Sits down at the given seat without going through the pages.
    /// </summary>
    public abstract void In(string seatId, int gainRateID);

    /// <summary>
    /// Runs after the seat has been left.
    /// </summary>
    public abstract void Out(OutType type);
}

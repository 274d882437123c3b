using UnityEngine;

/// <summary>
/// The table of the MGDH mahjong game. The game's own controller file is not part of the project;
/// this holds what the tile views (TingPaiViewer, TingPaiDelayDiscard) and the lobby use: whether
/// a hand is in play, whether auto play runs, and a tile made for show.
/// </summary>
public class MGDH_Controller : MonoBehaviour
{
    /// <summary>
    /// The tile that CreateDisplayTile copies: an object with a TileData.
    /// </summary>
    [SerializeField]
    private TileData tilePrefab;

    /// <summary>
    /// True while a hand is in play; the game sets it.
    /// </summary>
    public bool Playing { get; set; }

    /// <summary>
    /// True while the game plays the player's hand; the game sets it.
    /// </summary>
    public bool IsAutoPlay { get; set; }

    public bool IsPlaying()
    {
        return Playing;
    }

    /// <summary>
    /// A copy of the tile under parent at (x, y), showing tileID; index is its place in the row.
    /// </summary>
    public GameObject CreateDisplayTile(RectTransform parent, int tileID, float x, float y, int index)
    {
        TileData tile = Instantiate(tilePrefab, parent, false);
        tile.index = index;
        tile.SetLocalPos(x, y);
        tile.TileID = tileID;
        return tile.gameObject;
    }
}

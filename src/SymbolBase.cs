using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cell of a reel: it shows the sprite of its symbol id and, while a win plays, its win
/// effect.
/// </summary>
public class SymbolBase : MonoBehaviour
{
    public Image image;
    /// <summary>
    /// The sprite of each symbol id.
    /// </summary>
    public Sprite[] symbolSprites = new Sprite[0];
    public GameObject winEffect;

    public int SymbolID { get; private set; }

    public void SetSymbol(int id)
    {
        SymbolID = id;
        if (id >= 0 && id < symbolSprites.Length)
        {
            image.sprite = symbolSprites[id];
        }
    }

    /// <summary>
    /// Shows sprite in place of the symbol's own until the next SetSymbol.
    /// </summary>
    public void SetSprite(Sprite sprite)
    {
        image.sprite = sprite;
    }

    public void PlayWin()
    {
        winEffect.SetActive(true);
    }

    public void StopWin()
    {
        winEffect.SetActive(false);
    }
}

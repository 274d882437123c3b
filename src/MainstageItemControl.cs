using UnityEngine;

/// <summary>
/// Lays out the big buttons of the lobby's info bar (daily reward, rank activity, ...): the ones
/// shown stand side by side from the first one's place, so a hidden button leaves no gap.
/// </summary>
public class MainstageItemControl : MonoBehaviour
{
    /// <summary>
    /// The big buttons in the order that they stand on the bar.
    /// </summary>
    public RectTransform[] bigItems = new RectTransform[0];

    /// <summary>
    /// The distance from one button's place to the next one's.
    /// </summary>
    public float spacing = 110f;

    public void ReFreshBigItem()
    {
        if (bigItems.Length == 0)
            return;

        Vector2 position = bigItems[0].anchoredPosition;
        foreach (RectTransform item in bigItems)
        {
            if (!item.gameObject.activeSelf)
                continue;
            item.anchoredPosition = position;
            position.x += spacing;
        }
    }
}

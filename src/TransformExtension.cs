using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's own fades and moves on transforms, made with tweens; the moves that call back when
/// done are in TransformExtension.Move.cs.
/// </summary>
public static partial class TransformExtension
{
    /// <summary>
    /// Every graphic under the transform starts transparent and fades in over duration seconds.
    /// </summary>
    public static void DOFadeIn(this Transform transform, float duration)
    {
        foreach (Graphic graphic in transform.GetComponentsInChildren<Graphic>())
        {
            Color color = graphic.color;
            color.a = 0f;
            graphic.color = color;
            graphic.DOFade(1f, duration);
        }
    }

    /// <summary>
    /// Every graphic under the transform fades out over duration seconds.
    /// </summary>
    public static void DOFadeOut(this Transform transform, float duration)
    {
        foreach (Graphic graphic in transform.GetComponentsInChildren<Graphic>())
        {
            graphic.DOFade(0f, duration);
        }
    }

    /// <summary>
    /// Sets the height of the anchored position.
    /// </summary>
    public static void SetPositionY(this RectTransform rectTransform, float y)
    {
        rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, y);
    }
}

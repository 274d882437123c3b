using DG.Tweening;
using UnityEngine;

/// <summary>
/// The moves that call a UIManager.VoidDelegate when they end.
/// </summary>
public static partial class TransformExtension
{
    /// <summary>
    /// Moves to local height y, then calls onEnd (when given).
    /// </summary>
    public static Tweener DoMoveY(this Transform transform, float y, float duration, UIManager.VoidDelegate onEnd)
    {
        return transform.DOLocalMoveY(y, duration).OnComplete(() =>
        {
            if (onEnd != null)
                onEnd();
        });
    }

    /// <summary>
    /// Moves the anchored position by distance along x, then calls onEnd (when given).
    /// </summary>
    public static Tweener DoMoveX(this RectTransform rectTransform, float distance, float duration, UIManager.VoidDelegate onEnd, Ease ease)
    {
        float endX = rectTransform.anchoredPosition.x + distance;
        return DOTween.To(() => rectTransform.anchoredPosition.x,
            x => rectTransform.anchoredPosition = new Vector2(x, rectTransform.anchoredPosition.y),
            endX, duration).SetTarget(rectTransform).SetEase(ease).OnComplete(() =>
            {
                if (onEnd != null)
                    onEnd();
            });
    }

    /// <summary>
    /// Moves the anchored position by distance along y, then calls onEnd (when given).
    /// </summary>
    public static Tweener DoMoveY(this RectTransform rectTransform, float distance, float duration, UIManager.VoidDelegate onEnd, Ease ease)
    {
        return rectTransform.DOAnchorPosY(rectTransform.anchoredPosition.y + distance, duration).SetEase(ease).OnComplete(() =>
        {
            if (onEnd != null)
                onEnd();
        });
    }
}

using DG.Tweening;
using UnityEngine;

public static class TweenExtension
{
    /// <summary>
    /// A yield instruction for a coroutine: it waits until the tween completes or is killed.
    /// </summary>
    public static CustomYieldInstruction Coroutine(this Tween tween)
    {
        return tween.WaitForCompletion();
    }
}

using UnityEngine;

/// <summary>
/// How a curve slot machine's reels look: GetShow starts a spin and gives the curve of each step
/// of each reel (null when the reel stops) with the setter of the symbol that comes in; the
/// symbol of a reel cell is set and read by its id.
/// </summary>
public abstract class CurveSlotShow : MonoBehaviour
{
    public abstract CurveSlotShowGetter GetShow();

    public abstract void SetSymbol(Transform symbolTransform, int symbolID);

    public abstract int GetSymbol(Transform transform);
}

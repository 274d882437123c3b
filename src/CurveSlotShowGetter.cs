/*
 * Declares a per-slot callback that returns a curve and also hands back a symbol setter.
 */
using UnityEngine;
/// <summary>
/// Being an out parameter, symbolSetter must be assigned by every implementation before it returns.
/// </summary>
public delegate AnimationCurve CurveSlotShowGetter(int slotIndex, out System.Action<Transform> symbolSetter);

/*
 * Base for spin states: Init resets a spin, GetCurve supplies a slot's curve.
 */
using System;
using UnityEngine;
/// <summary>
/// 转动曲线控制数据类
/// </summary>
[Serializable]
public abstract class CurveShowState : MonoBehaviour
{
    public abstract void Init();
    public abstract AnimationCurve GetCurve(int index, float time, out Action<Transform> symbolSetter);
}

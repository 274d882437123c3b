// Stand-in for the DOTween plug-in (DG.Tweening): the tweener behind DOShakePosition. When it
// starts it lays a path of random offsets around the start position: vibrato shakes a second,
// each one turned about half a turn from the last, give or take `randomness` degrees, and each
// smaller than the last (fading out) up to `strength`; the value runs along that path and ends
// back on the start position.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	internal sealed class ShakeTweener : Tweener
	{
		readonly DOGetter<Vector3> m_Getter;
		readonly DOSetter<Vector3> m_Setter;
		readonly Vector3 m_Strength;
		readonly int m_Vibrato;
		readonly float m_Randomness;
		Vector3 m_StartValue;
		Vector3[] m_Path;

		internal ShakeTweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, Vector3 strength, int vibrato, float randomness)
		{
			m_Getter = getter;
			m_Setter = setter;
			m_Duration = duration < 0f ? 0f : duration;
			m_Strength = strength;
			m_Vibrato = vibrato;
			m_Randomness = Math.Min(Math.Max(randomness, 0f), 180f);
			m_Ease = Ease.Linear;
		}

		internal override void Startup()
		{
			m_StartValue = m_Getter();
			int shakes = Math.Max(1, (int)Math.Round(m_Vibrato * m_Duration));
			m_Path = new Vector3[shakes + 2];
			float angle = UnityEngine.Random.Range(0f, 360f);
			for (int i = 1; i <= shakes; i++)
			{
				float fade = 1f - (i - 1) / (float)shakes;
				float rad = angle * Mathf.Deg2Rad;
				float z = m_Strength.z * UnityEngine.Random.Range(-1f, 1f);
				m_Path[i] = new Vector3(Mathf.Cos(rad) * m_Strength.x, Mathf.Sin(rad) * m_Strength.y, z) * fade;
				angle += 180f + UnityEngine.Random.Range(-m_Randomness, m_Randomness);
			}
			m_Path[0] = Vector3.zero;
			m_Path[shakes + 1] = Vector3.zero;
		}

		internal override void Apply(int loop, float t, bool backwards)
		{
			if (TargetDestroyed) return;
			float f = EaseCurves.Evaluate(m_Ease, LoopFraction(loop, t), m_Overshoot);
			int segments = m_Path.Length - 1;
			float along = Mathf.Clamp01(f) * segments;
			int i = Math.Min((int)along, segments - 1);
			Vector3 offset = Lerps.Vector3(m_Path[i], m_Path[i + 1], along - i);
			m_Setter(m_StartValue + offset);
		}
	}
}

// Stand-in for the DOTween plug-in (DG.Tweening.Core): the getter and setter delegates of
// DOTween.To, and the tweener of one value: it reads its start value through the getter when it
// is first reached, and each frame sets the value between start and end at the eased fraction.
using System;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();

	public delegate void DOSetter<in T>(T pNewValue);

	internal sealed class TweenerCore<T> : Tweener
	{
		readonly DOGetter<T> m_Getter;
		readonly DOSetter<T> m_Setter;
		readonly Func<T, T, float, T> m_Lerp;   // unclamped: Back and Elastic go past the ends
		readonly T m_EndValue;
		T m_StartValue;

		internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
		{
			m_Getter = getter;
			m_Setter = setter;
			m_EndValue = endValue;
			m_Duration = duration < 0f ? 0f : duration;
			m_Lerp = lerp;
		}

		internal override void Startup() { m_StartValue = m_Getter(); }

		internal override void Apply(int loop, float t, bool backwards)
		{
			if (TargetDestroyed) return;
			float eased = EaseCurves.Evaluate(m_Ease, LoopFraction(loop, t), m_Overshoot);
			if (m_LoopType == LoopType.Incremental) eased += loop;
			m_Setter(m_Lerp(m_StartValue, m_EndValue, eased));
		}
	}
}

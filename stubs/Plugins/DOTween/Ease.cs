// Stand-in for the DOTween plug-in (DG.Tweening): the Ease types, in DOTween's order so that a
// serialized value keeps its meaning, and the easing curves that map a tween's elapsed fraction
// to its eased fraction (the standard Penner equations; Back and Elastic take the overshoot or
// amplitude that SetEase gives).
using System;

namespace DG.Tweening
{
	public enum Ease
	{
		Unset,
		Linear,
		InSine,
		OutSine,
		InOutSine,
		InQuad,
		OutQuad,
		InOutQuad,
		InCubic,
		OutCubic,
		InOutCubic,
		InQuart,
		OutQuart,
		InOutQuart,
		InQuint,
		OutQuint,
		InOutQuint,
		InExpo,
		OutExpo,
		InOutExpo,
		InCirc,
		OutCirc,
		InOutCirc,
		InElastic,
		OutElastic,
		InOutElastic,
		InBack,
		OutBack,
		InOutBack,
		InBounce,
		OutBounce,
		InOutBounce
	}

	internal static class EaseCurves
	{
		const float HalfPi = (float)(Math.PI / 2.0);
		const float TwoPi = (float)(Math.PI * 2.0);

		// The eased fraction for t in [0, 1]; Back and Elastic may leave [0, 1] on the way.
		internal static float Evaluate(Ease ease, float t, float overshoot)
		{
			if (t <= 0f) return 0f;
			if (t >= 1f) return 1f;
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1f - (float)Math.Cos(t * HalfPi);
				case Ease.OutSine: return (float)Math.Sin(t * HalfPi);
				case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
				case Ease.InQuad: return t * t;
				case Ease.OutQuad: return t * (2f - t);
				case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
				case Ease.InCubic: return t * t * t;
				case Ease.OutCubic: { float u = t - 1f; return u * u * u + 1f; }
				case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : InOutOut(t, 3);
				case Ease.InQuart: return t * t * t * t;
				case Ease.OutQuart: { float u = t - 1f; return 1f - u * u * u * u; }
				case Ease.InOutQuart: return t < 0.5f ? 8f * t * t * t * t : InOutOut(t, 4);
				case Ease.InQuint: return t * t * t * t * t;
				case Ease.OutQuint: { float u = t - 1f; return u * u * u * u * u + 1f; }
				case Ease.InOutQuint: return t < 0.5f ? 16f * t * t * t * t * t : InOutOut(t, 5);
				case Ease.InExpo: return (float)Math.Pow(2.0, 10.0 * (t - 1.0));
				case Ease.OutExpo: return 1f - (float)Math.Pow(2.0, -10.0 * t);
				case Ease.InOutExpo:
					return t < 0.5f
						? 0.5f * (float)Math.Pow(2.0, 20.0 * t - 10.0)
						: 1f - 0.5f * (float)Math.Pow(2.0, -20.0 * t + 10.0);
				case Ease.InCirc: return 1f - (float)Math.Sqrt(1.0 - t * t);
				case Ease.OutCirc: { float u = t - 1f; return (float)Math.Sqrt(1.0 - u * u); }
				case Ease.InOutCirc:
					return t < 0.5f
						? 0.5f * (1f - (float)Math.Sqrt(1.0 - 4.0 * t * t))
						: 0.5f * ((float)Math.Sqrt(1.0 - (2.0 * t - 2.0) * (2.0 * t - 2.0)) + 1f);
				case Ease.InElastic: return -Elastic(t - 1f, overshoot, 0.3f, -10f);
				case Ease.OutElastic: return Elastic(t, overshoot, 0.3f, 10f) + 1f;
				case Ease.InOutElastic:
					return t < 0.5f
						? -0.5f * Elastic(2f * t - 1f, overshoot, 0.45f, -10f)
						: 0.5f * Elastic(2f * t - 1f, overshoot, 0.45f, 10f) + 1f;
				case Ease.InBack: return t * t * ((overshoot + 1f) * t - overshoot);
				case Ease.OutBack: { float u = t - 1f; return u * u * ((overshoot + 1f) * u + overshoot) + 1f; }
				case Ease.InOutBack:
				{
					float s = overshoot * 1.525f;
					float u = t * 2f;
					if (u < 1f) return 0.5f * (u * u * ((s + 1f) * u - s));
					u -= 2f;
					return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
				}
				case Ease.InBounce: return 1f - OutBounce(1f - t);
				case Ease.OutBounce: return OutBounce(t);
				case Ease.InOutBounce: return t < 0.5f ? 0.5f * (1f - OutBounce(1f - 2f * t)) : 0.5f + 0.5f * OutBounce(2f * t - 1f);
				default:
					// Unset: DOTween's default ease, OutQuad.
					return t * (2f - t);
			}
		}

		// The second half of an InOut power curve of the given order.
		static float InOutOut(float t, int power)
		{
			float u = 2f * t - 2f;
			float p = 1f;
			for (int i = 0; i < power; i++) p *= u;
			return power % 2 == 1 ? 0.5f * p + 1f : 1f - 0.5f * p;
		}

		// The decaying sine of the elastic curves at u: amplitude * 2^(-decay * u) * sin((u - s) * 2pi / period),
		// where s puts the curve's end on its start or end value.
		static float Elastic(float u, float amplitude, float period, float decay)
		{
			float s;
			if (amplitude < 1f)
			{
				amplitude = 1f;
				s = period / 4f;
			}
			else s = period / TwoPi * (float)Math.Asin(1f / amplitude);
			return amplitude * (float)Math.Pow(2.0, -decay * u) * (float)Math.Sin((u - s) * TwoPi / period);
		}

		static float OutBounce(float t)
		{
			if (t < 1f / 2.75f) return 7.5625f * t * t;
			if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}
	}
}

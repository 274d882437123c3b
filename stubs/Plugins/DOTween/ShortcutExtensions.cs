// Stand-in for the DOTween plug-in (DG.Tweening): the shortcut tweens on engine objects that the
// game calls (transform position, local position, scale and shake, RectTransform anchored
// position and size, UI graphic colour and alpha, Image fill, CanvasGroup alpha) and DOKill.
// Each shortcut tweens from the value its target has when the tween starts, and has that target
// as its target, so that DOKill and DOTween.Kill find it and it stops if the target is destroyed.
// The one-axis moves change that axis alone; snapping rounds the values to whole units.
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static Tweener Make<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, System.Func<T, T, float, T> lerp)
		{
			return DOTween.Add(new TweenerCore<T>(getter, setter, endValue, duration, lerp)).SetTarget(target);
		}

		static Tweener MakeFloat(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration, bool snapping)
		{
			return Make(target, getter, v => setter(Lerps.Snap(v, snapping)), endValue, duration, Lerps.Float);
		}

		static Vector3 Snap(Vector3 v, bool snapping)
		{
			return snapping ? new Vector3(Lerps.Snap(v.x, true), Lerps.Snap(v.y, true), Lerps.Snap(v.z, true)) : v;
		}

		static Vector2 Snap(Vector2 v, bool snapping)
		{
			return snapping ? new Vector2(Lerps.Snap(v.x, true), Lerps.Snap(v.y, true)) : v;
		}

		// Transform

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Make(target, () => target.position, v => target.position = Snap(v, snapping), endValue, duration, Lerps.Vector3);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return MakeFloat(target, () => target.position.y, y =>
			{
				Vector3 p = target.position;
				target.position = new Vector3(p.x, y, p.z);
			}, endValue, duration, snapping);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Make(target, () => target.localPosition, v => target.localPosition = Snap(v, snapping), endValue, duration, Lerps.Vector3);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return MakeFloat(target, () => target.localPosition.x, x =>
			{
				Vector3 p = target.localPosition;
				target.localPosition = new Vector3(x, p.y, p.z);
			}, endValue, duration, snapping);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return MakeFloat(target, () => target.localPosition.y, y =>
			{
				Vector3 p = target.localPosition;
				target.localPosition = new Vector3(p.x, y, p.z);
			}, endValue, duration, snapping);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return Make(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerps.Vector3);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		// Shakes the local position by up to strength on each axis (x and y when given one number).
		public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f)
		{
			return target.DOShakePosition(duration, new Vector3(strength, strength, 0f), vibrato, randomness);
		}

		public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f)
		{
			ShakeTweener shake = new ShakeTweener(() => target.localPosition, v => target.localPosition = v, duration, strength, vibrato, randomness);
			return DOTween.Add(shake).SetTarget(target);
		}

		// RectTransform

		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return Make(target, () => target.anchoredPosition, v => target.anchoredPosition = Snap(v, snapping), endValue, duration, Lerps.Vector2);
		}

		public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
		{
			return MakeFloat(target, () => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue, duration, snapping);
		}

		public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return Make(target, () => target.sizeDelta, v => target.sizeDelta = Snap(v, snapping), endValue, duration, Lerps.Vector2);
		}

		// UI graphics (Image, Text, RawImage, ...)

		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			return MakeFloat(target, () => target.color.a, a =>
			{
				Color c = target.color;
				c.a = a;
				target.color = c;
			}, endValue, duration, false);
		}

		public static Tweener DOColor(this Graphic target, Color endValue, float duration)
		{
			return Make(target, () => target.color, c => target.color = c, endValue, duration, Lerps.Color);
		}

		public static Tweener DOFillAmount(this Image target, float endValue, float duration)
		{
			endValue = Mathf.Clamp01(endValue);
			return MakeFloat(target, () => target.fillAmount, f => target.fillAmount = f, endValue, duration, false);
		}

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return MakeFloat(target, () => target.alpha, a => target.alpha = a, endValue, duration, false);
		}

		// Kills the tweens that have this component as their target (completing them first if asked).
		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.Kill(target, complete);
		}
	}
}

// Stands in for the DOTween tween library: chained tween settings and Transform/Material shortcuts.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease == Ease.Unset ? Ease.OutQuad : ease; return t; }
		public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops < 0 ? -1 : Math.Max(loops, 1); return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
		public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
		public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
	}

	public static class ShortcutExtensions
	{
		static float Snap(float v, bool snapping) { return snapping ? (float)Math.Round(v) : v; }
		static Vector3 Snap(Vector3 v, bool snapping) { return snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v; }

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			Vector3 start = Vector3.zero;
			return new Tweener(duration, () => start = target.position, e => target.position = Snap(start + (endValue - start) * e, snapping));
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			Vector3 start = Vector3.zero;
			return new Tweener(duration, () => start = target.localPosition, e => target.localPosition = Snap(start + (endValue - start) * e, snapping));
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			float start = 0;
			return new Tweener(duration, () => start = target.localPosition.x, e => target.localPosition.x = Snap(start + (endValue - start) * e, snapping));
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			float start = 0;
			return new Tweener(duration, () => start = target.localPosition.y, e => target.localPosition.y = Snap(start + (endValue - start) * e, snapping));
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 start = Vector3.one;
			return new Tweener(duration, () => start = target.localScale, e => target.localScale = start + (endValue - start) * e);
		}

		// Straight segments from the current local position through the points, time shared by length.
		public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
			PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
		{
			// pathType, pathMode, resolution and gizmoColor are ignored, so a CatmullRom path runs
			// in straight lines here, where DOTween curves it through the points.
			Vector3[] points = null;
			float[] lengths = null;
			float total = 0;
			return new Tweener(duration, () =>
			{
				points = new Vector3[path.Length + 1];
				points[0] = target.localPosition;
				path.CopyTo(points, 1);
				lengths = new float[path.Length];
				for (int i = 0; i < lengths.Length; i++)
				{
					Vector3 s = points[i + 1] - points[i];
					total += lengths[i] = (float)Math.Sqrt(s.x * s.x + s.y * s.y + s.z * s.z);
				}
			}, e =>
			{
				float d = e * total;
				for (int i = 0; i < lengths.Length; i++)
				{
					if (d <= lengths[i] && lengths[i] > 0 && e < 1)
					{
						target.localPosition = points[i] + (points[i + 1] - points[i]) * (d / lengths[i]);
						return;
					}
					d -= lengths[i];
				}
				target.localPosition = points[points.Length - 1];
			});
		}

		public static Tweener DOFade(this Material target, float endValue, float duration)
		{
			float start = 0;
			return new Tweener(duration, () => start = target.color.a, e => target.color.a = start + (endValue - start) * e);
		}
	}
}

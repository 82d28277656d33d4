// Stands in for the DOTween tween library: the DOTween entry class, its enums and delegates.
using System.Collections.Generic;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T value);

	/// <summary>
	/// Only three of DOTween's ease types exist here; Tween eases Linear as is and treats every
	/// other value as OutQuad.
	/// </summary>
	public enum Ease { Unset, Linear, OutQuad }
	public enum LoopType { Restart, Yoyo }
	public enum PathType { Linear, CatmullRom }
	public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
	public enum LogBehaviour { Default, Verbose, ErrorsOnly }

	public static class DOTween
	{
		// Root tweens (not inside a sequence), in creation order.
		static readonly List<Tween> tweens = new List<Tween>();

		internal static void Add(Tween t) { tweens.Add(t); }
		internal static void Remove(Tween t) { tweens.Remove(t); }

		/// <summary>
		/// Ignores all its arguments and sets nothing up, unlike DOTween, where they choose
		/// recycling, safe mode and logging.
		/// </summary>
		public static void Init(bool recycleAllByDefault = false, bool useSafeMode = true, LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly)
		{
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			float start = 0;
			return new Tweener(duration, () => start = getter(), e => setter(start + (endValue - start) * e));
		}

		public static Tweener To(DOGetter<string> getter, DOSetter<string> setter, string endValue, float duration)
		{
			string end = endValue ?? string.Empty;
			return new Tweener(duration, () => getter(), e =>
			{
				int n = (int)System.Math.Floor(System.Math.Clamp(e, 0f, 1f) * end.Length);
				setter(e >= 1 ? end : end.Substring(0, System.Math.Min(n, end.Length)));
			});
		}

		public static Sequence Sequence() { return new Sequence(); }

		static List<Tween> WithId(object id) { return tweens.FindAll(t => id == null ? t.id == null : id.Equals(t.id)); }

		public static void Complete(object id)
		{
			foreach (Tween t in WithId(id))
				if (!t.killed && t.loops >= 0) t.Finish();
		}

		public static void Kill(object id, bool complete = false)
		{
			foreach (Tween t in WithId(id))
			{
				if (t.killed) continue;
				if (complete && t.loops >= 0) t.Finish();
				else t.Kill();
			}
		}

		public static void Pause(object id)
		{
			foreach (Tween t in WithId(id)) t.playing = false;
		}

		// Called once a frame by the engine loop with the scaled delta time.
		internal static void Update(float deltaTime)
		{
			foreach (Tween t in tweens.ToArray())
				if (!t.killed && t.playing) t.Advance(deltaTime);
		}

		// Scene load / new launch: every tween goes, no callbacks.
		internal static void Clear()
		{
			foreach (Tween t in tweens) t.killed = true;
			tweens.Clear();
		}
	}
}

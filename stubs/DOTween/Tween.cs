// Stands in for the DOTween tween library: tweens, tweeners and sequences.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal object id;
		internal float delay, elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete, onUpdate;
		internal bool playing = true, killed, started;
		internal Sequence parent;
		internal float lastPos = -1; // position last applied by the parent sequence

		protected Tween() { DOTween.Add(this); }

		internal abstract float Duration { get; }
		internal float Total { get { return Duration * Math.Max(loops, 1); } }
		internal abstract void Begin();
		internal abstract void Apply(float eased);

		/// <summary>
		/// Any ease other than Linear follows the OutQuad curve t*(2-t) in this stub (t=0.5 gives
		/// 0.75), unlike DOTween, which gives each Ease value its own curve.
		/// </summary>
		static float Eased(Ease e, float t) { return e == Ease.Linear ? t : t * (2 - t); }

		// Shows the tween at p seconds after its delay (0..Total), looping and easing as set.
		internal void Goto(float p)
		{
			if (!started) { started = true; Begin(); }
			float d = Duration, t = 1;
			int loop = 0;
			if (d > 0)
			{
				loop = (int)Math.Floor(p / d);
				t = p / d - loop;
				if (loops >= 0 && loop >= Math.Max(loops, 1)) { loop = Math.Max(loops, 1) - 1; t = 1; }
			}
			if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
			Apply(Eased(ease, t));
		}

		internal void Advance(float dt)
		{
			elapsed += dt;
			float p = elapsed - delay, d = Duration;
			if (p < 0) return;
			if (loops < 0 && d > 0 && p >= 2 * d)
			{
				float wrap = (float)Math.Floor(p / (2 * d)) * 2 * d;
				elapsed -= wrap;
				p -= wrap;
			}
			bool done = (loops >= 0 || d <= 0) && p >= Total;
			Goto(done ? Total : p);
			onUpdate?.Invoke();
			if (done) { Kill(); onComplete?.Invoke(); }
		}

		// Jumps to the end: final value, OnUpdate, OnComplete, removed.
		internal void Finish()
		{
			Goto(Total);
			onUpdate?.Invoke();
			Kill();
			onComplete?.Invoke();
		}

		internal void Kill()
		{
			killed = true;
			DOTween.Remove(this);
		}
	}

	public class Tweener : Tween
	{
		readonly float duration;
		readonly Action begin;
		readonly Action<float> apply;

		internal Tweener(float duration, Action begin, Action<float> apply)
		{
			this.duration = Math.Max(duration, 0);
			this.begin = begin;
			this.apply = apply;
		}

		internal override float Duration { get { return duration; } }
		internal override void Begin() { begin(); }
		internal override void Apply(float eased) { apply(eased); }
	}

	public sealed class Sequence : Tween
	{
		readonly List<(Tween tween, float start)> items = new List<(Tween, float)>();
		float lastStart, lastTime;

		internal Sequence() { ease = Ease.Linear; }

		internal override float Duration
		{
			get
			{
				float d = 0;
				foreach (var i in items) d = Math.Max(d, i.start + i.tween.delay + i.tween.Total);
				return d;
			}
		}

		public Sequence Append(Tween t) { return Insert(t, Duration); }
		public Sequence Join(Tween t) { return Insert(t, lastStart); }

		Sequence Insert(Tween t, float at)
		{
			if (t == null || t.parent != null || t == this) return this;
			DOTween.Remove(t);
			t.parent = this;
			items.Add((t, at));
			lastStart = at;
			return this;
		}

		internal override void Begin() { }

		// Moves every nested tween to where the sequence time puts it; going backwards, in reverse order.
		internal override void Apply(float eased)
		{
			float time = eased * Duration;
			bool forward = time >= lastTime;
			lastTime = time;
			for (int k = 0; k < items.Count; k++)
			{
				var (c, start) = items[forward ? k : items.Count - 1 - k];
				float raw = time - start - c.delay, pos = Math.Clamp(raw, 0, c.Total);
				if ((!c.started && raw < 0) || pos == c.lastPos) continue;
				float before = c.lastPos;
				c.lastPos = pos;
				c.Goto(pos);
				c.onUpdate?.Invoke();
				if (forward && before < c.Total && pos >= c.Total) c.onComplete?.Invoke();
			}
		}
	}
}

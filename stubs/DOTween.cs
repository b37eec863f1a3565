// Stand-in for DOTween: sequences of callbacks, intervals and nested tweens, played once a frame by
// the engine stand-in's loop.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal float length, elapsed;
		internal bool killed;

		public bool IsActive() { return !killed; }
		public void Kill() { killed = true; }

		/// <summary>Plays the tween up to time t from its start.</summary>
		internal abstract void goTo(float t);
	}

	public class Sequence : Tween
	{
		List<(float at, Tween tween, Action callback)> steps = new List<(float, Tween, Action)>();

		public Sequence Append(Tween t)
		{
			DOTween.playing.Remove(t);
			steps.Add((length, t, null));
			length += t.length;
			return this;
		}

		public Sequence AppendCallback(Action a)
		{
			steps.Add((length, null, a));
			return this;
		}

		public Sequence AppendInterval(float s)
		{
			length += s;
			return this;
		}

		internal override void goTo(float t)
		{
			for (int i = 0; i < steps.Count && steps[i].at <= t && !killed; i++)
			{
				var s = steps[i];
				if (s.tween != null) s.tween.goTo(t - s.at);
				else if (s.callback != null)
				{
					steps[i] = (s.at, null, null);
					s.callback();
				}
			}
			if (t >= length) killed = true;
		}
	}

	public static class DOTween
	{
		internal static List<Tween> playing = new List<Tween>();

		public static Sequence Sequence()
		{
			Sequence s = new Sequence();
			playing.Add(s);
			return s;
		}

		internal static void update(float dt)
		{
			foreach (Tween t in playing.ToArray()) t.goTo(t.elapsed += dt);
			playing.RemoveAll(t => t.killed);
		}
	}
}

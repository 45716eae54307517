// Stand-in for DOTween (DG.Tweening, Demigiant): the tweens src makes with the DO* shortcuts and
// DOTween.Sequence(), the settings it chains on them, and a hidden runner object that moves every
// playing tween on by Time.deltaTime each frame, then fires OnComplete / OnRewind / AppendCallback.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Linear, InBack, OutCirc, OutCubic }

	public enum LoopType { Yoyo }

	public static class DOTween
	{
		// Read by each tween when it is made: turning it off keeps finished tweens for replaying.
		public static bool defaultAutoKill = true;
		internal static readonly List<Tween> tweens = new List<Tween>();
		static TweenRunner runner;

		public static Sequence Sequence()
		{
			return new Sequence();
		}

		internal static void Add(Tween t)
		{
			// The tweens live with the runner: if the engine was reset, the old ones went with it.
			if (runner == null)
			{
				tweens.Clear();
				GameObject go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<TweenRunner>();
			}
			tweens.Add(t);
		}
	}

	// Callbacks may make or kill tweens, so each frame walks a copy of the list.
	class TweenRunner : MonoBehaviour
	{
		void Update()
		{
			foreach (Tween t in DOTween.tweens.ToArray())
			{
				if (t.isPlaying && !t.killed)
					t.Goto(t.position + (t.isBackwards ? -Time.deltaTime : Time.deltaTime));
			}
		}
	}

	public abstract class Tween
	{
		internal object target;
		internal float duration;
		internal float position;	// seconds from the start, all loops counted
		internal int loops = 1;		// -1: for ever
		internal bool yoyo;
		internal Ease ease;
		internal bool autoKill = DOTween.defaultAutoKill;
		internal bool isPlaying = true;
		internal bool isBackwards;
		internal bool isComplete;
		internal bool killed;
		internal TweenCallback onComplete;
		internal TweenCallback onRewind;

		// A new tween plays from the next frame on.
		internal Tween()
		{
			DOTween.Add(this);
		}

		internal float FullDuration
		{
			get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
		}

		// Sets the target to its state at time p.
		internal abstract void Apply(float p);

		// Goes to time p: reaching the end completes the tween, coming back to the start rewinds it.
		internal void Goto(float p)
		{
			float from = position;
			position = Math.Clamp(p, 0f, FullDuration);
			Apply(position);
			if (position >= FullDuration)
			{
				if (isComplete)
					return;
				isComplete = true;
				isPlaying = false;
				if (onComplete != null)
					onComplete();
				if (autoKill)
					Kill();
			}
			else
			{
				isComplete = false;
				if (position <= 0 && from > 0)
				{
					isPlaying = false;
					if (onRewind != null)
						onRewind();
				}
			}
		}

		// Eased fraction of the running loop at time p; a Yoyo loop runs every second pass backwards.
		internal float Eased(float p)
		{
			if (duration <= 0)
				return 1;
			int loop = (int)(p / duration);
			if (loops >= 0 && loop >= loops)
				loop = loops - 1;
			float t = p / duration - loop;
			if (yoyo && loop % 2 == 1)
				t = 1 - t;
			switch (ease)
			{
				case Ease.InBack: return t * t * (2.70158f * t - 1.70158f);
				case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
				case Ease.OutCubic: return (t - 1) * (t - 1) * (t - 1) + 1;
				default: return t;
			}
		}

		bool Alive()
		{
			if (killed)
				Debug.LogWarning("DOTween: this tween was killed, the call is ignored");
			return !killed;
		}

		// complete: first jumps to the end, firing OnComplete if it had not fired.
		public void Kill(bool complete = false)
		{
			if (killed)
				return;
			if (complete && !isComplete && loops >= 0)
				Goto(FullDuration);
			killed = true;
			isPlaying = false;
			DOTween.tweens.Remove(this);
		}

		// Back to the start and paused; fires OnRewind if the tween had moved.
		public void Rewind(bool includeDelay = true)
		{
			if (!Alive())
				return;
			bool moved = position > 0;
			isPlaying = false;
			isComplete = false;
			position = 0;
			Apply(0);
			if (moved && onRewind != null)
				onRewind();
		}

		public void PlayForward()
		{
			if (!Alive())
				return;
			isBackwards = false;
			isPlaying = !isComplete;
		}

		public void PlayBackwards()
		{
			if (!Alive())
				return;
			isBackwards = true;
			isPlaying = position > 0;
		}
	}

	public abstract class Tweener : Tween
	{
		// Both rewind the tween to the new start without pausing it; newDuration -1 keeps the duration.
		public abstract Tweener ChangeValues(object newStartValue, object newEndValue, float newDuration = -1);
		public abstract Tweener ChangeStartValue(object newStartValue, float newDuration = -1);
	}

	// A tween of one value of its target; the start value is read when the tween first moves.
	sealed class TweenerCore<T> : Tweener
	{
		readonly Func<T> getter;
		readonly Action<T> setter;
		readonly Func<T, T, float, T> lerp;
		T startValue;
		T endValue;
		bool started;

		internal TweenerCore(object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
		{
			this.target = target;
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.duration = duration;
			this.lerp = lerp;
		}

		internal override void Apply(float p)
		{
			if (!started)
			{
				startValue = getter();
				started = true;
			}
			setter(lerp(startValue, endValue, Eased(p)));
		}

		public override Tweener ChangeValues(object newStartValue, object newEndValue, float newDuration = -1)
		{
			endValue = (T)newEndValue;
			return ChangeStartValue(newStartValue, newDuration);
		}

		public override Tweener ChangeStartValue(object newStartValue, float newDuration = -1)
		{
			startValue = (T)newStartValue;
			started = true;
			if (newDuration >= 0)
				duration = newDuration;
			position = 0;
			isComplete = false;
			Apply(0);
			return this;
		}
	}

	// Tweens and callbacks one after another; an appended tween is driven by the sequence alone.
	public sealed class Sequence : Tween
	{
		class Step
		{
			public float at;
			public Tween tween;
			public TweenCallback callback;
			public bool fired;
		}

		readonly List<Step> steps = new List<Step>();

		internal void Add(Tween tween, TweenCallback callback, float length)
		{
			steps.Add(new Step { at = duration, tween = tween, callback = callback });
			duration += length;
		}

		internal override void Apply(float p)
		{
			for (int i = steps.Count - 1; i >= 0; i--)
			{
				Step s = steps[i];
				if (p < s.at)
				{
					if (s.tween != null && s.tween.position > 0)
						s.tween.Goto(0);
					s.fired = false;
				}
			}
			foreach (Step s in steps)
			{
				if (p < s.at)
					break;
				if (s.tween == null)
				{
					if (!s.fired)
					{
						s.fired = true;
						s.callback();
					}
				}
				else if (!s.tween.isComplete || p - s.at < s.tween.FullDuration)
				{
					s.tween.Goto(Math.Min(p - s.at, s.tween.FullDuration));
				}
			}
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops;
			t.yoyo = loopType == LoopType.Yoyo;
			return t;
		}

		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
		{
			t.autoKill = autoKillOnCompletion;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onRewind = action;
			return t;
		}

		public static Sequence Append(this Sequence s, Tween t)
		{
			DOTween.tweens.Remove(t);
			t.autoKill = false;
			s.Add(t, null, t.FullDuration);
			return s;
		}

		public static Sequence AppendInterval(this Sequence s, float interval)
		{
			s.duration += interval;
			return s;
		}

		public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
		{
			s.Add(null, callback, 0);
			return s;
		}
	}

	public static class ShortcutExtensions
	{
		static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
		static Vector2 Lerp(Vector2 a, Vector2 b, float t) { return a + (b - a) * t; }
		static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return new TweenerCore<float>(target, () => target.alpha, v => target.alpha = v, endValue, duration, Lerp);
		}

		public static Tweener DOFade(this Image target, float endValue, float duration)
		{
			return new TweenerCore<float>(target, () => target.color.a, v =>
			{
				Color c = target.color;
				c.a = v;
				target.color = c;
			}, endValue, duration, Lerp);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return new TweenerCore<Vector3>(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
		{
			return new TweenerCore<Vector2>(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, Lerp);
		}

		public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
		{
			return new TweenerCore<Vector2>(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, Lerp);
		}

		// Kills the tweens made on this target; returns how many.
		public static int DOKill(this Component target, bool complete = false)
		{
			int killed = 0;
			foreach (Tween t in DOTween.tweens.ToArray())
			{
				if (t.target == (object)target)
				{
					t.Kill(complete);
					killed++;
				}
			}
			return killed;
		}
	}
}

// Stand-in for DOTween (DG.Tweening): tweens over the stand-in engine's frames, with only the members
// that the project calls. Not DOTween's code: written from the callers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	public enum Ease { OutSine, InOutSine, OutElastic }

	public enum LoopType { Yoyo }

	public abstract class Tween
	{
		internal object target;
		internal bool done, inSequence;
		internal float elapsed;

		/// <summary>Time from its start to its end, delay included.</summary>
		internal abstract float Length { get; }

		/// <summary>Moves to a time since its start.</summary>
		internal abstract void Goto(float time);
	}

	public class Tweener : Tween
	{
		readonly float duration;
		readonly Func<Action<float>> setup;
		Action<float> apply;
		float delay;
		int loops = 1;
		bool yoyo;
		Ease? ease;
		TweenCallback onUpdate, onComplete;

		/// <summary>setup takes the start value when the tween starts and gives what sets an eased share.</summary>
		internal Tweener(object target, float duration, Func<Action<float>> setup)
		{
			this.target = target;
			this.duration = duration;
			this.setup = setup;
			DOTween.Add(this);
		}

		public Tweener SetDelay(float delay) { this.delay = delay; return this; }
		public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
		public Tweener OnUpdate(TweenCallback action) { onUpdate = action; return this; }
		public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

		/// <summary>-1 loops for ever; a yoyo loop runs back to the start.</summary>
		public Tweener SetLoops(int loops, LoopType loopType)
		{
			this.loops = loops;
			yoyo = loopType == LoopType.Yoyo;
			return this;
		}

		internal override float Length => loops < 0 ? float.PositiveInfinity : delay + duration * loops;

		internal override void Goto(float time)
		{
			if (done || time < delay)
			{
				return;
			}
			apply ??= setup();
			float t = time - delay;
			bool end = loops >= 0 && t >= duration * loops;
			int loop = end ? loops - 1 : (int)(t / duration);
			float share = end ? 1f : t / duration - loop;
			apply(Eval(yoyo && loop % 2 == 1 ? 1f - share : share));
			onUpdate?.Invoke();
			if (end)
			{
				done = true;
				onComplete?.Invoke();
			}
		}

		float Eval(float s)
		{
			switch (ease)
			{
				case Ease.OutSine: return (float)Math.Sin(s * Math.PI / 2);
				case Ease.InOutSine: return (float)(1 - Math.Cos(s * Math.PI)) / 2f;
				case Ease.OutElastic: return s <= 0f || s >= 1f ? s : (float)(Math.Pow(2, -10 * s) * Math.Sin((s * 10 - 0.75) * 2 * Math.PI / 3) + 1);
				default: return s * (2f - s);
			}
		}

		/// <summary>Jumps to the end value.</summary>
		public void Complete()
		{
			Goto(Length);
		}

		/// <summary>Goes back to the start value and stops.</summary>
		public void Rewind()
		{
			apply?.Invoke(0f);
			done = true;
		}
	}

	/// <summary>Children and callbacks placed in time; what a frame passes runs in time order.</summary>
	public class Sequence : Tween
	{
		readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
		float last = -1f;

		internal override float Length => items.Count == 0 ? 0f : items.Max(i => i.at + (i.tween?.Length ?? 0f));

		public Sequence Insert(float atPosition, Tween t)
		{
			t.inSequence = true;
			items.Add((atPosition, t, null));
			return this;
		}

		public Sequence Append(Tween t) => Insert(Length, t);

		public Sequence InsertCallback(float atPosition, TweenCallback callback)
		{
			items.Add((atPosition, null, callback));
			return this;
		}

		public Sequence AppendCallback(TweenCallback callback) => InsertCallback(Length, callback);

		public Sequence Play() => this;

		internal override void Goto(float time)
		{
			float from = last;
			last = time;
			var due = items.Where(i => i.tween != null ? !i.tween.done && time >= i.at : i.at > from && i.at <= time)
				.OrderBy(i => i.tween != null ? Math.Min(time, i.at + i.tween.Length) : i.at).ToList();
			foreach (var i in due)
			{
				if (i.tween != null)
				{
					i.tween.Goto(time - i.at);
				}
				else
				{
					i.callback();
				}
			}
			done = time >= Length;
		}
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static GameObject updater;

		/// <summary>Starts a tween; the first one adds the hidden object that advances them every frame.</summary>
		internal static void Add(Tween t)
		{
			if (updater == null)
			{
				updater = new GameObject("[DOTween]");
				updater.AddComponent<DOTweenUpdater>();
			}
			tweens.Add(t);
		}

		internal static void Update()
		{
			foreach (Tween t in tweens.ToArray().Where(t => !t.done && !t.inSequence))
			{
				t.elapsed += Time.deltaTime;
				t.Goto(t.elapsed);
			}
			tweens.RemoveAll(t => t.done || t.inSequence);
		}

		/// <summary>Ends the target's tweens that are not inside a sequence.</summary>
		internal static void Kill(object target)
		{
			foreach (Tween t in tweens.Where(t => t.target == target && !t.inSequence))
			{
				t.done = true;
			}
		}

		public static Sequence Sequence()
		{
			var s = new Sequence();
			Add(s);
			return s;
		}

		public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
			new Tweener(null, duration, () =>
			{
				int start = getter();
				return s => setter((int)Math.Round(start + (endValue - start) * s));
			});
	}

	class DOTweenUpdater : MonoBehaviour
	{
		void Update() => DOTween.Update();
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, float endValue, float duration) =>
			target.DOScale(new Vector3(endValue, endValue, endValue), duration);

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
			new Tweener(target, duration, () =>
			{
				Vector3 start = target.localScale;
				return s => target.localScale = start + (endValue - start) * s;
			});

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
			new Tweener(target, duration, () =>
			{
				Vector3 start = target.position;
				return s => target.position = start + (endValue - start) * s;
			});

		/// <summary>Random offsets within the strength, fading, and back to the start at the end.</summary>
		public static Tweener DOShakePosition(this Camera target, float duration, float strength, int vibrato, float randomness)
		{
			Transform t = target.transform;
			return new Tweener(t, duration, () =>
			{
				Vector3 start = t.position;
				return s => t.position = start + new Vector3(UnityEngine.Random.Range(-strength, strength), UnityEngine.Random.Range(-strength, strength), 0f) * (1f - s);
			});
		}

		public static void DOKill(this Transform target) => DOTween.Kill(target);
	}
}

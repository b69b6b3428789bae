// Stand-in for DOTween (namespace DG.Tweening): linear tweens driven by the game clock. A tween
// whose object is destroyed ends without completing.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public class Tweener
	{
		private readonly Component target;
		private readonly float duration;
		private readonly Action<float> apply;
		private readonly long start = Engine.now;
		private float delay;
		private Action complete;

		internal Tweener(Component target, float duration, Action<float> apply)
		{
			this.target = target;
			this.duration = duration;
			this.apply = apply;
			Engine.tweens.Add(this);
		}

		public Tweener OnComplete(Action action)
		{
			complete = action;
			return this;
		}

		public Tweener SetDelay(float delay)
		{
			this.delay = delay;
			return this;
		}

		// One frame on; true once it has ended.
		internal bool update()
		{
			if (target.gameObject.destroyed)
			{
				return true;
			}
			float elapsed = (Engine.now - start) / 1000f - delay;
			if (elapsed < 0)
			{
				return false;
			}
			float done = Math.Min(1, elapsed / duration);
			apply(done);
			if (done >= 1 && complete != null)
			{
				Engine.safe(complete);
			}
			return done >= 1;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			float from = target.color.a;
			// Values move linearly here; DOTween's default ease is OutQuad, so values midway
			// through a tween differ from the real library's.
			return new Tweener(target, duration, done => target.color.a = from + (endValue - from) * done);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			float from = target.localPosition.y;
			return new Tweener(target, duration, done => target.localPosition.y = from + (endValue - from) * done);
		}
	}
}

// Stand-in for Unity's player loop: the open scene's root objects, the game clock and one frame.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

namespace UnityEngine
{
	public static class Engine
	{
		public const int frameMs = 20;
		public static readonly List<GameObject> roots = new List<GameObject>();
		public static long now;
		public static int frameCount;
		internal static bool loading;
		internal static AsyncOperation async;
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Tweener> tweens = new List<Tweener>();
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		private static List<Action> later = new List<Action>();

		// Scene loading, host answers, Start, Update, coroutines, tweens, OnGUI, then the destroys.
		public static void frame()
		{
			now += frameMs;
			frameCount++;
			if (async != null && !async.isDone)
			{
				async.step();
			}
			List<Action> due = later;
			later = new List<Action>();
			due.ForEach(action => safe(action));
			foreach (MonoBehaviour behaviour in behaviours().Where(b => !b.started))
			{
				behaviour.started = true;
				behaviour.send("Start", null);
			}
			behaviours().ForEach(b => b.send("Update", null));
			coroutines.RemoveAll(c => c.done);
			coroutines.Where(c => c.due).ToList().ForEach(c => c.step());
			tweens.RemoveAll(t => t.update());
			behaviours().ForEach(b => b.send("OnGUI", null));
			destroyed.ForEach(obj => obj.remove());
			destroyed.Clear();
		}

		// Frames until the clock has run that long.
		public static void run(float seconds)
		{
			long end = now + (long)Math.Round(seconds * 1000);
			while (now < end)
			{
				frame();
			}
		}

		// Runs the action on the next frame.
		public static void nextFrame(Action action)
		{
			later.Add(action);
		}

		// Drops the open scene with all that runs in it.
		internal static void clear()
		{
			roots.ToList().ForEach(root => root.remove());
			coroutines.Clear();
			tweens.Clear();
			destroyed.Clear();
			later.Clear();
		}

		internal static IEnumerable<GameObject> active()
		{
			return roots.ToList().SelectMany(root => root.tree(true));
		}

		private static List<MonoBehaviour> behaviours()
		{
			return active().SelectMany(obj => obj.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList();
		}

		// As in Unity, an exception in a script is logged and the frame goes on.
		internal static void safe(Action action, Action failed = null)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.Log(e.GetType().Name + ": " + e.Message);
				failed?.Invoke();
			}
		}
	}
}

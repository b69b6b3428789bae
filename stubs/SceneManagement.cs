// Stand-in for Unity's scene loading (UnityEngine.SceneManagement). Scenes are not files here:
// the start registers a builder for each scene name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		// Drops the open scene, builds the named one and runs Awake on it.
		public static void LoadScene(string sceneName)
		{
			Engine.clear();
			Engine.loading = true;
			scenes[sceneName]();
			Engine.loading = false;
			Engine.roots.ToList().ForEach(root => root.awake());
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			Engine.async = new AsyncOperation(sceneName);
			return Engine.async;
		}
	}
}

namespace UnityEngine
{
	public class AsyncOperation
	{
		private readonly string sceneName;
		public float progress;
		public bool allowSceneActivation = true;
		public bool isDone;

		internal AsyncOperation(string sceneName)
		{
			this.sceneName = sceneName;
		}

		// A quarter a frame up to 0.9, where it waits for allowSceneActivation; then the scene opens.
		internal void step()
		{
			if (progress < 0.9f)
			{
				progress = Math.Min(0.9f, progress + 0.25f);
			}
			else if (allowSceneActivation)
			{
				progress = 1;
				isDone = true;
				SceneManagement.SceneManager.LoadScene(sceneName);
			}
		}
	}
}

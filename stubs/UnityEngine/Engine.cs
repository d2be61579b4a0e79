// A stand-in for the Unity engine: the frame loop that Unity runs, and the prefabs and scenes
// that the start registers for Resources and SceneManager to serve.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new();
		internal static readonly List<MonoBehaviour> pending = new();
		internal static readonly List<GameObject> doomed = new();
		internal static readonly Dictionary<string, GameObject> prefabs = new();
		internal static readonly Dictionary<int, Action> scenes = new();

		// Takes a built object out of the running scene and serves it as a prefab.
		public static void RegisterPrefab(string path, GameObject prefab)
		{
			prefabs[path] = prefab;
			foreach (Transform part in prefab.GetComponentsInChildren<Transform>())
				scene.Remove(part.gameObject);
		}

		public static void RegisterScene(int buildIndex, Action build) => scenes[buildIndex] = build;

		// One frame: the pending Starts, then the Updates, the clocks and due Invokes, then the destroys.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			MonoBehaviour[] starting = pending.ToArray();
			pending.Clear();
			foreach (MonoBehaviour behaviour in starting)
			{
				behaviour.started = true;
				if (behaviour != null)
					behaviour.Send("Start");
			}
			foreach (MonoBehaviour behaviour in scene.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray())
				if (behaviour != null && behaviour.started && behaviour.enabled)
					behaviour.Send("Update");
			foreach (Component component in scene.SelectMany(o => o.components).ToArray())
				if (component != null)
					component.Tick(deltaTime);
			foreach (GameObject gameObject in doomed.ToArray())
			{
				gameObject.transform.parent = null;
				gameObject.Remove();
			}
			doomed.Clear();
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Resources
	{
		public static Object Load(string path) => Engine.prefabs.GetValueOrDefault(path);
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		static Scene active;

		public static Scene GetActiveScene() => active;

		// Destroys the running scene's objects and builds the scene registered at that index.
		public static void LoadScene(int sceneBuildIndex)
		{
			foreach (GameObject gameObject in Engine.scene.ToArray())
				gameObject.Remove();
			Engine.pending.Clear();
			Engine.doomed.Clear();
			active = new Scene { buildIndex = sceneBuildIndex };
			Engine.scenes[sceneBuildIndex]();
		}
	}
}

// A plain stand-in for the Unity engine: the frame loop, scene loading, time, the pad and the log.
// The host registers each scene's builder by name, sets the pad and runs one frame at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public static class Engine {

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static string sceneToLoad;

		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// FixedUpdate on every active behaviour, one physics step, Update on every active behaviour,
		/// then the coroutines that are due; destroys and scene loads take effect at the end.
		/// </summary>
		public static void RunFrame() {
			LoadPendingScene();
			Time.frameCount++;
			AwakeAndStart();
			Broadcast("FixedUpdate");
			Physics2D.Step();
			Broadcast("Update");
			foreach (Coroutine c in coroutines.Where(c => c.Stopped || c.Due).ToList()) {
				coroutines.Remove(c);
				if (!c.Stopped)
					c.Step();
			}
			foreach (Object o in toDestroy.ToList())
				Kill(o);
			toDestroy.Clear();
			Input.EndFrame();
			LoadPendingScene();
		}

		static void LoadPendingScene() {
			string name = sceneToLoad;
			sceneToLoad = null;
			if (name == null)
				return;
			if (!SceneManager.builders.TryGetValue(name, out Action build)) {
				Debug.Log("Scene '" + name + "' is not registered.");
				return;
			}
			foreach (GameObject o in objects.Where(o => !Root(o).gameObject.kept).ToList())
				Kill(o);
			Physics2D.touching.Clear();
			SceneManager.active = name;
			build();
			AwakeAndStart();
		}

		static Transform Root(GameObject o) {
			Transform t = o.transform;
			while (t.parent != null)
				t = t.parent;
			return t;
		}

		static void Kill(Object o) {
			o.destroyed = true;
			if (o is Component c) {
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject g = (GameObject)o;
			objects.Remove(g);
			foreach (Component part in g.components)
				part.destroyed = true;
			foreach (GameObject child in objects.Where(x => x.transform.parent == g.transform).ToList())
				Kill(child);
		}

		/// <summary>
		/// Awake on behaviours whose object is active, then Start on all of them before their first update.
		/// </summary>
		static void AwakeAndStart() {
			toAwake.RemoveAll(b => !b);
			toStart.RemoveAll(b => !b);
			foreach (MonoBehaviour b in toAwake.Where(b => b.gameObject.activeInHierarchy).ToList()) {
				toAwake.Remove(b);
				toStart.Add(b);
				Send(b, "Awake");
			}
			foreach (MonoBehaviour b in toStart.Where(b => b.gameObject.activeInHierarchy).ToList()) {
				toStart.Remove(b);
				Send(b, "Start");
			}
		}

		static void Broadcast(string message) {
			foreach (MonoBehaviour b in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
				if (b && b.gameObject.activeInHierarchy && !toStart.Contains(b) && !toAwake.Contains(b))
					Send(b, message);
		}

		/// <summary>
		/// Calls the message by name, private methods included; an exception is logged and the frame goes on.
		/// </summary>
		internal static void Send(MonoBehaviour b, string message, params object[] args) {
			(Type, string) key = (b.GetType(), message);
			if (!messages.TryGetValue(key, out MethodInfo method))
				messages[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				method?.Invoke(b, args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(b.GetType().Name + "." + message + ": " + e.InnerException);
			}
		}
	}

	public static class Time {

		public static int frameCount { get; internal set; }

		public static float deltaTime => 0.02f;

		public static float fixedDeltaTime => 0.02f;

		public static float time => frameCount * 0.02f;
	}

	/// <summary>
	/// The pad as the host set it; GetButtonDown is true only in the frame the button goes down.
	/// </summary>
	public static class Input {

		static readonly HashSet<string> held = new HashSet<string>();
		static readonly HashSet<string> heldLastFrame = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetButton(string buttonName) => held.Contains(buttonName);

		public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !heldLastFrame.Contains(buttonName);

		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

		public static void SetButton(string buttonName, bool down) {
			if (down)
				held.Add(buttonName);
			else
				held.Remove(buttonName);
		}

		public static void SetAxis(string axisName, float value) => axes[axisName] = value;

		public static void ReleaseAll() {
			held.Clear();
			axes.Clear();
		}

		internal static void EndFrame() {
			heldLastFrame.Clear();
			heldLastFrame.UnionWith(held);
		}
	}

	public static class Debug {

		public static void Log(object message) => Console.WriteLine(message);
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name { get; internal set; }
	}

	/// <summary>
	/// LoadScene takes effect at the end of the frame: every object not kept by DontDestroyOnLoad is
	/// destroyed and the builder registered under that name makes the new scene's objects.
	/// </summary>
	public static class SceneManager {

		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static string active;

		public static void AddScene(string sceneName, Action build) => builders[sceneName] = build;

		public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;

		public static Scene GetActiveScene() => new Scene { name = active };
	}
}

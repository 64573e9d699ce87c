// Stand-in only, part of the Unity stand-in written for this project: the engine's loop that a
// host (the example, the tests) drives. Levels are builders registered by index; a frame is
// 0.02 s times Time.timeScale; input is held for the frame; a trigger contact is sent to both
// objects' scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		public static readonly List<string> guiLabels = new List<string>();
		public static bool quit;
		public static Vector2? touch;
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Dictionary<string, float> lastAxes = new Dictionary<string, float>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static int levelToLoad = -1;
		internal static readonly List<GameObject> Scene = new List<GameObject>();
		static readonly List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
		static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>>();
		static bool loading;

		// Opens a level afresh: time, input and saved settings start anew, as in a new run.
		public static void Open(int level)
		{
			Time.time = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			PlayerPrefs.ints.Clear();
			axes.Clear();
			lastAxes.Clear();
			touch = null;
			quit = false;
			Load(level);
		}

		static void Load(int level)
		{
			foreach (GameObject g in Scene.ToArray())
				Remove(g);
			invokes.Clear();
			doomed.Clear();
			levelToLoad = -1;
			Application.loadedLevel = level;
			Console.WriteLine("[level " + level + "]");
			Action build;
			loading = true;
			if (levels.TryGetValue(level, out build))
				build();
			loading = false;
			foreach (MonoBehaviour behaviour in toAwake.ToArray())
				if (behaviour.gameObject.inScene)
					Call(behaviour, "Awake", null);
			toAwake.Clear();
		}

		// One frame, with the host's event delivered after the pending Starts.
		public static void Frame(Action hostEvent = null)
		{
			Time.frameCount++;
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			RunStarts();
			if (hostEvent != null)
				hostEvent();
			if (Time.timeScale > 0)
			{
				Send("FixedUpdate");
				foreach (GameObject g in Scene.ToArray())
				{
					Rigidbody body = g.GetComponent<Rigidbody>();
					if (body != null && g.activeInHierarchy)
						g.transform.position = g.transform.position + body.velocity * Time.deltaTime;
				}
			}
			Send("Update");
			foreach (KeyValuePair<float, Action> due in invokes.Where(i => i.Key <= Time.time).ToArray())
			{
				invokes.Remove(due);
				due.Value();
			}
			guiLabels.Clear();
			Send("OnGUI");
			foreach (GameObject g in doomed.ToArray())
				Remove(g);
			doomed.Clear();
			lastAxes = new Dictionary<string, float>(axes);
			keysDown.Clear();
			if (levelToLoad >= 0)
				Load(levelToLoad);
		}

		public static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
			Frame();
		}

		// A trigger contact: OnTriggerEnter (or OnTriggerExit) to the scripts of both objects,
		// each with the other's collider. False where either has no enabled collider.
		public static bool Contact(GameObject a, GameObject b, bool enter)
		{
			Collider colliderA = a.GetComponent<Collider>(), colliderB = b.GetComponent<Collider>();
			if (colliderA == null || colliderB == null || !colliderA.enabled || !colliderB.enabled)
				return false;
			string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
			Frame(() =>
			{
				Message(a, message, colliderB);
				Message(b, message, colliderA);
			});
			return true;
		}

		// Finds an object by path as GameObject.Find does; with inactive, inactive ones too.
		public static GameObject Find(string path, bool inactive)
		{
			string[] parts = path.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject g in Scene)
			{
				if (g.name != parts[0] || (path.StartsWith("/") && g.transform.parent != null))
					continue;
				Transform found = parts.Length == 1 ? g.transform : g.transform.Find(parts[1]);
				if (found != null && (inactive || found.gameObject.activeInHierarchy))
					return found.gameObject;
			}
			return null;
		}

		// Takes an object and its children out of the scene, as an asset (a prefab) is kept.
		public static GameObject Prefab(GameObject asset)
		{
			Scene.Remove(asset);
			asset.inScene = false;
			foreach (Transform child in asset.transform.children)
				Prefab(child.gameObject);
			return asset;
		}

		internal static void Add(GameObject g)
		{
			Scene.Add(g);
			g.inScene = true;
		}

		internal static void Destroy(GameObject g)
		{
			doomed.Add(g);
		}

		static void Remove(GameObject g)
		{
			foreach (Transform child in g.transform.children.ToArray())
				Remove(child.gameObject);
			if (g.transform.parent != null)
				g.transform.parent.children.Remove(g.transform);
			Scene.Remove(g);
			g.inScene = false;
			g.destroyed = true;
			foreach (Component component in g.components)
				component.destroyed = true;
		}

		internal static void Awake(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour == null)
				return;
			if (loading)
				toAwake.Add(behaviour);
			else
				Call(behaviour, "Awake", null);
		}

		internal static void Awake(GameObject g)
		{
			foreach (Component component in g.components.ToArray())
				Awake(component);
			foreach (Transform child in g.transform.children.ToArray())
				Awake(child.gameObject);
		}

		internal static void Invoke(MonoBehaviour target, string methodName, float time)
		{
			After(time, () => Call(target, methodName, null));
		}

		internal static void After(float time, Action action)
		{
			invokes.Add(new KeyValuePair<float, Action>(Time.time + time, action));
		}

		internal static float Axis(Dictionary<string, float> held, string axisName)
		{
			float value;
			return held.TryGetValue(axisName, out value) ? value : 0;
		}

		internal static Type FindType(string className)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null);
		}

		// Starts each behaviour of an active object before its first Update, those created by a
		// Start included.
		static void RunStarts()
		{
			bool ran = true;
			while (ran)
			{
				ran = false;
				foreach (MonoBehaviour behaviour in Behaviours())
					if (!behaviour.started)
					{
						behaviour.started = ran = true;
						Call(behaviour, "Start", null);
					}
			}
		}

		// The components of type T on the active objects of the scene.
		public static IEnumerable<T> Active<T>()
		{
			return Scene.ToArray().Where(g => g.inScene && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>().ToArray());
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Active<MonoBehaviour>().Where(b => b.enabled);
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
				if (behaviour.started)
					Call(behaviour, message, null);
		}

		static void Message(GameObject g, string message, object argument)
		{
			foreach (MonoBehaviour behaviour in g.components.OfType<MonoBehaviour>().ToArray())
				Call(behaviour, message, argument);
		}

		// Calls a message by name, public or not; false where the script has no such method.
		internal static bool Call(MonoBehaviour behaviour, string message, object argument)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			ParameterInfo[] parameters = method.GetParameters();
			try
			{
				method.Invoke(behaviour, parameters.Length == 0 ? null : new[] { argument is IConvertible ? Convert.ChangeType(argument, parameters[0].ParameterType) : argument });
			}
			catch (TargetInvocationException e)
			{
				// As the engine does, a script's exception is logged and the frame goes on.
				Debug.Log(e.InnerException);
			}
			return true;
		}
	}
}

// Stand-in for the Unity engine (UnityEngine), written for this project: the objects, components
// and services that its scripts call, with Unity's meaning; nothing is drawn and no sound is
// played (AudioSource.Play prints a line). Engine.cs runs the frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here, and passing a component throws
			// InvalidCastException; Unity copies the component's object and returns the copied
			// component.
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Awake(copy);
			return copy;
		}

		/// <summary>
		/// Casts to GameObject, so destroying a single component throws here, where Unity removes
		/// just that component.
		/// </summary>
		public static void Destroy(Object obj) { Engine.Destroy((GameObject)obj); }
		public static void Destroy(Object obj, float t) { Engine.After(t, () => Destroy(obj)); }
		public static void DestroyObject(Object obj) { Destroy(obj); }
	}

	public class GameObject : Object
	{
		/// <summary>
		/// Any string is accepted here; Unity throws when a tag that is not defined in the project
		/// is set.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		internal bool activeSelf = true;
		internal bool inScene;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Engine.Add(this);
		}

		internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { activeSelf = value; } }

		public void SetActiveRecursively(bool state)
		{
			activeSelf = state;
			foreach (Transform child in transform.children)
				child.gameObject.SetActiveRecursively(state);
		}

		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component component = Attach((Component)Activator.CreateInstance(type));
			Engine.Awake(component);
			return component;
		}

		Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// Copies this object, its components member-wise and its children, as Instantiate does.
		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components)
				if (component != transform)
					copy.Attach(component.Clone());
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Copy(copy.transform);
			return copy;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
				if (component is MonoBehaviour)
					received |= Engine.Call((MonoBehaviour)component, methodName, value);
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public static GameObject Find(string name) { return Engine.Find(name, false); }
		public static GameObject FindWithTag(string tag) { return Engine.Scene.Find(g => g.tag == tag && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Camera camera { get { return gameObject.camera; } }
		public Animation animation { get { return gameObject.animation; } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }
		public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override Component Clone()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Clone();
			copy.started = false;
			return copy;
		}

		public static void print(object message) { Debug.Log(message); }
		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		internal Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set { localPosition = parent == null ? value : Vector3.Divide(parent.rotation.inverse * (value - parent.position), parent.lossyScale); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : parent.rotation.inverse * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		/// <summary>
		/// Always an empty matrix here; Unity computes the transform's local-to-world matrix.
		/// </summary>
		public Matrix4x4 localToWorldMatrix { get { return new Matrix4x4(); } }

		// Finds a child by path, inactive children included.
		public Transform Find(string path)
		{
			Transform found = this;
			foreach (string part in path.Split('/'))
				if ((found = found.children.Find(c => c.name == part)) == null)
					return null;
			return found;
		}

		public void LookAt(Vector3 target)
		{
			Vector3 d = target - position;
			float yaw = (float)Math.Atan2(d.x, d.z), pitch = -(float)Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
			rotation = Quaternion.Euler(pitch / Mathf.Deg2Rad, yaw / Mathf.Deg2Rad, 0);
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void DetachChildren()
		{
			foreach (Transform child in children.ToArray())
				child.parent = null;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		// The collider is a box of this centre and size, scaled by its transform.
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class CharacterController : Collider
	{
		// Adds the motion; nothing stops it.
		public void Move(Vector3 motion) { transform.position = transform.position + motion; }
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Unity applies gravity by default; here only Engine.Frame moves the body, by velocity
		/// times deltaTime, and nothing changes the velocity.
		/// </summary>
		public Vector3 velocity;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float fieldOfView = 60;

		public Vector3 WorldToViewportPoint(Vector3 point)
		{
			Vector3 local = transform.rotation.inverse * (point - transform.position);
			float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), aspect = Screen.width * rect.width / (Screen.height * rect.height);
			return new Vector3(0.5f + local.x / (local.z * tan * aspect) / 2, 0.5f + local.y / (local.z * tan) / 2, local.z);
		}
	}

	public class AudioClip : Object
	{
		// Every stand-in clip is a second of silence.
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
			Console.WriteLine("[audio] " + (clip == null ? "" : clip.name));
		}
	}

	public class Animation : Behaviour
	{
		// The clip last asked for by name.
		public string clip;
		/// <summary>
		/// Nothing clears this flag here, unlike Unity, where it turns false once a non-looping
		/// clip ends.
		/// </summary>
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Blend(string animation) { clip = animation; isPlaying = true; }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public struct RaycastHit
	{
	}

	public static class Physics
	{
		// True where the segment crosses the box of an enabled collider on an active object
		// whose layer is in the mask.
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			// hitInfo is always empty here; Unity fills it with the hit point, collider and
			// distance.
			hitInfo = new RaycastHit();
			foreach (GameObject g in Engine.Scene)
			{
				Collider box = g.GetComponent<Collider>();
				if (box == null || !box.enabled || !g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0)
					continue;
				Quaternion inverse = g.transform.rotation.inverse;
				Vector3 scale = g.transform.lossyScale;
				Vector3 a = Vector3.Divide(inverse * (start - g.transform.position), scale) - box.center;
				Vector3 b = Vector3.Divide(inverse * (end - g.transform.position), scale) - box.center;
				float[] from = { a.x, a.y, a.z }, along = { b.x - a.x, b.y - a.y, b.z - a.z }, half = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
				float enter = 0, exit = 1;
				for (int k = 0; k < 3 && enter <= exit; k++)
				{
					if (Math.Abs(along[k]) < 1e-6f)
					{
						if (Math.Abs(from[k]) > half[k]) exit = -1;
						continue;
					}
					float t1 = (-half[k] - from[k]) / along[k], t2 = (half[k] - from[k]) / along[k];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter <= exit)
					return true;
			}
			return false;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode
	{
		Backspace = 8,
		Return = 13,
		Escape = 27,
		Backslash = 92
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		public static int touchCount { get { return Engine.touch == null ? 0 : 1; } }

		/// <summary>
		/// The index is ignored here, and with no touch Nullable.Value throws; Unity throws for an
		/// index of touchCount or more.
		/// </summary>
		public static Touch GetTouch(int index) { return new Touch { position = Engine.touch.Value }; }
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
		/// <summary>
		/// Returns the raw value here; Unity smooths keyboard axes through their sensitivity and
		/// gravity settings.
		/// </summary>
		public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }
		public static bool GetButtonDown(string buttonName) { return GetAxisRaw(buttonName) != 0 && Engine.Axis(Engine.lastAxes, buttonName) == 0; }
		public static float GetAxisRaw(string axisName) { return Engine.Axis(Engine.axes, axisName); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1024 by 768 here; Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(int index) { Engine.levelToLoad = index; }
		public static void Quit() { Engine.quit = true; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Only ints, held in memory and cleared by Engine.Open; Unity also stores floats and
		/// strings and keeps them between runs.
		/// </summary>
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static int GetInt(string key, int defaultValue) { int value; return ints.TryGetValue(key, out value) ? value : defaultValue; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Gizmos
	{
		public static Matrix4x4 matrix;
		public static Color color;

		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	public class GUISkin : Object
	{
	}

	public static class GUI
	{
		public static GUISkin skin;

		public static void Label(Rect position, string text) { Engine.guiLabels.Add(text); }
	}
}

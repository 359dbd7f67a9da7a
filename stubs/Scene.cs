// Stand-in for the Unity engine (Unity itself is not rebuilt): a scene of objects and components
// with Unity's life cycle, run frame by frame by the host (example/). No physics and no rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public string name;

		static bool IsNull (Object obj) {
			return ReferenceEquals (obj, null) || obj.destroyed;
		}
		// As in Unity, a destroyed object compares equal to null and tests false.
		public static bool operator == (Object a, Object b) {
			return IsNull (a) || IsNull (b) ? IsNull (a) && IsNull (b) : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}
		public static implicit operator bool (Object obj) {
			return !IsNull (obj);
		}
		public override bool Equals (object obj) {
			return ReferenceEquals (this, obj);
		}
		public override int GetHashCode () {
			return base.GetHashCode ();
		}

		/// <summary>
		/// Removes at once a whole object with its children, or one component.
		/// </summary>
		public static void Destroy (Object obj) {
			// Unity delays destruction until after the current frame's updates; this stub removes
			// the component or object at once.
			if (obj is Component component) {
				component.destroyed = true;
				component.gameObject.components.Remove (component);
			} else if (obj is GameObject go && go) {
				go.transform.SetParent (null);
				Engine.roots.Remove (go);
				MarkDestroyed (go);
			}
		}
		static void MarkDestroyed (GameObject go) {
			go.destroyed = true;
			foreach (Component component in go.components)
				component.destroyed = true;
			foreach (Transform child in go.transform.children)
				MarkDestroyed (child.gameObject);
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = Copy (original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Activate (copy);
			return copy;
		}
		public static GameObject Instantiate (GameObject original, Transform parent) {
			GameObject copy = Copy (original, parent);
			Engine.Activate (copy);
			return copy;
		}
		// Copies the hierarchy with its components and their field values; references inside the
		// copy point at the copies. As in Unity, the copy is named after the original with "(Clone)".
		static GameObject Copy (GameObject original, Transform parent) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = Clone (original, parent, map);
			copy.name += "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (!(pair.Key is Component) || pair.Key is Transform)
					continue;
				for (Type type = pair.Key.GetType (); type != typeof (Component); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = field.GetValue (pair.Key);
						if (value is Object[] array) {
							array = (Object[]) array.Clone ();
							for (int i = 0; i < array.Length; i++)
								if (!ReferenceEquals (array [i], null) && map.ContainsKey (array [i]))
									array [i] = map [array [i]];
							value = array;
						} else if (value is Object obj && map.ContainsKey (obj))
							value = map [obj];
						field.SetValue (pair.Value, value);
					}
			}
			return copy;
		}
		static GameObject Clone (GameObject original, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject (original.name);
			copy.tag = original.tag;
			copy.active = original.active;
			copy.transform.SetParent (parent);
			foreach (Component component in original.components)
				if (component is Transform)
					map [component] = copy.transform;
				else
					map [component] = copy.Attach ((Component) Activator.CreateInstance (component.GetType ()));
			foreach (Transform child in original.transform.children)
				Clone (child.gameObject, copy.transform, map);
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			map [original] = copy;
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true;
		internal List<Component> components = new List<Component> ();
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = (Transform) Attach (new Transform ());
			Engine.roots.Add (this);
		}
		public T AddComponent<T> () where T : Component, new () {
			return (T) Attach (new T ());
		}
		internal Component Attach (Component component) {
			component.gameObject = this;
			components.Add (component);
			return component;
		}
		internal bool activeInHierarchy {
			get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive (bool value) {
			if (active == value)
				return;
			active = value;
			Engine.Activate (this);
		}
		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}
		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}
		// Both look at the active objects of the scene only.
		public static GameObject Find (string name) {
			return Engine.Active ().FirstOrDefault (go => go.name == name);
		}
		public static GameObject FindGameObjectWithTag (string tag) {
			// A tag that no object has gives null here; Unity throws when the tag is not defined
			// in its tag list.
			return Engine.Active ().FirstOrDefault (go => go.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform {
			get { return gameObject.transform; }
		}
		public string tag {
			get { return gameObject.tag; }
		}
		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform> ();
		public Transform parent { get; private set; }
		/// <summary>
		/// Position is a plain field: unlike in Unity, moving or rotating a parent does not move
		/// its children.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation, localRotation;

		public Transform GetChild (int index) {
			return children [index];
		}
		public void SetParent (Transform value) {
			if (parent)
				parent.children.Remove (this);
			else
				Engine.roots.Remove (gameObject);
			parent = value;
			if (value)
				value.children.Add (this);
			else
				Engine.roots.Add (gameObject);
		}
		public void Rotate (Vector3 eulers) {
			rotation.eulerAngles = rotation.eulerAngles + eulers;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public static void print (object message) {
			Console.WriteLine (message);
		}
		public void Invoke (string methodName, float time) {
			Engine.invokes.Add (new Engine.Call { target = this, method = methodName, time = Engine.now + time });
		}
	}

	public class SerializeField : Attribute {
	}

	/// <summary>
	/// The player loop that the host drives: scene loading, the life-cycle messages, frames, Invoke.
	/// </summary>
	public static class Engine {
		public const float Step = 0.02f;
		public static List<Action> Scenes = new List<Action> ();
		public static bool Quit;
		internal static List<GameObject> roots = new List<GameObject> ();
		internal static List<Call> invokes = new List<Call> ();
		internal static double now;

		internal class Call {
			public MonoBehaviour target;
			public string method;
			public double time;
		}

		public static void Load (int index) {
			foreach (GameObject go in roots.ToList ())
				Object.Destroy (go);
			invokes.Clear ();
			Scenes [index] ();
			foreach (GameObject go in roots.ToList ())
				Activate (go);
		}

		// Awake once, then OnEnable, for every script of an object that has become active.
		internal static void Activate (GameObject go) {
			if (!go || !go.activeInHierarchy)
				return;
			foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour> ()) {
				if (!go.activeInHierarchy || !script)
					continue;
				if (!script.awoken) {
					script.awoken = true;
					Send (script, "Awake");
				}
				if (script.enabled && go.activeInHierarchy)
					Send (script, "OnEnable");
			}
			foreach (Transform child in go.transform.children.ToList ())
				if (child.gameObject.active)
					Activate (child.gameObject);
		}

		public static List<GameObject> Active () {
			List<GameObject> list = new List<GameObject> ();
			foreach (GameObject go in roots)
				Collect (go, list);
			return list;
		}
		static void Collect (GameObject go, List<GameObject> list) {
			if (!go.active)
				return;
			list.Add (go);
			foreach (Transform child in go.transform.children)
				Collect (child.gameObject, list);
		}

		/// <summary>
		/// One frame: Start for new scripts, FixedUpdate (while time runs), Update, then the Invoke
		/// calls that are due.
		/// </summary>
		public static void Frame () {
			Time.deltaTime = Step * Time.timeScale;
			now += Time.deltaTime;
			Time.time = (float) now;
			List<MonoBehaviour> scripts = Active ().SelectMany (go => go.GetComponents<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour script in scripts)
				if (Live (script) && !script.started) {
					script.started = true;
					Send (script, "Start");
				}
			// Unity runs FixedUpdate zero or more times per frame at its own fixed step; here it
			// runs exactly once per frame unless time is stopped.
			if (Time.timeScale > 0f)
				foreach (MonoBehaviour script in scripts)
					if (Live (script) && script.started)
						Send (script, "FixedUpdate");
			foreach (MonoBehaviour script in scripts)
				if (Live (script) && script.started)
					Send (script, "Update");
			foreach (Call call in invokes.Where (call => call.time <= now + 1e-6).ToList ()) {
				invokes.Remove (call);
				if (call.target)
					Send (call.target, call.method);
			}
		}
		static bool Live (MonoBehaviour script) {
			return script && script.enabled && script.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Calls a script's method by name, as Unity sends its messages; an exception is printed as
		/// the console shows it. False when the script has no such method.
		/// </summary>
		public static bool Send (MonoBehaviour script, string method, params object[] args) {
			MethodInfo info = script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info == null)
				return false;
			try {
				info.Invoke (script, args);
			} catch (Exception e) {
				Exception error = e.InnerException ?? e;
				Console.WriteLine (error.GetType ().Name + ": " + error.Message + Environment.NewLine + error.StackTrace);
			}
			return true;
		}
	}
}

// Stand-in for the Unity engine (Unity itself is not rebuilt): time, input, saves, the application,
// sound, cameras, art and the 2D joints and colliders that the scripts in src/ use. No physics is
// simulated: contacts and joint breaks come from the host (example/).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine {
	public static class Time {
		public static float time, deltaTime;
		public static float timeScale = 1f;
	}

	public static class Input {
		/// <summary>
		/// The held axes, set by the host.
		/// </summary>
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();

		/// <summary>
		/// An axis the host never set reads 0 here; Unity throws an ArgumentException for an axis
		/// not defined in its input settings.
		/// </summary>
		public static float GetAxisRaw (string axisName) {
			float value;
			axes.TryGetValue (axisName, out value);
			return value;
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		static NetworkReachability? reachability;

		// Answers from this machine's network unless a test sets it.
		public static NetworkReachability internetReachability {
			get { return reachability ?? (NetworkInterface.GetIsNetworkAvailable () ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable); }
			set { reachability = value; }
		}
		public static void LoadLevel (int index) {
			Engine.Load (index);
		}
		public static void OpenURL (string url) {
			Console.WriteLine ("open URL: " + url);
		}
		public static void Quit () {
			Engine.Quit = true;
		}
	}

	/// <summary>
	/// Saves in a plain text file in the working directory, one key=value a line.
	/// </summary>
	public static class PlayerPrefs {
		const string FileName = "playerprefs.txt";
		static Dictionary<string, string> saved;

		static Dictionary<string, string> Saved {
			get {
				if (saved == null)
					saved = File.Exists (FileName) ? File.ReadAllLines (FileName).Where (line => line.Contains ('=')).ToDictionary (line => line.Split ('=') [0], line => line.Substring (line.IndexOf ('=') + 1)) : new Dictionary<string, string> ();
				return saved;
			}
		}
		public static bool HasKey (string key) {
			return Saved.ContainsKey (key);
		}
		public static int GetInt (string key) {
			int value;
			// A value saved with SetString is parsed here. Unity keeps types apart and returns 0
			// from GetInt for a key saved as a string.
			return int.TryParse (GetString (key), out value) ? value : 0;
		}
		public static string GetString (string key) {
			string value;
			return Saved.TryGetValue (key, out value) ? value : "";
		}
		public static void SetInt (string key, int value) {
			SetString (key, value.ToString ());
		}
		public static void SetString (string key, string value) {
			Saved [key] = value;
			File.WriteAllLines (FileName, Saved.Select (pair => pair.Key + "=" + pair.Value));
		}
		public static void DeleteAll () {
			Saved.Clear ();
			File.Delete (FileName);
		}
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip, float volumeScale) {
			Console.WriteLine ("sound: " + clip.name + " at " + volumeScale);
		}
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		public static Camera main {
			get {
				// Unity's Camera.main takes the first enabled camera tagged MainCamera. This stub
				// requires only an active object and does not check whether the Camera component
				// is enabled.
				GameObject go = GameObject.FindGameObjectWithTag ("MainCamera");
				return go ? go.GetComponent<Camera> () : null;
			}
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 up {
			get { return new Vector3 (0f, 1f, 0f); }
		}
		public float magnitude {
			get { return (float) Math.Sqrt (x * x + y * y + z * z); }
		}
		public Vector3 normalized {
			get { return magnitude > 1e-5f ? this * (1f / magnitude) : new Vector3 (); }
		}
		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}
		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}
		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Math.Clamp (t, 0f, 1f);
		}
		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Quaternion {
		/// <summary>
		/// Unity's Quaternion keeps four components and reports eulerAngles in 0 to 360. This stub
		/// stores the angles as given, so Transform.Rotate adds them without wrapping.
		/// </summary>
		public Vector3 eulerAngles;
	}

	public static class Mathf {
		public static float MoveTowards (float current, float target, float maxDelta) {
			return Math.Abs (target - current) <= maxDelta ? target : current + Math.Sign (target - current) * maxDelta;
		}
	}

	// Art is a blank placeholder: textures, sprites and clips are names only.
	public class Texture : Object {
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class Material : Object {
		Dictionary<string, Texture> textures = new Dictionary<string, Texture> ();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();

		public void SetTexture (string name, Texture value) {
			textures [name] = value;
		}
		public void SetTextureOffset (string name, Vector2 value) {
			offsets [name] = value;
		}
		public Vector2 mainTextureOffset {
			get { return offsets.GetValueOrDefault ("_MainTex"); }
			set { offsets ["_MainTex"] = value; }
		}
		public override string ToString () {
			return name + string.Concat (textures.Select (pair => " " + pair.Key + "=" + pair.Value.name)) + string.Concat (offsets.Select (pair => " " + pair.Key + " offset " + pair.Value));
		}
	}

	public class SpriteRenderer : Behaviour {
		public Material material;
	}

	public struct JointMotor2D {
		public float motorSpeed, maxMotorTorque;
	}

	public struct JointSuspension2D {
		public float frequency;
	}

	public class Joint2D : Behaviour {
	}

	public class WheelJoint2D : Joint2D {
		JointMotor2D jointMotor;
		public bool useMotor;
		public JointSuspension2D suspension;

		// As in Unity, assigning the motor turns it on.
		public JointMotor2D motor {
			get { return jointMotor; }
			set {
				jointMotor = value;
				useMotor = true;
			}
		}
	}

	public class SpringJoint2D : Joint2D {
		public float frequency;
	}

	public class FixedJoint2D : Joint2D {
		public float frequency;
		public float breakForce = float.PositiveInfinity;
	}

	public class Rigidbody2D : Component {
		public float totalTorque;

		public void AddTorque (float torque) {
			totalTorque += torque;
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	public class PolygonCollider2D : Collider2D {
	}

	public class Collision2D {
		public GameObject gameObject;
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}
}

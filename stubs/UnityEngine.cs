// Stand-in for the Unity engine, which does not run here: only the members the game's scripts call,
// with Unity's names and meaning, plus the engine's own part, a frame loop (Engine.Frame) that
// calls Start and Update on active behaviours and runs what they Invoke on game time.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.UI { }
namespace UnityEngine.Advertisements { }

namespace UnityEngine {
	public class Object {
		public string name;
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string tag;
		public bool activeSelf = true;
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			all.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		/// <summary>
		/// Unity runs Awake on the new component at once; this stub runs no Awake at all.
		/// </summary>
		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return (T)components.Find (c => c is T);
		}

		/// <summary>
		/// Any tag string is accepted, and one that no object carries gives null; Unity throws for
		/// a tag not defined in its tag manager.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) {
			return all.Find (g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void Invoke (string methodName, float time) {
			Engine.invokes.Add ((Time.time + time, this, methodName));
		}

		public void CancelInvoke (string methodName) {
			Engine.invokes.RemoveAll (i => i.behaviour == this && i.method == methodName);
		}

		internal void Call (string methodName) {
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) method.Invoke (this, null);
		}
	}

	/// <summary>The engine's part: one call runs one frame of the given length in real seconds.</summary>
	public static class Engine {
		internal static List<(float at, MonoBehaviour behaviour, string method)> invokes = new List<(float, MonoBehaviour, string)> ();

		/// <summary>
		/// Each frame calls only Start and Update, never Awake, OnEnable or LateUpdate as Unity
		/// does.
		/// </summary>
		public static void Frame (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (GameObject g in GameObject.all.ToArray ()) {
				foreach (Component c in g.components.ToArray ()) {
					if (c is MonoBehaviour b && g.activeInHierarchy) {
						if (!b.started) {
							b.started = true;
							b.Call ("Start");
						}
						b.Call ("Update");
					}
				}
			}
			foreach (var invoke in invokes.ToArray ()) {
				if (invoke.at <= Time.time) {
					invokes.Remove (invoke);
					invoke.behaviour.Call (invoke.method);
				}
			}
		}

		/// <summary>Empties the scene and the engine's state, as a fresh start of the game.</summary>
		public static void Reset () {
			GameObject.all.Clear ();
			invokes.Clear ();
			PlayerPrefs.values.Clear ();
			Time.timeScale = 1f;
			Time.time = 0f;
			AudioListener.pause = false;
			Application.loadedLevel = 0;
			Application.requestedLevel = null;
		}
	}

	public class Transform : Component {
		/// <summary>
		/// Setting position here moves no children, unlike Unity, where children follow their
		/// parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;
		List<Transform> children = new List<Transform> ();

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value.x, value.y, value.z); }
		}

		public Transform GetChild (int index) {
			return children [index];
		}

		public void SetParent (Transform p) {
			if (parent != null) parent.children.Remove (this);
			parent = p;
			if (p != null) p.children.Add (this);
		}

		public void LookAt (Transform target) {
			rotation = Quaternion.LookRotation (target.position - position);
		}

		public void Translate (Vector3 translation) {
			position = position + rotation * translation;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 forward = new Vector3 (0f, 0f, 1f);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public override string ToString () {
			return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity = new Quaternion (0f, 0f, 0f, 1f);

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		/// <summary>Degrees about z, then x, then y, as Unity applies them.</summary>
		public static Quaternion Euler (float x, float y, float z) {
			return Axis (0f, 1f, 0f, y) * Axis (1f, 0f, 0f, x) * Axis (0f, 0f, 1f, z);
		}

		static Quaternion Axis (float ax, float ay, float az, float degrees) {
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin (half);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (half));
		}

		public Vector3 eulerAngles {
			get {
				double ex = Math.Asin (Math.Clamp (2.0 * (w * x - y * z), -1.0, 1.0));
				double ey = Math.Atan2 (2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y));
				double ez = Math.Atan2 (2.0 * (x * y + w * z), 1.0 - 2.0 * (x * x + z * z));
				return new Vector3 (Degrees (ex), Degrees (ey), Degrees (ez));
			}
		}

		static float Degrees (double radians) {
			double d = radians * 180.0 / Math.PI;
			return (float)(d < 0.0 ? d + 360.0 : d);
		}

		/// <summary>Faces forward with the world's up kept up: yaw and pitch, no roll.</summary>
		public static Quaternion LookRotation (Vector3 forward) {
			if (forward.magnitude == 0f) return identity;
			double pitch = -Math.Asin (forward.y / forward.magnitude) * 180.0 / Math.PI;
			double yaw = Math.Atan2 (forward.x, forward.z) * 180.0 / Math.PI;
			return Euler ((float)pitch, (float)yaw, 0f);
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			t = Math.Clamp (t, 0f, 1f);
			double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0.0) {
				dot = -dot;
				b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
			}
			double wa = 1.0 - t, wb = t;
			if (dot < 0.9995) {
				double angle = Math.Acos (dot);
				wa = Math.Sin ((1.0 - t) * angle) / Math.Sin (angle);
				wb = Math.Sin (t * angle) / Math.Sin (angle);
			}
			Quaternion q = new Quaternion ((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w));
			float n = (float)Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Cross (u, v) * 2f;
			return v + t * q.w + Cross (u, t);
		}

		static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime;
		public static float time;
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live in memory for the process only, while Unity keeps PlayerPrefs on disk
		/// between runs.
		/// </summary>
		internal static Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0) {
			return values.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			values [key] = value;
		}
	}

	public static class AudioListener {
		public static bool pause;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Screen {
		public static int sleepTimeout = -2;
	}

	public static class Application {
		public static int loadedLevel;
		/// <summary>The scene last asked for, by index or by name; the stand-in loads none.</summary>
		public static object requestedLevel;

		/// <summary>
		/// Records the request and loads nothing, unlike Unity, which replaces the scene.
		/// </summary>
		public static void LoadLevel (int index) {
			requestedLevel = index;
		}

		public static void LoadLevel (string name) {
			requestedLevel = name;
		}
	}

	public class AnimationClip : Object {
	}

	public enum PlayMode {
		StopAll = 4
	}

	public class Animation : Component {
		string playing;

		/// <summary>
		/// Ignores the mode and accepts any name, even one with no clip, returning true; Unity
		/// returns false when no such clip exists, and here a name keeps playing until the next
		/// Play rather than ending with its clip.
		/// </summary>
		public bool Play (string animation, PlayMode mode) {
			playing = animation;
			return true;
		}

		public bool IsPlaying (string name) {
			return playing == name;
		}
	}

	[Flags]
	public enum RigidbodyConstraints {
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezePosition = 14,
		FreezeRotation = 112
	}

	/// <summary>
	/// Only stores constraints; no gravity or collision acts on the object, unlike Unity's physics.
	/// </summary>
	public class Rigidbody : Component {
		public RigidbodyConstraints constraints;
	}

	public struct RaycastHit {
	}

	public class NavMeshAgent : Component {
		public Vector3 destination;

		/// <summary>
		/// Only stores the target; unlike Unity's agent, nothing here moves the object toward it.
		/// </summary>
		public bool SetDestination (Vector3 target) {
			destination = target;
			return true;
		}
	}
}

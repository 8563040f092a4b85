// A plain stand-in for the Unity engine, which is not rebuilt: only the members that the scripts, the
// example and the tests call, behaving as Unity does where the scripts rely on it. No physics,
// rendering or sound output. Host.cs does the player loop's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object tests false and equals null, as in Unity.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || !a && !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static T Instantiate<T>(T original) where T : Object
		{
			// Only a GameObject can be cloned here; a component fails the cast, unlike Unity,
			// which clones the component's whole object.
			GameObject clone = (original as GameObject).Clone(null);
			clone.name = original.name + "(Clone)";
			Host.Awaken(clone);
			return clone as T;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T clone = Instantiate(original);
			(clone as GameObject).transform.position = position;
			(clone as GameObject).transform.rotation = rotation;
			return clone;
		}

		public static void Destroy(Object obj)
		{
			// A component passed in is ignored in this stub, unlike Unity, which removes it. A
			// GameObject ends at the end of the frame, as in Unity.
			if (obj is GameObject) Host.doomed.Add((GameObject)obj);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = Attach(new Transform());
			Host.objects.Add(this);
		}

		T Attach<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject go = new GameObject(name) { tag = tag, active = active };
			go.transform.parent = parent;
			go.transform.localPosition = transform.localPosition;
			go.transform.localScale = transform.localScale;
			go.transform.localEulerAngles = transform.localEulerAngles;
			foreach (Component c in components.Where(c => !(c is Transform))) go.Attach(c.Copy());
			foreach (Transform child in transform) child.gameObject.Clone(go.transform);
			return go;
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was) Host.Awaken(this);
		}

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInParent<T>() where T : class { return GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>(); }
		public T GetComponentInChildren<T>() where T : class
		{
			if (!activeInHierarchy) return null;
			return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}
		public T AddComponent<T>() where T : Component, new() { return Attach(new T()); }

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) received |= b.Call(methodName, value);
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal Component Copy()
		{
			Component c = (Component)MemberwiseClone();
			if (c is MonoBehaviour) ((MonoBehaviour)c).awoken = ((MonoBehaviour)c).started = false;
			return c;
		}

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInParent<T>() where T : class { return gameObject.GetComponentInParent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Host.Step(new Host.Routine { owner = this, body = routine }); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { StartCoroutine(Repeat(methodName, time, repeatRate)); }

		IEnumerator Repeat(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true) {
				Call(methodName, null);
				yield return new WaitForSeconds(repeatRate);
			}
		}

		// Calls the method of that name whatever its access, as Unity's messages do.
		internal bool Call(string methodName, object value)
		{
			for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == methodName);
				if (m != null) {
					m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { value } : null, null);
					return true;
				}
			}
			return false;
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parent_;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition, localEulerAngles, localScale = new Vector3(1, 1, 1);

		// Keeps the world position, as Unity does; parents' rotation and scale are left out.
		public Transform parent {
			get { return parent_; }
			set {
				Vector3 p = position;
				parent_?.children.Remove(this);
				parent_ = value;
				value?.children.Add(this);
				position = p;
			}
		}
		public Transform root { get { return parent_ == null ? this : parent_.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Only direct children are matched by exact name, unlike Unity, which also follows a path
		/// such as "a/b".
		/// </summary>
		public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Vector3 position {
			get { return parent_ == null ? localPosition : parent_.position + localPosition; }
			set { localPosition = parent_ == null ? value : value - parent_.position; }
		}
		public Quaternion rotation {
			get { return new Quaternion { eulerAngles = localEulerAngles }; }
			set { localEulerAngles = value.eulerAngles; }
		}

		public void Translate(Vector3 translation) { localPosition += rotation * translation; }

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			double deg = 180 / Math.PI;
			float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * deg);
			float yaw = (float)(Math.Atan2(d.x, d.z) * deg);
			localEulerAngles = new Vector3((pitch + 360) % 360, (yaw + 360) % 360, 0);
		}
	}

	public class RectTransform : Transform {}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		/// <summary>
		/// Prints default float text such as (1, 2, 3), unlike Unity, which prints a fixed number
		/// of decimals.
		/// </summary>
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	// Kept as Euler angles; turning a vector applies z, then x, then y, as Unity does.
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			double r = Math.PI / 180, x = q.eulerAngles.x * r, y = q.eulerAngles.y * r, z = q.eulerAngles.z * r;
			double a = v.x * Math.Cos(z) - v.y * Math.Sin(z), b = v.x * Math.Sin(z) + v.y * Math.Cos(z);
			double c = b * Math.Sin(x) + v.z * Math.Cos(x);
			b = b * Math.Cos(x) - v.z * Math.Sin(x);
			return new Vector3((float)(a * Math.Cos(y) + c * Math.Sin(y)), (float)b, (float)(c * Math.Cos(y) - a * Math.Sin(y)));
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		/// <summary>
		/// The arguments are dropped, unlike Unity's Rect, which keeps its position and size.
		/// </summary>
		public Rect(float x, float y, float width, float height) {}
	}

	public class Texture : Object {}
	public class Texture2D : Texture {}
	public class Material : Object {}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public List<AudioClip> played = new List<AudioClip>();
		double end;
		public bool isPlaying { get { return Host.now < end; } }
		public void PlayOneShot(AudioClip c) { played.Add(c); end = Math.Max(end, Host.now + (c ? c.length : 0)); }
		public void Play() { played.Add(clip); end = Host.now + (clip ? clip.length : 0); }
		public void Stop() { end = 0; }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string n, bool value) { bools[n] = value; }
		public bool GetBool(string n) { return bools.TryGetValue(n, out bool v) && v; }
	}

	public class AnimationClip : Object {}

	public class Animation : Behaviour
	{
		string playing;
		// The stand-in loads no clips from assets.
		public AnimationClip GetClip(string name) { return null; }
		public void Play(string clip) { playing = clip; }
		public void CrossFade(string clip) { playing = clip; }
		public bool IsPlaying(string clip) { return playing == clip; }
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return Host.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); } }
	}

	public class Collider : Component {}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, time;
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static int Range(int min, int max) { return rng.Next(min, max); }
		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do { v = new Vector3((float)rng.NextDouble() * 2 - 1, (float)rng.NextDouble() * 2 - 1, (float)rng.NextDouble() * 2 - 1); } while (v.magnitude > 1);
				return v;
			}
		}
	}

	// Kept for the run; Save writes them to PlayerPrefs.txt in the working folder, read back at the next run.
	public static class PlayerPrefs
	{
		const string File_ = "PlayerPrefs.txt";
		static Dictionary<string, object> prefs = File.Exists(File_) ? File.ReadAllLines(File_).Select(l => l.Split('\t', 3)).ToDictionary(p => p[1], p => p[0] == "i" ? (object)int.Parse(p[2]) : p[2]) : new Dictionary<string, object>();

		public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int ? (int)v : 0; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out object v) && v is string ? (string)v : ""; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
		public static void Save() { File.WriteAllLines(File_, prefs.Select(p => (p.Value is int ? "i\t" : "s\t") + p.Key + "\t" + p.Value)); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static string openedURL;
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		/// <summary>
		/// The URL is only recorded, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { openedURL = url; }
	}

	// A device: the call is only counted.
	public static class Handheld
	{
		public static int vibrations;
		public static void Vibrate() { vibrations++; }
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	// The renderer: OnGUI runs each frame, but nothing is drawn.
	public static class GUI
	{
		public static Color color;
		public static void DrawTexture(Rect position, Texture image) {}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed here, unlike Unity, which reports the real screen or window size.
		/// </summary>
		public static int width = 1280, height = 720;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	// Scenes are not written: loading records the name and ends the current objects at the end of the frame.
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Host.scene = sceneName;
			Host.doomed.AddRange(Host.objects);
		}
		public static Scene GetActiveScene() { return new Scene { name = Host.scene }; }
	}
}

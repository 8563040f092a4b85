// A plain stand-in for the Unity engine's player loop and physics, which are not rebuilt: the host
// (the example or a test) builds the scene's objects, then advances frames and sends collisions here.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double wake;
			public int frame;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		internal static double now;
		static int frame;
		internal static string scene = "";

		// Ends every object and clears time, PlayerPrefs and the scene, for a test of its own.
		public static void Reset()
		{
			objects.ToList().ForEach(Kill);
			routines.Clear();
			now = 0;
			Time.time = 0;
			Time.timeScale = 1;
			scene = "";
			PlayerPrefs.DeleteAll();
		}

		// One frame: Awake, Start, Update, coroutines, OnGUI, then what was destroyed or left by a scene load ends.
		public static void Frame(float step = 0.02f)
		{
			Time.deltaTime = step * Time.timeScale;
			now += Time.deltaTime;
			Time.time = (float)now;
			frame++;
			foreach (GameObject o in objects.ToList()) if (o.transform.parent == null) Awaken(o);
			foreach (MonoBehaviour b in Live()) {
				if (!b.started) {
					b.started = true;
					b.Call("Start", null);
				}
			}
			foreach (MonoBehaviour b in Live()) if (b.started) b.Call("Update", null);
			foreach (Routine r in routines.ToList()) {
				if (!r.owner.gameObject.activeInHierarchy || r.owner.gameObject.destroyed) {
					routines.Remove(r);
				} else if (r.frame < frame && now >= r.wake - 1e-5) {
					routines.Remove(r);
					Step(r);
				}
			}
			foreach (MonoBehaviour b in Live()) b.Call("OnGUI", null);
			List<GameObject> ending = doomed.ToList();
			doomed.Clear();
			ending.ForEach(Kill);
		}

		public static void Run(float seconds, float step = 0.02f)
		{
			for (int i = (int)System.Math.Round(seconds / step); i > 0; i--) Frame(step);
		}

		// Sends OnCollisionEnter, OnCollisionStay or OnCollisionExit to both objects, each told of the other.
		public static void Collide(GameObject a, GameObject b, string message)
		{
			Send(a, message, new Collision { gameObject = b });
			Send(b, message, new Collision { gameObject = a });
		}

		public static void Trigger(GameObject trigger, GameObject other)
		{
			Send(trigger, "OnTriggerEnter", other.GetComponent<Collider>() ?? other.AddComponent<Collider>());
		}

		static void Send(GameObject go, string message, object arg)
		{
			if (go.activeInHierarchy) foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) b.Call(message, arg);
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()).Where(b => b.enabled && b.gameObject.activeInHierarchy);
		}

		internal static void Awaken(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) {
				if (!b.awoken) {
					b.awoken = true;
					b.Call("Awake", null);
				}
			}
			foreach (Transform child in go.transform) Awaken(child.gameObject);
		}

		// Runs a coroutine to its next yield: WaitForSeconds waits in scaled time, anything else a frame.
		internal static void Step(Routine r)
		{
			if (!r.body.MoveNext()) return;
			WaitForSeconds w = r.body.Current as WaitForSeconds;
			r.wake = w == null ? 0 : now + w.seconds;
			r.frame = frame;
			routines.Add(r);
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed) return;
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
			foreach (Transform child in go.transform) Kill(child.gameObject);
			objects.Remove(go);
		}
	}
}

// The host's side of the Unity engine stand-in, what the engine itself does around the scripts:
// the example and the tests build a scene by name, advance frames, set the tilt and the key
// pressed this frame, deliver the physics contacts, and read what was opened or quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class UnityHost {
		/// <summary>Each scene's builder, by scene name: it makes the scene's objects.</summary>
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static List<string> Opened = new List<string>();
		public static bool Quitted;
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Tuple<Object, float>> destroying = new List<Tuple<Object, float>>();
		internal static List<Routine> routines = new List<Routine>();
		internal static string pendingLevel;
		internal static bool building;
		const float FixedStep = 0.02f;
		/// <summary>Game time that no FixedUpdate has stepped yet.</summary>
		static float fixedAhead;
		
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float until;
		}
		
		/// <summary>The objects of the scene that are active.</summary>
		public static IEnumerable<GameObject> Scene { get { return objects.Where(o => o.activeInHierarchy); } }
		
		/// <summary>Starts over: no objects, coroutines or saved values, and time at 1.</summary>
		public static void Reset() {
			Clear(true);
			routines.Clear();
			destroying.Clear();
			PlayerPrefs.values.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Opened.Clear();
			Quitted = false;
			Input.key = KeyCode.None;
			Input.acceleration = Vector3.zero;
			pendingLevel = null;
			fixedAhead = 0;
		}
		
		/// <summary>Replaces the scene's objects, but those given to DontDestroyOnLoad, with the named
		/// scene's; these wake, then the kept ones get OnLevelWasLoaded.</summary>
		public static void Load(string name) {
			Clear(false);
			GameObject[] kept = objects.ToArray();
			Application.loadedLevelName = name;
			building = true;
			Scenes[name]();
			building = false;
			foreach ( GameObject go in objects.ToArray() ) {
				Wake(go);
			}
			foreach ( GameObject go in kept ) {
				Send(go, "OnLevelWasLoaded", null, false);
			}
			Flush();
		}
		
		/// <summary>Takes an object out of the scene, to be instantiated as a prefab.</summary>
		public static GameObject Prefab(GameObject go) {
			go.prefab = true;
			return go;
		}
		
		public static void Tilt(Vector3 acceleration) { Input.acceleration = acceleration; }
		
		/// <summary>The key pressed in the next frame.</summary>
		public static void Press(KeyCode key) { Input.key = key; }
		
		public static void Trigger(GameObject a, GameObject b) {
			Send(a, "OnTriggerEnter", b.GetComponent<Collider>(), false);
			Send(b, "OnTriggerEnter", a.GetComponent<Collider>(), false);
		}
		
		public static void Collide(GameObject a, GameObject b, Vector3 point) {
			var contact = new Collision { contacts = new[] { new ContactPoint { point = point } } };
			Send(a, "OnCollisionEnter", contact, false);
			Send(b, "OnCollisionEnter", contact, false);
		}
		
		/// <summary>Runs frames of the given step for the given seconds of unscaled time.</summary>
		public static void Run(float seconds, float step = 0.02f) {
			for ( float t = 0; t < seconds - 0.001f; t += step ) {
				Frame(step);
			}
		}
		
		static void Frame(float step) {
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			Each("Start");
			// As in the engine, a frame holds as many fixed steps as its game time covers: several, or none.
			float frame = Time.deltaTime;
			for ( fixedAhead += frame; fixedAhead > FixedStep - 0.0001f; fixedAhead -= FixedStep ) {
				Time.deltaTime = FixedStep;
				Each("FixedUpdate");
				foreach ( Rigidbody body in Scene.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null).ToList() ) {
					body.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
					body.transform.position += body.velocity * Time.deltaTime;
				}
			}
			Time.deltaTime = frame;
			Each("Update");
			foreach ( Routine r in routines.ToArray() ) {
				if ( !r.owner || !r.owner.gameObject.activeInHierarchy ) {
					routines.Remove(r);
				}
				else if ( Time.time >= r.until ) {
					Advance(r);
				}
			}
			Input.key = KeyCode.None;
			if ( pendingLevel != null ) {
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
			Flush();
		}
		
		static void Each(string message) {
			object result;
			foreach ( MonoBehaviour b in Scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList() ) {
				// Start comes once, before the first FixedUpdate or Update.
				if ( !b.gameObject.activeInHierarchy || b.started == (message == "Start") ) {
					continue;
				}
				b.started = true;
				Call(b, message, null, out result);
			}
		}
		
		internal static void Advance(Routine r) {
			if ( !r.steps.MoveNext() ) {
				routines.Remove(r);
				return;
			}
			var wait = r.steps.Current as WaitForSeconds;
			r.until = Time.time + (wait == null ? 0 : wait.seconds);
		}
		
		/// <summary>Awake, once, for each behaviour of an object that has come into the scene active.</summary>
		internal static void Wake(GameObject go) {
			if ( building || !go.activeInHierarchy ) {
				return;
			}
			object result;
			foreach ( MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList() ) {
				b.awoken = true;
				Call(b, "Awake", null, out result);
			}
			foreach ( Transform child in go.transform ) {
				Wake(child.gameObject);
			}
		}
		
		/// <summary>Calls the named method, private ones too, on each component that has it, passing
		/// the value only where the method takes one.</summary>
		internal static void Send(GameObject go, string message, object value, bool requireReceiver) {
			if ( !go.activeInHierarchy ) {
				return;
			}
			bool received = false;
			object result;
			foreach ( Component c in go.components.ToList() ) {
				received |= Call(c, message, value, out result);
			}
			if ( !received && requireReceiver ) {
				Console.Error.WriteLine("SendMessage " + message + " has no receiver!");
			}
		}
		
		internal static bool Call(Component c, string method, object value, out object result) {
			MethodInfo m = c.GetType().GetMethod(method, Any);
			result = m == null ? null : m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			return m != null;
		}
		
		internal static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map) {
			var go = new GameObject(original.name) { tag = original.tag, active = original.active };
			go.transform.parent = parent;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.rotation = original.transform.rotation;
			map[original] = go;
			map[original.transform] = go.transform;
			foreach ( Component c in original.components.Skip(1) ) {
				Component copy = c.Copy();
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
				if ( copy is MonoBehaviour b ) {
					b.awoken = b.started = false;
				}
			}
			foreach ( Transform child in original.transform ) {
				Copy(child.gameObject, go.transform, map);
			}
			return go;
		}
		
		static void Clear(bool all) {
			foreach ( GameObject go in objects.ToArray() ) {
				if ( go.transform.parent == null && (all || !go.kept) ) {
					Kill(go);
				}
			}
		}
		
		static void Flush() {
			foreach ( var d in destroying.ToArray() ) {
				if ( d.Item2 <= Time.time ) {
					destroying.Remove(d);
					Kill(d.Item1 as GameObject);
				}
			}
		}
		
		static void Kill(GameObject go) {
			if ( !go ) {
				return;
			}
			foreach ( Transform child in go.transform ) {
				Kill(child.gameObject);
			}
			go.transform.parent = null;
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
			objects.Remove(go);
		}
	}
}

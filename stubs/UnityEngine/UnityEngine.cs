// Stand-in for the Unity engine: only the members that the scripts in src/ call, with the
// behaviour they rely on. UnityHost.cs runs the frames. Physics contacts are not computed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		
		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }
		
		/// <summary>Clones the object with its children and components, as "(Clone)"; the
		/// clone's references to its own parts point at the copies.</summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<object, object>();
			GameObject go = UnityHost.Copy(original, null, map);
			go.name += "(Clone)";
			go.transform.position = position;
			go.transform.rotation = rotation;
			foreach ( MonoBehaviour c in map.Values.OfType<MonoBehaviour>() ) {
				for ( Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType ) {
					foreach ( var f in t.GetFields(UnityHost.Any | System.Reflection.BindingFlags.DeclaredOnly) ) {
						object v = f.GetValue(c);
						if ( v != null && map.ContainsKey(v) ) {
							f.SetValue(c, map[v]);
						}
					}
				}
			}
			UnityHost.Wake(go);
			return go;
		}
		
		public static void Destroy(Object obj, float t = 0) {
			UnityHost.destroying.Add(Tuple.Create(obj, Time.time + t));
		}
		
		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}
	}
	
	public class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		internal bool active = true, kept, prefab;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		
		public GameObject(string name = "GameObject") {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			UnityHost.objects.Add(this);
		}
		
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			UnityHost.Wake(this);
			return c;
		}
		
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		
		public static GameObject Find(string name) {
			return UnityHost.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
		
		public void SetActive(bool value) {
			active = value;
			UnityHost.Wake(this);
		}
		
		public void SendMessage(string methodName, object value = null) {
			UnityHost.Send(this, methodName, value, true);
		}
	}
	
	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		internal Component Copy() { return (Component)MemberwiseClone(); }
	}
	
	public class MonoBehaviour : Component {
		internal bool awoken, started;
		
		public void StartCoroutine(IEnumerator routine) {
			var r = new UnityHost.Routine { owner = this, steps = routine };
			UnityHost.routines.Add(r);
			// Returns nothing, unlike Unity, which returns a Coroutine handle.
			UnityHost.Advance(r);
		}
		
		public void StartCoroutine(string methodName, object value = null) {
			object routine;
			UnityHost.Call(this, methodName, value, out routine);
			StartCoroutine((IEnumerator)routine);
		}
		
		public static void print(object message) { Console.WriteLine(message); }
	}
	
	/// <summary>Parents carry their children's positions, not their rotations.</summary>
	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		private Transform up;
		internal List<Transform> children = new List<Transform>();
		
		public Vector3 position {
			get { return up == null ? localPosition : up.position + localPosition; }
			set { localPosition = up == null ? value : value - up.position; }
		}
		
		public Transform parent {
			get { return up; }
			set {
				Vector3 p = position;
				if ( up != null ) up.children.Remove(this);
				up = value;
				if ( up != null ) up.children.Add(this);
				position = p;
			}
		}
		
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
	
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}
	
	public struct Vector4 {
		private N.Vector4 v;
		public static float Distance(Vector4 a, Vector4 b) { return N.Vector4.Distance(a.v, b.v); }
		public static Vector4 Lerp(Vector4 a, Vector4 b, float t) { return new Vector4 { v = N.Vector4.Lerp(a.v, b.v, Mathf.Clamp01(t)) }; }
		public static implicit operator Vector4(Color c) { return new Vector4 { v = new N.Vector4(c.r, c.g, c.b, c.a) }; }
		public static implicit operator Color(Vector4 a) { return new Color(a.v.X, a.v.Y, a.v.Z, a.v.W); }
	}
	
	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}
	
	public struct Quaternion {
		private N.Quaternion q;
		public static Quaternion identity { get { return new Quaternion { q = N.Quaternion.Identity }; } }
		public static Quaternion Euler(Vector3 e) { return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(e.y * MathF.PI / 180, e.x * MathF.PI / 180, e.z * MathF.PI / 180) }; }
		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion { q = a.q * b.q }; }
		public static Vector3 operator *(Quaternion a, Vector3 v) { N.Vector3 w = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), a.q); return new Vector3(w.X, w.Y, w.Z); }
	}
	
	public class Material { public Color color; }
	public class Rigidbody : Component { public Vector3 velocity; }
	public class Collider : Component { }
	public class Collision { public ContactPoint[] contacts; }
	public struct ContactPoint { public Vector3 point; }
	/// <summary>
	/// Play only sets isPlaying, which never turns false by itself, unlike Unity, where it drops
	/// when the clip ends; the tests reset it by hand.
	/// </summary>
	public class AudioSource : Component { public bool isPlaying; public void Play() { isPlaying = true; } }
	/// <summary>
	/// The same holds for Animation.Play.
	/// </summary>
	public class Animation : Component { public bool isPlaying; public void Play() { isPlaying = true; } }
	public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public enum KeyCode { None, Escape }
	
	public static class Input {
		internal static KeyCode key;
		public static Vector3 acceleration { get; internal set; }
		public static bool GetKeyDown(KeyCode k) { return key == k; }
	}
	
	public static class Time {
		public static float deltaTime, time, timeScale = 1;
	}
	
	public static class Application {
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { UnityHost.pendingLevel = name; }
		/// <summary>
		/// The URL is only recorded in UnityHost.Opened, not opened as Unity does.
		/// </summary>
		public static void OpenURL(string url) { UnityHost.Opened.Add(url); }
		/// <summary>
		/// Only sets UnityHost.Quitted and the program goes on, unlike a Unity player, which
		/// closes.
		/// </summary>
		public static void Quit() { UnityHost.Quitted = true; }
	}
	
	public static class PlayerPrefs {
		/// <summary>
		/// Values live in memory for the run only, unlike Unity, which stores them on the device.
		/// </summary>
		internal static Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) { int v; values.TryGetValue(key, out v); return v; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}
	
	public static class Random {
		internal static System.Random source = new System.Random();
		public static int Range(int min, int max) { return source.Next(min, max); }
	}
	
	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Clamp01(float f) { return Math.Clamp(f, 0, 1); }
	}
	
	/// <summary>Hands each call to the platform that was made active (PlayGamesPlatform.Activate).</summary>
	public static class Social {
		public static SocialPlatforms.ISocialPlatform Active;
		public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string id, double progress, Action<bool> callback) { Active.ReportProgress(id, progress, callback); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser { void Authenticate(Action<bool> callback); }
	
	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string id, double progress, Action<bool> callback);
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text; }
	public class Image : Component { public Color color; }
}

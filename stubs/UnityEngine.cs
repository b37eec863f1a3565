// Stand-in for the Unity engine: only the members that src/ and example/ call, behaving as Unity
// does, and a plain player loop (Engine) in place of Unity's; no rendering, physics or input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, Object has no == overload here, so a destroyed object does not compare equal
	/// to null.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Includes components on inactive GameObjects, which Unity's FindObjectsOfType leaves out.
		/// </summary>
		public static Object[] FindObjectsOfType(Type t) { return Engine.all.Where(t.IsInstanceOfType).ToArray(); }
		public static void Destroy(Object o) { Engine.doomed.Add(o); }
		public static void DestroyImmediate(Object o) { o.destroy(); }
		internal virtual void destroy() { destroyed = true; }
	}

	public class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string n) { name = n; transform = AddComponent<Transform>(); }
		public void SetActive(bool b) { activeSelf = b; }
		public T GetComponent<T>() { return comps.OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// Awake waits for the next frame here, even on an inactive GameObject; Unity runs it
		/// within AddComponent when the object is active.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			comps.Add(c);
			Engine.all.Add(c);
			Engine.fresh.Add(c);
			return c;
		}

		/// <summary>
		/// A message that no component handles is dropped silently; Unity's SendMessage logs an
		/// error by default.
		/// </summary>
		public void SendMessage(string m)
		{
			foreach (Component c in comps.ToArray()) Engine.call(c, m);
		}

		internal override void destroy()
		{
			base.destroy();
			foreach (Component c in comps.ToArray()) c.destroy();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T[] GetComponentsInChildren<T>()
		{
			return Engine.all.OfType<Transform>().Where(t => t.isUnder(transform)).SelectMany(t => t.gameObject.comps.OfType<T>()).ToArray();
		}

		internal override void destroy()
		{
			base.destroy();
			gameObject.comps.Remove(this);
			Engine.all.Remove(this);
			Engine.call(this, "OnDestroy");
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// Setting parent here keeps localPosition, so the world position moves, while Unity keeps
		/// the world position; position also ignores the parent's rotation and scale.
		/// </summary>
		public Transform parent;
		public Vector3 localPosition, localScale = Vector3.one;

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		internal bool isUnder(Transform t) { return this == t || parent != null && parent.isUnder(t); }
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string m, float t) { InvokeRepeating(m, t, 0); }
		public void InvokeRepeating(string m, float t, float every) { Engine.invokes.Add(new Engine.Call { mb = this, m = m, at = Time.time + t, every = every }); }
		public void CancelInvoke(string m) { Engine.invokes.RemoveAll(c => c.mb == this && c.m == m); }
		/// <summary>
		/// Any yielded value waits one frame, and a routine goes on after its object is destroyed,
		/// unlike Unity.
		/// </summary>
		public void StartCoroutine(IEnumerator e) { Engine.step(e); }
	}

	/// <summary>The player loop: runs frames of Time.deltaTime in Unity's order.</summary>
	public static class Engine
	{
		internal class Call { public MonoBehaviour mb; public string m; public float at, every; }

		internal static List<Component> all = new List<Component>(), fresh = new List<Component>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Call> invokes = new List<Call>();
		static List<(IEnumerator e, float at)> routines = new List<(IEnumerator, float)>();

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0; n--) frame();
		}

		/// <summary>Destroys every object, as leaving a scene does.</summary>
		public static void Clear()
		{
			foreach (Component c in all.ToArray()) c.destroy();
			fresh.Clear();
			doomed.Clear();
			invokes.Clear();
			routines.Clear();
			DOTween.playing.Clear();
		}

		static void frame()
		{
			Time.time += Time.deltaTime;
			Component[] f = fresh.ToArray();
			fresh.Clear();
			foreach (string m in new[] { "Awake", "Start" })
				foreach (Component c in f) if (!c.destroyed) call(c, m);
			update("Update");
			DOTween.update(Time.deltaTime);
			foreach (Call c in invokes.Where(c => c.at <= Time.time).ToArray())
			{
				if (!invokes.Contains(c)) continue;
				if (c.every > 0) c.at += c.every; else invokes.Remove(c);
				if (!c.mb.destroyed) call(c.mb, c.m);
			}
			foreach (var r in routines.Where(r => r.at <= Time.time).ToArray())
			{
				routines.Remove(r);
				step(r.e);
			}
			update("LateUpdate");
			Object[] d = doomed.ToArray();
			doomed.Clear();
			foreach (Object o in d) if (!o.destroyed) o.destroy();
		}

		static void update(string m)
		{
			foreach (Component c in all.Where(c => c.gameObject.activeSelf && !(c is Behaviour b && !b.enabled) && !fresh.Contains(c)).ToArray())
				if (!c.destroyed) call(c, m);
		}

		internal static void step(IEnumerator e)
		{
			if (e.MoveNext()) routines.Add((e, Time.time + Time.deltaTime));
		}

		/// <summary>Calls a parameterless method by name, private ones and those of base classes included.</summary>
		internal static void call(object o, string m)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo mi = t.GetMethod(m, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (mi != null)
				{
					mi.Invoke(o, null);
					return;
				}
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 one = new Vector3(1, 1, 1);

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
	}

	public static class Random
	{
		static System.Random r = new System.Random();
		public static float Range(float a, float b) { return a + (float)r.NextDouble() * (b - a); }
	}

	/// <summary>
	/// deltaTime is fixed here, while Unity measures each frame.
	/// </summary>
	public static class Time { public static float time, deltaTime = 1 / 32f; }

	public static class Debug
	{
		public static bool isDebugBuild;
		public static void Log(object m) { Console.WriteLine(m); }
		public static void LogWarning(object m) { Console.WriteLine(m); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	/// <summary>Kept in a file in the current folder, so saved values outlast the program.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> d;

		static Dictionary<string, int> prefs
		{
			get { return d ??= File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(a => a[0], a => int.Parse(a[1])) : new Dictionary<string, int>(); }
		}

		public static int GetInt(string k, int byDefault = 0) { return prefs.TryGetValue(k, out int v) ? v : byDefault; }
		public static void SetInt(string k, int v) { prefs[k] = v; }
		public static void DeleteKey(string k) { prefs.Remove(k); }
		public static void DeleteAll() { prefs.Clear(); }
		public static void Save() { File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value)); }
	}

	public class ParticleSystem : Component { public float emissionRate; }

	public class AudioClip : Object { }

	/// <summary>Stands in for the speaker: a played clip is logged by name.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { PlayOneShot(clip); }
		public void PlayOneShot(AudioClip c) { Debug.Log("Audio: " + c.name); }
	}

	public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

	public class ContextMenuAttribute : Attribute { public ContextMenuAttribute(string item) { } }
}

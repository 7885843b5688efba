// A plain stand-in for the Unity engine, not the engine: the members that the game calls, a list of
// scene objects, a fixed physics step (mass 1, one Euler step) and the loop that loads and steps the
// scene that the host builds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

		/// <summary>
		/// Removes a GameObject at once and ignores components, unlike Unity, which also destroys
		/// components and does so at the end of the frame.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (o is GameObject g && !g.destroyed)
			{
				g.destroyed = true;
				Engine.objects.Remove(g);
			}
		}

		public static void DontDestroyOnLoad(Object o) { ((GameObject)o).kept = true; }

		/// <summary>
		/// The clone is always active and gets Awake but no Start, and rotation is ignored. Unity
		/// keeps the original's inactive state, gives an inactive clone no Awake, and calls Start
		/// before the first Update.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject from = original as GameObject;
			GameObject copy = new GameObject(from.name + "(Clone)");
			copy.transform.position = position;
			foreach (Component c in from.components)
			{
				Component made = (Component)c.MemberwiseClone();
				made.gameObject = copy;
				copy.components.Add(made);
			}
			foreach (Component c in copy.components) Engine.call(c, "Awake");
			return copy as T;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, kept;
		public readonly Transform transform = new Transform();

		public GameObject(string name)
		{
			this.name = name;
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		public static GameObject Find(string name) { return Engine.objects.Find(o => o.active && o.name == name); }

		public T GetComponent<T>() { foreach (Component c in components) if (c is T t) return t; return default; }

		/// <summary>
		/// Searches only this object, unlike Unity, which also searches its children.
		/// </summary>
		public T GetComponentInChildren<T>() { return GetComponent<T>(); }

		/// <summary>
		/// Awake is not called here but waits for the next Engine.Load, unlike Unity, which calls
		/// it at once on an active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public void SetActive(bool value) { active = value; }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		// Runs the routine to its first yield now; the engine resumes it on later steps.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) Engine.routines.Add((this, routine));
		}
	}

	public class Transform : Component
	{
		public Vector3 position, eulerAngles;
		float angle { get { return eulerAngles.z * MathF.PI / 180f; } }
		public Vector3 up { get { return new Vector3(-MathF.Sin(angle), MathF.Cos(angle), 0f); } }
		public Vector3 right { get { return new Vector3(MathF.Cos(angle), MathF.Sin(angle), 0f); } }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude { get { return MathF.Sqrt(x * x + y * y); } }
		public static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		Vector2 force;
		float torque, angularVelocity;

		public void AddForce(Vector2 f) { force = force + f; }
		public void AddTorque(float t) { torque += t; }

		/// <summary>
		/// No gravity or drag, unlike Unity's default Rigidbody2D, which falls with gravity scale
		/// 1.
		/// </summary>
		internal void step()
		{
			velocity = velocity + force * Time.deltaTime;
			angularVelocity += torque * Time.deltaTime;
			transform.position = transform.position + (Vector3)(velocity * Time.deltaTime);
			transform.eulerAngles = new Vector3(0f, 0f, transform.eulerAngles.z + angularVelocity * Time.deltaTime);
			force = new Vector2(0f, 0f);
			torque = 0f;
		}
	}

	public static class Time
	{
		public static float deltaTime = 0.02f;
	}

	public enum KeyCode { LeftArrow, RightArrow, Space, D }

	public static class Input
	{
		// The keys that the host holds down.
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
	}

	public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory for the process only, unlike Unity, which saves prefs to disk.
		/// </summary>
		static readonly Dictionary<string, object> saved = new Dictionary<string, object>();
		public static float GetFloat(string key) { return saved.TryGetValue(key, out object v) && v is float f ? f : 0f; }
		public static int GetInt(string key) { return saved.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetFloat(string key, float value) { saved[key] = value; }
		public static void SetInt(string key, int value) { saved[key] = value; }
		public static void DeleteAll() { saved.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();
		public static int Range(int min, int max) { return source.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("sound " + clip.name); }
	}

	// Animations are not drawn here.
	public class Animator : Component
	{
		public void SetInteger(string name, int value) { }
		public void SetBool(string name, bool value) { }
	}

	public class SpriteRenderer : Component
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	// Real time here is the engine's clock, which each step moves on by one fixed step.
	public class WaitForSecondsRealtime
	{
		internal readonly float until;
		public WaitForSecondsRealtime(float seconds) { until = Engine.clock + seconds; }
	}

	// The engine's loop: a load runs the host's builder, then Awake and Start on the new components;
	// a step runs FixedUpdate, the physics step, Update, the coroutines that are due and LateUpdate.
	// A load asked for within a frame (a step or a press) happens at the frame's end, and a
	// coroutine ends with its object.
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		public static Action<string> builder;
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
		internal static float clock;
		internal static string scene, pending;
		static bool inFrame;

		public static void Load(string name)
		{
			foreach (GameObject o in objects.ToArray()) if (!o.kept) Object.Destroy(o);
			scene = name;
			builder(name);
			List<Component> fresh = live().FindAll(c => !c.awoken);
			foreach (Component c in fresh)
			{
				c.awoken = true;
				call(c, "Awake");
			}
			foreach (Component c in fresh) if (c.gameObject) call(c, "Start");
		}

		public static void Frame(Action act)
		{
			inFrame = true;
			try { act(); } finally { inFrame = false; }
			if (pending != null)
			{
				string name = pending;
				pending = null;
				Load(name);
			}
		}

		public static void Step()
		{
			Frame(() => {
				each("FixedUpdate");
				foreach (Component c in live()) if (c is Rigidbody2D rb) rb.step();
				clock += Time.deltaTime;
				each("Update");
				routines.RemoveAll(r => !r.owner.gameObject);
				foreach (var r in routines.ToArray())
				{
					if (r.routine.Current is WaitForSecondsRealtime wait && clock < wait.until) continue;
					if (!r.routine.MoveNext()) routines.Remove(r);
				}
				each("LateUpdate");
			});
		}

		internal static void LoadLater(string name)
		{
			if (inFrame) pending = name; else Load(name);
		}

		static List<Component> live()
		{
			List<Component> all = new List<Component>();
			foreach (GameObject o in objects) if (o.active) all.AddRange(o.components);
			return all;
		}

		static void each(string method)
		{
			foreach (Component c in live()) if (c.gameObject && c.gameObject.active) call(c, method);
		}

		/// <summary>
		/// An exception from a game method is rethrown and ends the step, unlike Unity, which logs
		/// it and keeps running other scripts.
		/// </summary>
		internal static void call(Component c, string method)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { m?.Invoke(c, null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
	}
}

// Stand-in for the Unity engine (UnityEngine): a plain replacement that lets the game's scripts run
// under .NET. It holds only what the scripts call, plus the host's side (new GameObject, AddComponent,
// parenting, SendMessage and Engine.Step). There is no rendering, physics or navmesh: frames are a
// fixed 0.02 s, trigger messages are sent by the host, a NavMeshAgent walks straight to its
// destination, and a Transform's position is its own, not moved with its parent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		internal virtual bool alive => !destroyed;

		public static implicit operator bool(Object o) => (object)o != null && o.alive;

		/// <summary>
		/// Destroys at once, and a GameObject takes its children with it, unlike Unity, which
		/// defers destruction to the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) => obj.Kill();

		internal virtual void Kill() => destroyed = true;

		/// <summary>A new object named after the original, at that place. Components are not copied.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.SetActive(source.activeSelf);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();

		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			scene.Add(this);
		}

		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only sets the flag and calls no OnEnable or OnDisable, unlike Unity, which calls them
		/// when activation changes.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public bool CompareTag(string tag) => this.tag == tag;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

		/// <summary>Calls the named method on each behaviour of an active object, private ones included.</summary>
		public void SendMessage(string methodName, object value)
		{
			// When no behaviour has the method nothing happens, where Unity by default logs an
			// error for a message with no receiver.
			if (activeInHierarchy)
				foreach (var behaviour in components.OfType<Behaviour>().ToArray())
					behaviour.Send(methodName, value);
		}

		internal override void Kill()
		{
			base.Kill();
			scene.Remove(this);
			foreach (Transform child in transform)
				child.gameObject.Kill();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		internal override bool alive => !destroyed && gameObject.alive;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal MethodInfo Find(string methodName) =>
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

		internal void Send(string methodName, object value = null)
		{
			var method = Find(methodName);
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool awake, started;

		/// <summary>Enabling an awake behaviour again calls its OnEnable.</summary>
		public bool enabled
		{
			get => on;
			set
			{
				bool again = value && !on && awake && gameObject.activeInHierarchy;
				on = value;
				if (again)
					Send("OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public string name; public int frame; public double at, realAt; }
		internal class Repeat { public MonoBehaviour owner; public string name; public double next; public float rate; }
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Repeat> repeats = new List<Repeat>();

		/// <summary>Runs up to the first yield now; the engine resumes it on later frames.</summary>
		public void StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);

		void StartCoroutine(IEnumerator routine, string name)
		{
			var started = new Routine { owner = this, body = routine, name = name };
			routines.Add(started);
			Engine.Resume(started);
		}

		public void StartCoroutine(string methodName) => StartCoroutine(methodName, null);

		public void StartCoroutine(string methodName, object value)
		{
			var method = Find(methodName);
			var parameters = method.GetParameters();
			StartCoroutine((IEnumerator)method.Invoke(this, parameters.Length == 0 ? null : new[] { Convert.ChangeType(value, parameters[0].ParameterType) }), methodName);
		}

		public void StopCoroutine(string methodName) => routines.RemoveAll(r => r.owner == this && r.name == methodName);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			repeats.Add(new Repeat { owner = this, name = methodName, next = Engine.now + time, rate = repeatRate });

		public void CancelInvoke(string methodName) => repeats.RemoveAll(r => r.owner == this && r.name == methodName);

		public static void print(object message) => Debug.Log(message);
	}

	/// <summary>The host's clock: runs whole frames of 0.02 s, scaled by Time.timeScale.</summary>
	public static class Engine
	{
		internal static int frame;
		internal static double now, realNow;

		public static void Step(float seconds)
		{
			for (int frames = (int)Math.Round(seconds / 0.02); frames > 0; frames--)
				Frame();
		}

		static void Frame()
		{
			frame++;
			double delta = 0.02 * Time.timeScale;
			Time.deltaTime = (float)delta;
			now += delta;
			realNow += 0.02;
			foreach (var b in Live(false).Where(b => !b.awake))
			{
				b.awake = true;
				b.Send("Awake");
				if (b.enabled)
					b.Send("OnEnable");
			}
			foreach (var b in Live(true).Where(b => !b.started))
			{
				b.started = true;
				b.Send("Start");
			}
			foreach (var b in Live(true))
				b.Send("FixedUpdate");
			foreach (var b in Live(true))
				b.Send("Update");
			foreach (var r in MonoBehaviour.routines.ToArray())
				if (r.frame < frame && now >= r.at - 1e-6 && realNow >= r.realAt - 1e-6)
					Resume(r);
			foreach (var r in MonoBehaviour.repeats.ToArray())
				if (!r.owner)
					MonoBehaviour.repeats.Remove(r);
				else if (MonoBehaviour.repeats.Contains(r) && now >= r.next - 1e-6)
				{
					r.next += r.rate;
					r.owner.Send(r.name);
				}
			foreach (var b in Live(true))
				b.Send("LateUpdate");
		}

		static IEnumerable<Behaviour> Live(bool enabledOnly)
		{
			foreach (var g in GameObject.scene.ToArray())
				foreach (var b in g.components.OfType<Behaviour>().ToArray())
					if (b && g.activeInHierarchy && (b.enabled || !enabledOnly))
						yield return b;
		}

		/// <summary>A coroutine stops with its object; otherwise it waits a frame, or its scaled or real seconds.</summary>
		internal static void Resume(MonoBehaviour.Routine r)
		{
			if (!r.owner || !r.owner.gameObject.activeInHierarchy || !r.body.MoveNext())
			{
				MonoBehaviour.routines.Remove(r);
				return;
			}
			r.frame = frame;
			r.at = r.body.Current is WaitForSeconds wait ? now + wait.seconds : 0;
			r.realAt = r.body.Current is WaitForSecondsRealtime real ? realNow + real.seconds : 0;
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		internal Quaternion rotation = Quaternion.identity;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

		public void Rotate(float xAngle, float yAngle, float zAngle) => rotation *= Quaternion.Euler(xAngle, yAngle, zAngle);

		/// <summary>Turns the forward axis toward the target, keeping the world up.</summary>
		public void LookAt(Transform target)
		{
			var d = target.position - position;
			rotation = Quaternion.Euler(-Mathf.Degrees(Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z))), Mathf.Degrees(Math.Atan2(d.x, d.z)), 0);
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3(0, 0, 1);
		internal float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	/// <summary>Unity's rotations: Euler angles in degrees, applied z, then x, then y.</summary>
	public struct Quaternion
	{
		internal float x, y, z, w;

		internal Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		internal Vector3 eulerAngles => new Vector3(
			Mathf.Degrees(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
			Mathf.Degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
			Mathf.Degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var p = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(p.x, p.y, p.z);
		}
	}

	public static class Mathf
	{
		internal static float Degrees(double radians) => (float)Repeat(radians * 180 / Math.PI, 360);

		static double Repeat(double t, double length) => t - Math.Floor(t / length) * length;

		static float Clamp01(float t) => Math.Clamp(t, 0, 1);

		public static float PingPong(float t, float length) => length - (float)Math.Abs(Repeat(t, length * 2) - length);

		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

		public static float LerpAngle(float a, float b, float t)
		{
			float delta = (float)Repeat(b - a, 360);
			return a + (delta > 180 ? delta - 360 : delta) * Clamp01(t);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time => (float)Engine.now;
	}

	public struct Color
	{
		public float r, g, b, a;

		internal Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);

		public static Color Lerp(Color a, Color b, float t) =>
			new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t));
	}

	/// <summary>Saved progress, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value) => ints[key] = value;

		/// <summary>The host's side: a fresh install, with nothing saved.</summary>
		public static void DeleteAll() => ints.Clear();
	}

	public static class Application
	{
		public static int loadedLevel { get; private set; }

		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

		/// <summary>Unloads the current scene, destroying every object; the host then builds scene index.</summary>
		public static void LoadLevel(int index)
		{
			foreach (var g in GameObject.scene.ToArray())
				g.Kill();
			loadedLevel = index;
			Debug.Log("LoadLevel " + index);
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class WaitForSecondsRealtime
	{
		internal readonly float seconds;

		public WaitForSecondsRealtime(float seconds) => this.seconds = seconds;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class AudioClip : Object { }

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public void Play() => Debug.Log(gameObject.name + " plays its sound");

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Debug.Log("One shot audio plays " + clip.name);
	}

	public class Animation : Behaviour
	{
		public void Play() => Debug.Log(gameObject.name + " plays its animation");
	}

	/// <summary>Walks straight toward its destination at its speed, in place of a navmesh path.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed;
		public float stoppingDistance;
		internal Vector3? destination;

		public float remainingDistance => destination.HasValue ? (destination.Value - transform.position).magnitude : float.PositiveInfinity;

		/// <summary>
		/// stoppingDistance is ignored here: the agent walks right onto its destination, where a
		/// Unity agent stops that distance short of it.
		/// </summary>
		void Update()
		{
			float left = remainingDistance;
			if (destination.HasValue && left > 0)
				transform.position += (destination.Value - transform.position) * (Math.Min(speed * Time.deltaTime, left) / left);
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Color color;
	}

	public class Text : Component
	{
		public string text;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}
}

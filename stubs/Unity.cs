// Stands in for the Unity engine: objects, components and a fixed frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public record struct Vector3(float x, float y, float z)
	{
		public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		public static Vector3 MoveTowards(Vector3 a, Vector3 b, float step) { float d = Distance(a, b); return d <= step ? b : Lerp(a, b, step / d); }
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	// Holds Euler angles in place of a real rotation.
	public record struct Quaternion(Vector3 eulerAngles);

	public class GameObject
	{
		public string name;
		public bool activeSelf = true;
		public readonly Transform transform;
		readonly List<Component> components = new();
		public GameObject(string name) { this.name = name; transform = new Transform { gameObject = this }; }
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			// Here Awake waits for the next frame's loop; Unity calls it during AddComponent when
			// the object is active.
			if (c is Behaviour b) Engine.behaviours.Add(b);
			return c;
		}
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		readonly List<Transform> children = new();
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation.eulerAngles = value; }
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Only records the child: its position stays in world coordinates and does not follow the
		/// parent, unlike Unity.
		/// </summary>
		public void SetParent(Transform parent) => parent?.children.Add(this);
	}

	public class Behaviour : Component { public bool enabled = true; internal bool awoken, started; }

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) => Engine.Step(routine);
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.GetValueOrDefault(name);
	}

	public record WaitForSeconds(float seconds);

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public static class Time
	{
		/// <summary>
		/// A fixed 1/32 s per frame, where Unity measures each frame.
		/// </summary>
		public static float deltaTime => 1 / 32f;
		public static float time { get; internal set; }
	}

	// Each frame: Awake once an object is active, Start before a behaviour's first Update,
	// Update for started, enabled behaviours on active objects, then the due coroutines.
	public static class Engine
	{
		internal static readonly List<Behaviour> behaviours = new();
		static readonly List<(IEnumerator routine, float until)> routines = new();

		public static void Clear() { behaviours.Clear(); routines.Clear(); Time.time = 0; }

		public static void Run(float seconds)
		{
			for (int n = (int)MathF.Round(seconds / Time.deltaTime); n > 0; n--)
			{
				Time.time += Time.deltaTime;
				Call("Awake", b => !b.awoken && (b.awoken = true));
				Call("Start", b => b.enabled && !b.started && (b.started = true));
				Call("Update", b => b.enabled && b.started);
				foreach (var r in routines.ToArray())
					if (Time.time >= r.until) { routines.Remove(r); Step(r.routine); }
			}
		}

		internal static void Step(IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
		}

		static void Call(string method, Func<Behaviour, bool> when)
		{
			foreach (var b in behaviours.ToArray())
				if (b.gameObject.activeSelf && when(b))
					b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text; }
}

namespace UnityEngine.AI
{
	// Drives its object straight at the destination.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3 destination;
		bool stopped;
		public float remainingDistance => Vector3.Distance(transform.position, destination);
		public void SetDestination(Vector3 target) => destination = target;
		public void Stop() => stopped = true;
		public void Resume() => stopped = false;
		void Update()
		{
			if (!stopped) transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
		}
	}
}

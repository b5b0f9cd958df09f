// A stand-in for the Unity engine: only what the scripts, the example and the tests call, and
// Engine.Step, which plays one frame as Unity's player loop does.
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
		public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;
		public static void Destroy(Object obj, float t = 0f) => Engine.doomed.Add((obj, Engine.time + t));
		public static void DontDestroyOnLoad(Object target) { }
		public static Object FindObjectOfType(Type type) =>
			Engine.objects.Where(g => g && g.activeSelf).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		/// <summary>
		/// Unlike Unity, which copies the original's components, children and active state, this
		/// clone is an empty active object with its name, tag and position; rotation is ignored.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
			clone.transform.position = position;
			return clone;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform;
		internal List<Component> components = new();
		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		/// <summary>
		/// Only the flag changes; Unity also calls OnEnable or OnDisable and stops the object's
		/// coroutines.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(g => g && g.activeSelf && g.tag == tag);
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public void SendMessage(string methodName, object value)
		{
			foreach (Component component in components.ToArray())
				Engine.Call(component, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class Collider : Behaviour { }

	public class BoxCollider : Collider { }

	public class CharacterController : Collider
	{
		public void Move(Vector3 motion) => transform.position += motion;
	}

	public class Animator : Behaviour
	{
		public string state;
		public void Play(string stateName) => state = stateName;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
		public static void print(object message) => Console.WriteLine(message);
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 down => new Vector3(0f, -1f, 0f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public struct Quaternion { }

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		// Rotation stays plain: nothing is drawn.
		public Vector3 TransformDirection(Vector3 direction) => direction;
		public void LookAt(Vector3 worldPosition) { }
		/// <summary>
		/// Empty here; Unity's RotateAround also moves the position around the point.
		/// </summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle) { }
	}

	public static class Time { public static float deltaTime, unscaledDeltaTime, timeScale = 1f; }

	public static class Mathf { public static int FloorToInt(float f) => (int)MathF.Floor(f); }

	public static class PlayerPrefs
	{
		/// <summary>
		/// Held in memory and cleared by Reset, where Unity keeps them between runs.
		/// </summary>
		internal static Dictionary<string, int> ints = new();
		public static int GetInt(string key, int defaultValue = 0) => ints.GetValueOrDefault(key, defaultValue);
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	// The engine's part, static: Reset empties the scene, Step plays one frame.
	public static class Engine
	{
		internal static List<GameObject> objects = new();
		internal static List<(Object obj, double due)> doomed = new();
		static List<(MonoBehaviour owner, IEnumerator routine, double due)> routines = new();
		internal static double time; // scaled game time
		public static void Reset()
		{
			objects.Clear(); doomed.Clear(); routines.Clear(); PlayerPrefs.ints.Clear();
			time = 0;
			Time.timeScale = 1f;
		}

		public static void Step(float seconds)
		{
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			foreach (MonoBehaviour script in objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
			{
				// enabled is not checked, so disabled scripts still get Start and Update, unlike
				// Unity.
				if (!script || !script.gameObject.activeSelf)
					continue;
				if (!script.started)
				{
					script.started = true;
					Call(script, "Start");
				}
				Call(script, "Update");
			}
			foreach (var r in routines.FindAll(r => r.due <= time))
			{
				routines.Remove(r);
				if (r.owner)
					Resume(r.owner, r.routine);
			}
			foreach (var d in doomed.FindAll(d => d.due <= time))
			{
				doomed.Remove(d);
				d.obj.destroyed = true;
				(d.obj as GameObject)?.components.ForEach(c => { c.destroyed = true; Call(c, "OnDestroy"); });
			}
		}

		// Runs a coroutine to its next yield.
		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
		}

		internal static void Call(object target, string method, params object[] args) =>
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1f;
		public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
	}

	public class Text : Behaviour { public string text; }

	public class Button : Behaviour { public bool interactable = true; }
}

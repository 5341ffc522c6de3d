// Stand-in for the Unity engine (see README): objects, scripts and frames, with no rendering or physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object obj) { return obj != null && !obj.destroyed; }
		/// <summary>
		/// Removes the object at once, children included, unlike Unity, which delays destruction
		/// until after the current frame's updates.
		/// </summary>
		public static void Destroy(Object obj) { Engine.Remove(obj); }
		public static void DestroyObject(Object obj) { Engine.Remove(obj); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectsOfType(typeof(T)).FirstOrDefault(); }

		public static Object[] FindObjectsOfType(Type type)
		{
			Object[] found = Engine.Active().SelectMany(g => g.components.Prepend<Object>(g)).Where(type.IsInstanceOfType).ToArray();
			Object[] typed = (Object[])Array.CreateInstance(type, found.Length);
			found.CopyTo(typed, 0);
			return typed;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>Host: the new object joins the scene, active.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// <summary>
		/// No OnEnable or OnDisable is called, unlike Unity; turning an object on only runs Awake
		/// for scripts not yet awoken.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; Engine.Wake(); }

		public void SetActiveRecursively(bool state)
		{
			SetActive(state);
			foreach (Transform child in transform.children.ToList())
				child.gameObject.SetActiveRecursively(state);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>Host: Awake runs now if the object is active, else when it first becomes active.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			Engine.Wake();
			return component;
		}

		/// <summary>Host: calls the named method, public or private, on each script of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method that no script has is skipped silently, unlike Unity, whose default options
			// log an error when no receiver is found.
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(script, methodName, value);
		}

		public static GameObject Find(string name) { return Engine.Active().FirstOrDefault(g => g.name == name); }
		public static GameObject FindWithTag(string tag) { return Engine.Active().FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Active().Where(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Host: the world pose stays as it is.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		/// <summary>
		/// There is no localScale here, so position and rotation ignore scale, which Unity's
		/// transforms also apply.
		/// </summary>
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }

		public void DetachChildren()
		{
			foreach (Transform child in children.ToList())
				child.parent = null;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		/// <summary>
		/// Returns nothing, unlike Unity, whose StartCoroutine returns a Coroutine that can be
		/// yielded or stopped.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(new Engine.Pending { script = this, routine = routine }); }
		public void Invoke(string methodName, float time) { Engine.Wait(new Engine.Pending { script = this, method = methodName }, time); }
		public static void print(object message) { Console.WriteLine(message); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Host: the scene, and the calls that play a frame and clear everything.</summary>
	public static class Engine
	{
		internal class Pending { public MonoBehaviour script; public IEnumerator routine; public string method; public double due; public int frame; }

		internal static List<GameObject> objects = new List<GameObject>();
		static List<Pending> pending = new List<Pending>();
		static double clock;
		static int frame;

		/// <summary>Plays one frame of the given length: Start, Update, due Invoke calls and coroutines, LateUpdate.</summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			frame++;
			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour script in scripts)
				if (!script.started && Live(script)) { script.started = true; Call(script, "Start"); }
			foreach (MonoBehaviour script in scripts)
				if (script.started && Live(script)) Call(script, "Update");
			foreach (Pending due in pending.ToList())
			{
				if (due.frame == frame || clock < due.due - 1e-5) continue;
				pending.Remove(due);
				if (!due.script) continue;
				if (due.routine != null) Resume(due);
				else Call(due.script, due.method);
			}
			foreach (MonoBehaviour script in Scripts())
				if (script.started && Live(script)) Call(script, "LateUpdate");
		}

		/// <summary>Clears the scene, the PlayerPrefs and the input; timeScale back to 1.</summary>
		public static void Reset()
		{
			objects.Clear();
			pending.Clear();
			PlayerPrefs.prefs.Clear();
			Input.touches = new Touch[0];
			Input.axes.Clear();
			Input.acceleration = Vector3.zero;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Terrain.activeTerrain = null;
			Application.loadedLevel = 0;
			clock = 0;
			frame = 0;
		}

		internal static List<GameObject> Active() { return objects.Where(g => g.activeInHierarchy).ToList(); }
		static List<MonoBehaviour> Scripts() { return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }
		static bool Live(MonoBehaviour script) { return script && script.gameObject.activeInHierarchy; }

		internal static void Wake()
		{
			foreach (MonoBehaviour script in Scripts())
				if (!script.awoken) { script.awoken = true; Call(script, "Awake"); }
		}

		internal static void Call(MonoBehaviour script, string methodName, object value = null)
		{
			MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		internal static void Wait(Pending next, float seconds)
		{
			next.due = clock + seconds;
			next.frame = frame;
			pending.Add(next);
		}

		internal static void Resume(Pending step)
		{
			if (step.routine.MoveNext())
				Wait(step, (step.routine.Current as WaitForSeconds)?.seconds ?? 0);
		}

		internal static void Remove(Object obj)
		{
			obj.destroyed = true;
			if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject gameObject = (GameObject)obj;
			foreach (Transform child in gameObject.transform.children.ToList())
				Remove(child.gameObject);
			gameObject.transform.parent?.children.Remove(gameObject.transform);
			gameObject.components.ForEach(c => c.destroyed = true);
			objects.Remove(gameObject);
		}
	}
}

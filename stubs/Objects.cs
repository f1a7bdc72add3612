// Stand-in for the Unity engine's objects, components and frame loop: a plain scene of GameObjects
// that the host steps one frame at a time. Nothing is rendered or simulated.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private static int _lastId;

		private int _id = ++_lastId;

		internal bool _destroyed;

		public virtual string name { get; set; }

		public int GetInstanceID() => _id;

		public static implicit operator bool(Object obj) => obj != null && !obj._destroyed;

		public static void Destroy(Object obj)
		{
			if (obj == null)
			{
				return;
			}
			// Marks the object dead at once, so it tests false straight away; Unity defers
			// destruction to the end of the frame and also destroys child GameObjects.
			obj._destroyed = true;
			if (obj is GameObject gameObject)
			{
				gameObject._components.ForEach(component => component._destroyed = true);
			}
		}

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be cloned here, since any other Object fails the cast, and
			// cloned components get no Awake call; Unity clones any Object and wakes the copies.
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)") { layer = source.layer };
			copy.transform = (Transform)source.transform.Copy(copy);
			source._components.ForEach(component => copy._components.Add((Component)component.Copy(copy)));
			return copy;
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> found = new List<T>();
			GameObject._scene.ForEach(gameObject => found.AddRange(gameObject._components.FindAll(c => c is T && c).ConvertAll(c => (T)c)));
			return found.ToArray();
		}

		private Object Copy(GameObject owner)
		{
			Object copy = (Object)MemberwiseClone();
			copy._id = ++_lastId;
			((Component)copy).gameObject = owner;
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> _scene = new List<GameObject>();

		internal readonly List<Component> _components = new List<Component>();

		public int layer;

		public Transform transform { get; internal set; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			_scene.Add(this);
		}

		public static GameObject Find(string name) => _scene.Find(gameObject => gameObject && gameObject.name == name);

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			_components.Add(component);
			EngineLoop.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component => (T)_components.Find(c => c is T && c);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _started;
	}

	public class Transform : Component
	{
		public Vector3 position;

		public Quaternion rotation = Quaternion.identity;

		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent;

		/// <summary>
		/// The parent is ignored here, unlike Unity, whose matrix and inverse include every parent.
		/// </summary>
		public Matrix4x4 localToWorldMatrix => Matrix4x4.TRS(position, rotation, localScale);

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w) * (point - position);
			return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
		}
	}

	/// <summary>
	/// The engine's player loop, driven by the host: one call to Frame runs one frame.
	/// </summary>
	public static class EngineLoop
	{
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Graphics.drawCalls.Clear();
			foreach (GameObject gameObject in GameObject._scene.ToArray())
			{
				foreach (Component component in gameObject._components.ToArray())
				{
					if (component is MonoBehaviour behaviour && behaviour && behaviour.enabled)
					{
						if (!behaviour._started)
						{
							behaviour._started = true;
							Call(behaviour, "Start");
						}
						Call(behaviour, "Update");
					}
				}
			}
			GameObject._scene.RemoveAll(gameObject => !gameObject);
		}

		/// <summary>
		/// Destroys everything in the scene, so the next scene starts empty.
		/// </summary>
		public static void Clear()
		{
			GameObject._scene.ForEach(Object.Destroy);
			GameObject._scene.Clear();
		}

		internal static void Call(object target, string method)
		{
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message) => System.Console.WriteLine(message);

		public static void LogWarning(object message) => System.Console.WriteLine(message);
	}

	public static class Input
	{
		public static Vector3 mousePosition;

		/// <summary>
		/// Whether the left mouse button is down; set by the host.
		/// </summary>
		public static bool leftButton;

		/// <summary>
		/// Only button 0 can read true here; Unity also reports the other buttons.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && leftButton;
	}
}

// Stand-in for Unity's engine (UnityEngine): objects, components and the host's frame loop, with only
// the members that the project calls. Not Unity's code: written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		/// <summary>Clones a game object with its children and components; references that led inside
		/// the original lead to the clone's parts.</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			var map = new Dictionary<object, object>();
			GameObject clone = Clone((GameObject)(object)original, map);
			clone.name = original.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>())
			{
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(c);
						if (value != null && map.TryGetValue(value, out object cloned))
						{
							f.SetValue(c, cloned);
						}
					}
				}
			}
			return (T)(object)clone;
		}

		static GameObject Clone(GameObject original, Dictionary<object, object> map)
		{
			var go = new GameObject(original.name);
			go.SetActive(original.activeSelf);
			map[original] = go;
			map[original.transform] = go.transform;
			go.transform.position = original.transform.position;
			go.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Skip(1))
			{
				var copy = (Component)c.MemberwiseClone();
				copy.gameObject = go;
				copy.awoken = copy.started = false;
				go.components.Add(copy);
				Host.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in original.transform.children)
			{
				Clone(child.gameObject, map).transform.parent = go.transform;
			}
			return go;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		}
	}

	public enum SendMessageOptions { DontRequireReceiver }

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			Host.components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() =>
			components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

		/// <summary>Calls the method of that name, private ones too, on every component here.</summary>
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			foreach (Component c in components.ToArray())
			{
				Host.Call(c, methodName);
			}
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		/// <summary>Runs to the first yield now; each later step runs one frame after the last.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				Host.coroutines.Add((routine, Host.frame));
			}
		}
	}

	/// <summary>World position and local scale; a child keeps its offset from its parent.</summary>
	public class Transform : Component
	{
		Vector3 localPosition;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void Translate(float x, float y, float z)
		{
			position += new Vector3(x, y, z);
		}
	}

	/// <summary>The host's part, which Unity does: steps frames, feeds input, sends messages.</summary>
	public static class Host
	{
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<(IEnumerator routine, int frame)> coroutines = new List<(IEnumerator, int)>();
		internal static int frame;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Awake, then Start, for components of active objects not yet woken or started, in the
		/// order they were added; then Update and FixedUpdate; then the coroutines.</summary>
		public static void Frame()
		{
			frame++;
			Input.NextFrame();
			Component[] all = components.ToArray();
			foreach (Component c in all.Where(c => !c.awoken && c.gameObject.activeInHierarchy))
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			foreach (Component c in all.Where(c => c.awoken && !c.started && c.gameObject.activeInHierarchy))
			{
				c.started = true;
				Call(c, "Start");
			}
			foreach (string message in new[] { "Update", "FixedUpdate" })
			{
				foreach (Component c in all.Where(c => c.started && c.gameObject.activeInHierarchy))
				{
					Call(c, message);
				}
			}
			var due = coroutines.Where(c => c.frame < frame).ToList();
			coroutines.RemoveAll(c => c.frame < frame);
			foreach (var c in due.Where(c => c.routine.MoveNext()))
			{
				coroutines.Add((c.routine, frame));
			}
		}

		public static void PressKey(KeyCode key) => Input.pendingKeys.Add(key);

		public static void Touch(Vector2 position) =>
			Input.pendingTouches.Add(new Touch { position = position, phase = TouchPhase.Began, fingerId = Input.pendingTouches.Count });

		/// <summary>Sends a message, such as OnApplicationPause, to every component.</summary>
		public static void SendToAll(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
			{
				Call(c, methodName, value);
			}
		}

		/// <summary>Calls a method by name, private ones too, as Unity sends messages; an exception is
		/// logged, as Unity's console does, and the game goes on.</summary>
		internal static void Call(Component c, string name, params object[] args)
		{
			if (!methods.TryGetValue((c.GetType(), name), out MethodInfo method))
			{
				for (Type t = c.GetType(); method == null && t != typeof(Component); t = t.BaseType)
				{
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
				}
				methods[(c.GetType(), name)] = method;
			}
			try
			{
				method?.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}
	}
}

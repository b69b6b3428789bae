// Stand-in for the Unity engine (namespace UnityEngine): only the members that the game's scripts
// and the start call, with the engine rules that the scripts rely on. No rendering and no art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using Newtonsoft.Json;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Clones the whole hierarchy of original, points references inside it at the clones and
		// runs Awake on the clone before it returns.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool loading = Engine.loading;
			Engine.loading = true;
			GameObject copy = source.clone(null, map);
			foreach (Object made in map.Values)
			{
				for (Type type = made.GetType(); made is Component && type != typeof(Component); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (field.GetValue(made) is Object value && map.ContainsKey(value))
						{
							field.SetValue(made, map[value]);
						}
					}
				}
			}
			copy.transform.position = position;
			Engine.loading = loading;
			copy.awake();
			return (T)map[original];
		}

		// Done at the end of the frame.
		public static void Destroy(Object obj)
		{
			// Unity's Destroy on a component removes only that component; this stub casts to
			// GameObject, so any other Object throws here.
			Engine.destroyed.Add((GameObject)obj);
		}
	}

	public class GameObject : Object
	{
		/// <summary>
		/// Any string is accepted as a tag here, whereas Unity throws when the tag is not defined
		/// in the project.
		/// </summary>
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.roots.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			awake();
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			awake();
			return component;
		}

		/// <summary>
		/// A message that no behaviour handles is dropped silently here; Unity's default
		/// RequireReceiver option logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
			{
				behaviour.send(methodName, value);
			}
		}

		/// <summary>
		/// Names are matched whole here, while in Unity a name containing '/' is read as a
		/// hierarchy path.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.active().FirstOrDefault(obj => obj.name == name);
		}

		/// <summary>
		/// An undefined tag gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.active().FirstOrDefault(obj => obj.tag == tag);
		}

		// This object and those below it; with activeOnly, an inactive object hides its children.
		internal IEnumerable<GameObject> tree(bool activeOnly)
		{
			if (activeOnly && !activeSelf)
			{
				yield break;
			}
			yield return this;
			foreach (Transform child in transform.children.ToList())
			{
				foreach (GameObject obj in child.gameObject.tree(activeOnly))
				{
					yield return obj;
				}
			}
		}

		// Runs Awake once on each behaviour that is now active in the hierarchy.
		internal void awake()
		{
			if (Engine.loading || !activeInHierarchy)
			{
				return;
			}
			foreach (GameObject obj in tree(true).ToList())
			{
				foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
				{
					behaviour.awoken = true;
					behaviour.send("Awake", null);
				}
			}
		}

		internal GameObject clone(Transform parent, Dictionary<Object, Object> map)
		{
			// The clone keeps the original's name; Unity's Instantiate appends "(Clone)", so
			// finding a clone by the prefab's name would fail there.
			GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (Component component in components.Where(c => c != transform))
			{
				Component made = component.copy(copy);
				copy.components.Add(made);
				map[component] = made;
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.clone(copy.transform, map);
			}
			return copy;
		}

		internal void remove()
		{
			if (transform.parent != null)
			{
				transform.parent.children.Remove(transform);
			}
			Engine.roots.Remove(this);
			foreach (GameObject obj in tree(false))
			{
				obj.destroyed = true;
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		// Sends the message to every active object from this one down.
		public void BroadcastMessage(string methodName, object parameter)
		{
			foreach (GameObject obj in gameObject.tree(true).ToList())
			{
				obj.SendMessage(methodName, parameter);
			}
		}

		internal virtual Component copy(GameObject owner)
		{
			Component made = (Component)MemberwiseClone();
			made.gameObject = owner;
			return made;
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		// Keeps the world position, as Unity does.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				Engine.roots.Remove(gameObject);
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				else
				{
					Engine.roots.Add(gameObject);
				}
				position = world;
				gameObject.awake();
			}
		}

		public Vector3 position
		{
			// World position is a plain sum of local positions; Unity also applies each parent's
			// rotation and scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			Engine.coroutines.Add(coroutine);
			coroutine.step();
			return coroutine;
		}

		public void StopCoroutine(Coroutine routine)
		{
			routine.stopped = true;
		}

		// Calls the method of that name, private ones too, with the value where it takes one.
		internal void send(string methodName, object value)
		{
			MethodInfo method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(m => m.Name == methodName && m.GetParameters().Length <= (value == null ? 0 : 1))
				.OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
			if (method != null)
			{
				Engine.safe(() => method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null));
			}
		}

		internal override Component copy(GameObject owner)
		{
			MonoBehaviour made = (MonoBehaviour)base.copy(owner);
			made.awoken = made.started = false;
			return made;
		}
	}

	public class Coroutine
	{
		private readonly MonoBehaviour owner;
		private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		private long wakeAt;
		private int frame;
		internal bool stopped;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal bool done
		{
			get { return stopped || stack.Count == 0 || owner.gameObject.destroyed; }
		}

		internal bool due
		{
			get { return frame < Engine.frameCount && Engine.now >= wakeAt; }
		}

		// Runs to the next yield: a nested IEnumerator runs at once, WaitForSeconds sets the time
		// to go on at, anything else (null, WWW) goes on next frame.
		internal void step()
		{
			frame = Engine.frameCount;
			wakeAt = 0;
			Engine.safe(() =>
			{
				while (stack.Count > 0)
				{
					if (!stack.Peek().MoveNext())
					{
						stack.Pop();
						continue;
					}
					object current = stack.Peek().Current;
					if (current is IEnumerator nested)
					{
						stack.Push(nested);
						continue;
					}
					if (current is WaitForSeconds wait)
					{
						wakeAt = Engine.now + (long)Math.Round(wait.seconds * 1000);
					}
					return;
				}
			}, () => stack.Clear());
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// The game clock has no time scale, so real time is game time.
	public class WaitForSecondsRealtime : WaitForSeconds
	{
		public WaitForSecondsRealtime(float time) : base(time)
		{
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity
		{
			get { return new Quaternion(); }
		}
	}

	// Only the alpha that DOFade changes.
	public struct Color
	{
		public float a;

		public static Color white
		{
			get { return new Color { a = 1 }; }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class JsonUtility
	{
		// A null leaves the field at its default, as Unity's JsonUtility does.
		public static T FromJson<T>(string json)
		{
			// Newtonsoft also fills public properties, which Unity's JsonUtility leaves untouched.
			return JsonConvert.DeserializeObject<T>(json, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
		}
	}

	// Kept for the life of the process.
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue)
		{
			return ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	// A named blank: there are no art files.
	public class Sprite : Object
	{
		public Sprite(string name)
		{
			this.name = name;
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class Texture2D : Object
	{
		private readonly byte[] data;

		internal Texture2D(byte[] data)
		{
			this.data = data;
		}

		public byte[] GetRawTextureData()
		{
			// This returns the downloaded file bytes unchanged; Unity's GetRawTextureData returns
			// decoded pixel data.
			return data;
		}
	}

	// Downloads file:// and http:// addresses when made; a coroutine that yields it goes on next frame.
	public class WWW
	{
		public readonly string error;
		private readonly byte[] data;

		public WWW(string url)
		{
			try
			{
				data = url.StartsWith("file://") ? File.ReadAllBytes(url.Substring(7)) : new HttpClient().GetByteArrayAsync(url).GetAwaiter().GetResult();
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public Texture2D texture
		{
			get { return data == null ? null : new Texture2D(data); }
		}
	}
}

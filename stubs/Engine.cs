// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, messages) and for the host side that Unity keeps to itself: loading a
// scene, waking its scripts, running frames and destroying objects at the end of a frame.
// It is not the game's logic; it holds only what the game's scripts ask of the engine.
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable CS0660, CS0661

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		internal Object Clone() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original)
		{
			// Only GameObjects can be copied here, and a Component throws InvalidCastException.
			// Unity's Instantiate also accepts a component and clones its object.
			GameObject go = (GameObject)original;
			return Engine.Copy(go, go.transform.localPosition, go.transform.localRotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Copy((GameObject)original, position, rotation);
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (obj != null)
				Engine.doomed.Add((GameObject)obj);
		}
	}

	public sealed class GameObject : Object
	{
		/// <summary>
		/// Any string is taken as a tag here, whereas Unity throws when a tag that is not defined
		/// is set.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		internal bool prefab;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform = new Transform();

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform.gameObject = this;
			components.Add(transform);
			Engine.scene.Add(this);
		}

		public static GameObject Find(string name) { return Engine.scene.Find(go => go.name == name); }

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.scene.Find(go => go.tag == tag); }

		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.scene.FindAll(go => go.tag == tag).ToArray(); }

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default(T);
		}

		public Component GetComponent(System.Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c));
		}

		// At run time the new script is woken at once; while a scene loads, the load wakes it.
		public Component AddComponent(System.Type type)
		{
			Component c = (Component)System.Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (!Engine.loading && !prefab)
				Engine.Wake(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Engine.Send(new List<GameObject> { this }, methodName, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			List<GameObject> targets = new List<GameObject>();
			Engine.Descendants(transform, targets);
			Engine.Send(targets, methodName, value, options);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			List<GameObject> targets = new List<GameObject>();
			for (Transform t = transform; t != null; t = t.parent)
				targets.Add(t.gameObject);
			Engine.Send(targets, methodName, value, options);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public Component GetComponent(System.Type type) { return gameObject.GetComponent(type); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.BroadcastMessage(methodName, value, options);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, null, options); }

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessageUpwards(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	// World position is the parent's position plus localPosition; the parents' rotation and scale
	// are not applied.
	public class Transform : Component
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		// Setting the parent keeps the world position.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if ((object)parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if ((object)value != null)
					value.children.Add(this);
				position = world;
			}
		}

		/// <summary>
		/// This matches direct children by exact name only, whereas Unity also takes a
		/// slash-separated path.
		/// </summary>
		public Transform FindChild(string name) { return children.Find(t => t.name == name); }

		public void LookAt(Vector3 worldPosition)
		{
			// This sets the local rotation to the shortest turn from forward, keeping no up vector
			// and ignoring the parent. Unity's LookAt sets the world rotation and keeps the up
			// direction.
			localRotation = Quaternion.FromToRotation(Vector3.forward, worldPosition - position);
		}
	}

	// The host's side: scenes are built by registered builders, then run frame by frame.
	public static class Engine
	{
		public static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		public static bool quit;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static bool loading;
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// A fresh host: no scene, time at zero, empty PlayerPrefs and input, the default screen.
		public static void Reset()
		{
			scene.Clear();
			doomed.Clear();
			quit = false;
			Time.time = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			PlayerPrefs.prefs.Clear();
			Input.touches = new Touch[0];
			Input.keysDown.Clear();
			Screen.width = 800;
			Screen.height = 480;
			Random.generator = new System.Random(1);
			Advertisements.Advertisement.result = Advertisements.ShowResult.Failed;
		}

		// Marks an object built by the scene builder as an asset: it is never found, woken or updated.
		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			scene.Remove(go);
			foreach (Transform child in go.transform.children)
				Prefab(child.gameObject);
			return go;
		}

		internal static void Load(string name)
		{
			foreach (GameObject go in scene.ToArray())
				if (go.transform.parent == null)
					Kill(go);
			doomed.Clear();
			Application.loadedLevelName = name;
			loading = true;
			scenes[name]();
			loading = false;
			foreach (GameObject go in scene.ToArray())
				foreach (Component c in go.components.ToArray())
					Wake(c);
		}

		// One frame of 1/30 s: Start for the scripts that have not started, Update for all, then the
		// objects destroyed during the frame go.
		public static void Frame()
		{
			Time.deltaTime = Time.timeScale / 30f;
			Time.time += Time.deltaTime;
			List<Behaviour> all = new List<Behaviour>();
			foreach (GameObject go in scene.ToArray())
				foreach (Component c in go.components)
					if (c is Behaviour b)
						all.Add(b);
			foreach (Behaviour b in all)
				if (!b.started && b.enabled && !b.destroyed)
				{
					b.started = true;
					if (!Run(b, "Start"))
						b.enabled = false;
				}
			// Only Start and Update run here, while Unity also calls FixedUpdate, LateUpdate and
			// OnGUI each frame.
			foreach (Behaviour b in all)
				if (b.started && b.enabled && !b.destroyed)
					Run(b, "Update");
			while (doomed.Count > 0)
			{
				GameObject go = doomed[0];
				doomed.RemoveAt(0);
				Kill(go);
			}
			Input.touches = new Touch[0];
			Input.keysDown.Clear();
		}

		internal static void Wake(Component c)
		{
			if (!(c is Behaviour b))
				return;
			if (!Run(b, "Awake"))
				b.enabled = false;
			else if (b.enabled)
				Run(b, "OnEnable");
		}

		private static void Kill(GameObject go)
		{
			if (go.destroyed)
				return;
			foreach (Transform child in go.transform.children.ToArray())
				Kill(child.gameObject);
			// No OnDestroy is sent here, whereas Unity calls it on each script of a destroyed
			// object.
			foreach (Component c in go.components)
			{
				if (c is Behaviour b && b.enabled)
					Run(b, "OnDisable");
				c.destroyed = true;
			}
			go.destroyed = true;
			go.transform.parent = null;
			scene.Remove(go);
		}

		// Deep copy of a hierarchy: field values are copied, and references to objects inside the
		// copied hierarchy point at their copies.
		internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = Clone(original, null, map);
			foreach (object c in map.Values)
				if (c is Component)
					Remap(c, map);
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			if (!loading)
				foreach (object c in map.Values)
					if (c is Component component)
						Wake(component);
			return copy;
		}

		private static GameObject Clone(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(original.name);
			go.tag = original.tag;
			go.layer = original.layer;
			map[original] = go;
			map[original.transform] = go.transform;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			go.transform.localScale = original.transform.localScale;
			if (parent != null)
				go.transform.parent = parent;
			foreach (Component c in original.components)
				if (!(c is Transform))
				{
					// MemberwiseClone copies every field, private and unserialized ones included,
					// while Unity's Instantiate copies serialized fields only.
					Component copy = (Component)c.Clone();
					if (copy is Behaviour b)
						b.started = false;
					map[c] = copy;
					go.components.Add(copy);
				}
			foreach (Transform child in original.transform.children)
				Clone(child.gameObject, go.transform, map);
			return go;
		}

		private static void Remap(object target, Dictionary<object, object> map)
		{
			for (System.Type t = target.GetType(); t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(target);
					if (value is Object && map.ContainsKey(value))
						f.SetValue(target, map[value]);
					else if (value is Object[] array)
					{
						System.Array copy = (System.Array)array.Clone();
						for (int i = 0; i < array.Length; i++)
							if ((object)array[i] != null && map.ContainsKey(array[i]))
								copy.SetValue(map[array[i]], i);
						f.SetValue(target, copy);
					}
				}
		}

		internal static void Descendants(Transform t, List<GameObject> into)
		{
			into.Add(t.gameObject);
			foreach (Transform child in t.children)
				Descendants(child, into);
		}

		// Messages reach public and private methods by name, disabled scripts included.
		internal static void Send(List<GameObject> targets, string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in targets)
				foreach (Component c in go.components.ToArray())
				{
					MethodInfo m = c is MonoBehaviour ? Method(c.GetType(), methodName) : null;
					if (m == null)
						continue;
					received = true;
					Call(c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		private static bool Run(Behaviour b, string methodName)
		{
			MethodInfo m = Method(b.GetType(), methodName);
			return m == null || Call(b, m, null);
		}

		// An exception from a script is written to the console, and the caller goes on.
		private static bool Call(Component c, MethodInfo m, object[] args)
		{
			try
			{
				m.Invoke(c, args);
				return true;
			}
			catch (System.Exception e)
			{
				System.Exception inner = e.InnerException ?? e;
				Debug.LogError(inner.GetType().Name + " in " + c.GetType().Name + "." + m.Name + ": " + inner.Message);
				return false;
			}
		}

		private static MethodInfo Method(System.Type type, string methodName)
		{
			string key = type.FullName + "." + methodName;
			if (!methods.TryGetValue(key, out MethodInfo found))
			{
				for (System.Type t = type; found == null && t != null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == methodName && m.GetParameters().Length <= 1)
							found = m;
				methods[key] = found;
			}
			return found;
		}
	}
}

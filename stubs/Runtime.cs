// Stand-in for the rest of the Unity engine that the scripts call: time, input, screen,
// application, log, PlayerPrefs, physics raycasts against sphere colliders, a pinhole camera, the
// navigation agent, and plain audio, particle, renderer and Android plugin objects (no sound,
// picture or device here).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	// The host sets this frame's touches and keys; they are cleared after the frame.
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static readonly List<KeyCode> keysDown = new List<KeyCode>();

		public static int touchCount { get { return touches.Length; } }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public static class Application
	{
		public static string loadedLevelName;

		// The scene is destroyed and built again by the builder the host registered under that name.
		public static void LoadLevel(string name) { Engine.Load(name); }

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }

		public static void LogError(object message) { System.Console.WriteLine("Error: " + message); }
	}

	// Kept in memory for the life of the host.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return prefs.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
		}

		public static void SetInt(string key, int value) { prefs[key] = value; }

		public static float GetFloat(string key, float defaultValue = 0)
		{
			return prefs.TryGetValue(key, out object value) && value is float f ? f : defaultValue;
		}
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }

		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	// A sphere around its object's position.
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		// The nearest collider on a layer in the mask; one that holds the ray's start is skipped.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool any = false;
			Vector3 d = direction.normalized;
			foreach (GameObject go in Engine.scene)
			{
				Collider c = go.GetComponent<Collider>();
				if (c == null || (layerMask & (1 << go.layer)) == 0)
					continue;
				Vector3 toCentre = go.transform.position - origin;
				float along = Vector3.Dot(toCentre, d);
				float inside = c.radius * c.radius - Vector3.Dot(toCentre, toCentre) + along * along;
				if (toCentre.magnitude <= c.radius || inside < 0)
					continue;
				float t = along - (float)System.Math.Sqrt(inside);
				if (t < 0 || t > maxDistance || (any && t >= hitInfo.distance))
					continue;
				any = true;
				hitInfo.distance = t;
				hitInfo.point = origin + d * t;
				hitInfo.normal = (hitInfo.point - go.transform.position).normalized;
				hitInfo.collider = c;
			}
			return any;
		}
	}

	// A pinhole camera at its object's position, looking down +z.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			float focal = Screen.height / 2f / (float)System.Math.Tan(fieldOfView * System.Math.PI / 360);
			return new Vector3(Screen.width / 2f + focal * d.x / d.z, Screen.height / 2f + focal * d.y / d.z, d.z);
		}
	}

	// While enabled and not stopped, moves its object straight toward the destination.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		private Vector3 destination;
		private bool hasPath;
		private bool stopped;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasPath = true;
			return true;
		}

		public void Stop() { stopped = true; }

		public void Resume() { stopped = false; }

		private void Update()
		{
			if (!hasPath || stopped)
				return;
			Vector3 way = destination - transform.position;
			float step = speed * Time.deltaTime;
			transform.position = way.magnitude <= step ? destination : transform.position + way.normalized * step;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public AudioRolloffMode rolloffMode;

		public void Play() { }

		public void PlayOneShot(AudioClip clip) { }
	}

	public class ParticleEmitter : Component
	{
		public int particleCount;

		public void Emit() { particleCount++; }

		public void Simulate(float deltaTime) { }
	}

	public class SkinnedMeshRenderer : Component
	{
		public bool enabled = true;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	// The game's Android plugin: each call is logged.
	public class AndroidJavaObject
	{
		private readonly string className;

		public AndroidJavaObject(string className)
		{
			this.className = className;
			Debug.Log("AndroidJavaObject " + className);
		}

		public void CallStatic(string methodName) { Debug.Log(className + "." + methodName + "()"); }
	}
}

// Stand-in for the game engine's API (UnityEngine): only the types and members the scripts in src/
// call, plus the few the start needs to set a scene up. Not the engine: no rendering, no editor;
// the loop and a plain physics step are in EngineLoop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => MathF.Sqrt(sqrMagnitude);
		public Vector3 normalized => magnitude < 1e-5f ? zero : this / magnitude;
		public void Normalize() { this = normalized; }
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	/// <summary>Holds a rotation as the Euler angles it was made from.</summary>
	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0, 1);
		public static Color green => new Color(0, 1, 0, 1);
		public static Color blue => new Color(0, 0, 1, 1);
		public static Color magenta => new Color(1, 0, 1, 1);
	}

	public static class Mathf {
		public const float Rad2Deg = 180f / MathF.PI;
		public const float Deg2Rad = MathF.PI / 180f;
		public static float Atan2(float y, float x) => MathF.Atan2(y, x);
		public static float Abs(float f) => MathF.Abs(f);
		public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length;
		/// <summary>The shortest turn from current to target, -180 to 180 degrees.</summary>
		public static float DeltaAngle(float current, float target) {
			float delta = Repeat(target - current, 360);
			return delta > 180 ? delta - 360 : delta;
		}
		/// <summary>Like Lerp, but the shortest way round 360 degrees.</summary>
		public static float LerpAngle(float a, float b, float t) => a + DeltaAngle(a, b) * Math.Clamp(t, 0f, 1f);
	}

	public static class Time {
		public static float deltaTime = 0.02f;
		public static float time;
	}

	public static class Random {
		internal static System.Random generator = new System.Random();
		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) => generator.Next(min, max);
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>Kept in memory; a missing key reads 0.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application {
		public static string loadedLevelName;
		public static void LoadLevel(string name) {
			loadedLevelName = name;
			Debug.Log("LoadLevel " + name);
		}
	}

	public class GameObject {
		public string name;
		public int layer;
		public bool activeSelf = true;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			EngineLoop.objects.Add(this);
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		/// <summary>On an active object Awake runs at once, else at SetActive(true).</summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			if (activeSelf) EngineLoop.Awake(c);
			return c;
		}

		public void SetActive(bool value) {
			activeSelf = value;
			if (value) foreach (Component c in components.ToList()) EngineLoop.Awake(c);
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public void Invoke(string methodName, float time) { EngineLoop.timers.Add((this, methodName, Time.time + time)); }
		/// <summary>Runs the routine to its first yield now; each step moves it on.</summary>
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) EngineLoop.coroutines.Add(routine);
		}
	}

	/// <summary>No parenting: local angles are the world ones.</summary>
	public class Transform : Component {
		public Vector3 position;
		Vector3 angles;
		public Vector3 eulerAngles {
			get => angles;
			set => angles = new Vector3(Mathf.Repeat(value.x, 360), Mathf.Repeat(value.y, 360), Mathf.Repeat(value.z, 360));
		}
		public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
		public Quaternion rotation {
			get => new Quaternion { eulerAngles = angles };
			set => eulerAngles = value.eulerAngles;
		}

		// The engine turns about z, then x, then y.
		public Vector3 TransformDirection(Vector3 d) => Turn(Turn(Turn(d, 2, angles.z), 0, angles.x), 1, angles.y);
		public Vector3 InverseTransformPoint(Vector3 p) => Turn(Turn(Turn(p - position, 1, -angles.y), 0, -angles.x), 2, -angles.z);

		static Vector3 Turn(Vector3 v, int axis, float degrees) {
			float c = MathF.Cos(degrees * Mathf.Deg2Rad), s = MathF.Sin(degrees * Mathf.Deg2Rad);
			if (axis == 0) return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
			if (axis == 1) return new Vector3(v.x * c + v.z * s, v.y, -v.x * s + v.z * c);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1, drag, angularDrag = 0.05f;
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public class WheelCollider : Collider {
		public float motorTorque, brakeTorque, steerAngle;
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	public static class Physics {
		/// <summary>Nearest sphere that is not a trigger along the ray; a ray starting inside one misses it.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = default;
			direction.Normalize();
			foreach (SphereCollider c in EngineLoop.Active<SphereCollider>().Where(c => !c.isTrigger)) {
				Vector3 oc = origin - c.transform.position;
				float b = Vector3.Dot(oc, direction), q = oc.sqrMagnitude - c.radius * c.radius;
				if (q < 0 || b * b < q) continue;
				float t = -b - MathF.Sqrt(b * b - q);
				if (t >= 0 && t <= maxDistance && (hitInfo.collider == null || t < hitInfo.distance))
					hitInfo = new RaycastHit { collider = c, distance = t };
			}
			return hitInfo.collider != null;
		}
	}

	public enum WrapMode { Default, Once, Loop }

	public class AnimationClip { }

	public class AnimationState {
		public string name;
		public AnimationClip clip;
		public float speed = 1;
		public int layer;
		public WrapMode wrapMode;
		public bool enabled;
	}

	public class Animation : Component, IEnumerable {
		readonly List<AnimationState> states = new List<AnimationState>();
		public WrapMode wrapMode;
		/// <summary>Null for a clip it does not hold.</summary>
		public AnimationState this[string name] => states.Find(s => s.name == name);
		public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName, clip = clip }); }
		/// <summary>No blending: the named clip plays at once, the others stop.</summary>
		public void CrossFade(string animation, float fadeLength = 0.3f) { foreach (AnimationState s in states) s.enabled = s.name == animation; }
		public void Stop() { CrossFade(null); }
		public IEnumerator GetEnumerator() => states.GetEnumerator();
	}

	public class AudioClip { }

	public class AudioSource : Component {
		float vol = 1;
		public float pitch = 1;
		/// <summary>Kept in 0..1.</summary>
		public float volume { get => vol; set => vol = Math.Clamp(value, 0f, 1f); }
		/// <summary>How many one-shot clips it has played: there is no sound to hear.</summary>
		public int oneShotsPlayed;
		public void PlayOneShot(AudioClip clip) { oneShotsPlayed++; }
	}

	public class Renderer : Component { }
}

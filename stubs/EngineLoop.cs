// Stand-in for the game engine's player loop and physics; not the engine. It keeps one static scene:
// Reset empties it, so each test starts from an empty scene (tests run one at a time). Physics is a
// plain step: bikes on wheel colliders, sphere colliders for rays, walls and triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine {
	public static class EngineLoop {
		const float Grip = 9.81f; // tyres give about one g of push
		const float Wheelbase = 1.5f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
		internal static readonly List<(MonoBehaviour who, string method, float at)> timers = new List<(MonoBehaviour, string, float)>();
		static readonly HashSet<(Rigidbody, Collider)> inside = new HashSet<(Rigidbody, Collider)>();

		public static void Reset() {
			objects.Clear();
			coroutines.Clear();
			timers.Clear();
			inside.Clear();
			Time.time = 0;
			Application.loadedLevelName = null;
			Advertisement.Reset();
		}

		public static void Run(float seconds) {
			for (int i = 0; i < MathF.Round(seconds / Time.deltaTime); i++) Step();
		}

		/// <summary>
		/// One fixed step: Start where it has not run, FixedUpdate, physics, Update, coroutines, then the
		/// Invoke timers that are due.
		/// </summary>
		public static void Step() {
			foreach (MonoBehaviour b in Active<MonoBehaviour>().Where(b => !b.started)) {
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in Active<MonoBehaviour>()) Call(b, "FixedUpdate");
			Simulate(Time.deltaTime);
			foreach (MonoBehaviour b in Active<MonoBehaviour>()) Call(b, "Update");
			foreach (IEnumerator c in coroutines.ToList()) if (!c.MoveNext()) coroutines.Remove(c);
			Time.time += Time.deltaTime;
			foreach (var t in timers.Where(t => t.at <= Time.time + 1e-4f).ToList()) {
				timers.Remove(t);
				Call(t.who, t.method);
			}
		}

		internal static List<T> Active<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

		internal static void Awake(Component c) {
			if (c is MonoBehaviour b && !b.awoken) {
				b.awoken = true;
				Call(b, "Awake");
			}
		}

		/// <summary>Callbacks are found by name, whatever their access.</summary>
		static void Call(object target, string name, Collider other = null) {
			Type[] types = other == null ? Type.EmptyTypes : new[] { typeof(Collider) };
			MethodInfo m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
			m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, other == null ? null : new object[] { other }, null);
		}

		/// <summary>A body stands 1 m tall above its position, up to where the scripts cast their rays.</summary>
		static bool Blocks(SphereCollider c, Vector3 p) {
			Vector3 centre = c.transform.position;
			p.y = Math.Clamp(centre.y, p.y, p.y + 1);
			return Vector3.Distance(p, centre) < c.radius;
		}

		static void Simulate(float dt) {
			List<SphereCollider> spheres = Active<SphereCollider>();
			foreach (Rigidbody body in Active<Rigidbody>()) {
				Transform t = body.transform;
				List<WheelCollider> wheels = body.gameObject.components.OfType<WheelCollider>().ToList();
				if (wheels.Count > 0) {
					float v = Vector3.Dot(body.velocity, t.TransformDirection(Vector3.forward));
					v += Math.Min(wheels.Sum(w => w.motorTorque) / body.mass, Grip) * dt;
					float brake = wheels.Sum(w => w.brakeTorque) / body.mass * dt;
					v = v > 0 ? Math.Max(v - brake, 0) : Math.Min(v + brake, 0);
					// A bicycle: turn rate is speed times the tangent of the steer angle over the wheelbase.
					float yaw = v * MathF.Tan(wheels.Sum(w => w.steerAngle) * Mathf.Deg2Rad) / Wheelbase;
					body.angularVelocity = new Vector3(0, yaw, 0);
					t.eulerAngles += new Vector3(0, yaw * Mathf.Rad2Deg * dt, 0);
					body.velocity = t.TransformDirection(Vector3.forward) * v;
				}
				body.velocity *= 1 - body.drag * dt;
				Vector3 next = t.position + body.velocity * dt;
				if (spheres.Any(c => !c.isTrigger && Blocks(c, next))) {
					body.velocity = body.angularVelocity = Vector3.zero;
				} else {
					t.position = next;
				}
				foreach (SphereCollider c in spheres.Where(c => c.isTrigger)) {
					if (Vector3.Distance(t.position, c.transform.position) >= c.radius) {
						inside.Remove((body, c));
					} else if (inside.Add((body, c))) {
						foreach (MonoBehaviour b in body.gameObject.components.OfType<MonoBehaviour>()) Call(b, "OnTriggerEnter", c);
					}
				}
			}
		}
	}
}

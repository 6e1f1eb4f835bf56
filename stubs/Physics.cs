// Stand-in for the Unity engine's physics (UnityEngine): every collider is a sphere of a radius
// around its object. Rigidbodies move by their velocity, less their drag; overlapping colliders send the trigger
// and collision messages once per new contact; rays and spheres find colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Collider : Component {

		public bool enabled = true;
		public bool isTrigger;
		/// <summary>The sphere's radius: the stand-in's one shape for every collider.</summary>
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider {
	}

	public class Collision {
		public GameObject gameObject;
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component {

		public bool isKinematic;
		public Vector3 velocity;
		/// <summary>The share of its velocity that a body loses each second.</summary>
		public float drag;

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) {
			if (isKinematic) {
				return;
			}
			// Every body weighs 1. Force and Acceleration act over one physics step of 0.02 s.
			velocity += force * (mode == ForceMode.Force || mode == ForceMode.Acceleration ? 0.02f : 1);
		}

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) {
			Vector3 away = transform.position - explosionPosition;
			if (away.magnitude <= explosionRadius) {
				AddForceAtPosition(away.normalized * explosionForce * (1 - away.magnitude / explosionRadius), transform.position);
			}
		}
	}

	public static class LayerMask {

		/// <summary>The layers' names, as the project's settings give them.</summary>
		public static readonly string[] layerNames = new string[32];

		public static int GetMask(params string[] names) {
			return names.Select(n => Array.IndexOf(layerNames, n)).Where(i => i >= 0).Sum(i => 1 << i);
		}
	}

	public static class Physics {

		const int DefaultRaycastLayers = ~(1 << 2);
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();

		internal static void Reset() {
			contacts.Clear();
			ignored.Clear();
			ignoredLayers.Clear();
		}

		static List<Collider> Colliders() {
			return Engine.Active<Collider>().Where(c => c.enabled).ToList();
		}

		internal static void Step() {
			foreach (var rb in Engine.Active<Rigidbody>().ToList()) {
				if (!rb.isKinematic) {
					rb.velocity *= Math.Max(0, 1 - rb.drag * Time.deltaTime);
					rb.transform.position += rb.velocity * Time.deltaTime;
				}
			}
			var all = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius
						|| ignored.Contains((a, b)) || ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer))
						|| a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform)) {
						continue;
					}
					now.Add((a, b));
					if (contacts.Contains((a, b))) {
						continue;
					}
					if (a.isTrigger || b.isTrigger) {
						Touch(a, "OnTriggerEnter", b);
						Touch(b, "OnTriggerEnter", a);
					}
					else if (a.GetComponentInParent<Rigidbody>() != null || b.GetComponentInParent<Rigidbody>() != null) {
						Touch(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
						Touch(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			}
			contacts = now;
		}

		// The message goes to the collider's object and, as in Unity, to its rigidbody's object.
		static void Touch(Collider c, string message, object other) {
			Engine.Message(c.gameObject, message, other);
			var rb = c.GetComponentInParent<Rigidbody>();
			if (rb != null && rb.gameObject != c.gameObject) {
				Engine.Message(rb.gameObject, message, other);
			}
		}

		static List<RaycastHit> Hits(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) {
			direction = direction.normalized;
			var hits = new List<RaycastHit>();
			foreach (var c in Colliders()) {
				Vector3 toCentre = c.transform.position - origin;
				float along = Vector3.Dot(toCentre, direction), apart = Vector3.Dot(toCentre, toCentre) - along * along;
				// As in Unity, a ray that starts inside a collider doesn't hit it.
				if ((layerMask & 1 << c.gameObject.layer) == 0 || toCentre.magnitude <= c.radius || along < 0 || apart > c.radius * c.radius) {
					continue;
				}
				float distance = along - (float)Math.Sqrt(c.radius * c.radius - apart);
				if (distance <= maxDistance) {
					hits.Add(new RaycastHit { collider = c, point = origin + direction * distance, distance = distance });
				}
			}
			return hits.OrderBy(h => h.distance).ToList();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers) {
			hitInfo = Hits(origin, direction, maxDistance, layerMask).FirstOrDefault();
			return hitInfo.collider != null;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) {
			return Hits(origin, direction, maxDistance, DefaultRaycastLayers).ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) {
			return Colliders().Where(c => Vector3.Distance(c.transform.position, position) < radius + c.radius).ToArray();
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2) {
			ignored.Add((collider1, collider2));
			ignored.Add((collider2, collider1));
		}

		public static void IgnoreLayerCollision(int layer1, int layer2) {
			ignoredLayers.Add((layer1, layer2));
			ignoredLayers.Add((layer2, layer1));
		}
	}
}

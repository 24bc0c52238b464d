// Stand-in for Unity 4's physics: axis-aligned box colliders (centre and size, scaled), raycasts,
// rigidbodies moved in fixed steps with gravity, trigger and collision messages.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					if (t.rigidbody != null)
					{
						return t.rigidbody;
					}
				}
				return null;
			}
		}

		internal virtual void GetBounds(out Vector3 min, out Vector3 max)
		{
			min = max = transform.position;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void GetBounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 half = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) / 2f;
			Vector3 c = transform.position + Vector3.Scale(center, s);
			min = c - half;
			max = c + half;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		const float Touching = 0.001f;
		static Dictionary<long, KeyValuePair<Collider, Collider>> triggerPairs = new Dictionary<long, KeyValuePair<Collider, Collider>>();
		static HashSet<long> collisionPairs = new HashSet<long>();
		static readonly Dictionary<Collider, int> ids = new Dictionary<Collider, int>(new ReferenceComparer<Collider>());

		internal static void Reset()
		{
			triggerPairs = new Dictionary<long, KeyValuePair<Collider, Collider>>();
			collisionPairs = new HashSet<long>();
			ids.Clear();
		}

		static List<Collider> LiveColliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				foreach (Component c in go.components)
				{
					Collider col = c as Collider;
					if (col != null && Live(col))
					{
						all.Add(col);
					}
				}
			}
			return all;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 amin, amax, bmin, bmax;
			a.GetBounds(out amin, out amax);
			b.GetBounds(out bmin, out bmax);
			return amin.x <= bmax.x + Touching && amax.x >= bmin.x - Touching
				&& amin.y <= bmax.y + Touching && amax.y >= bmin.y - Touching
				&& amin.z <= bmax.z + Touching && amax.z >= bmin.z - Touching;
		}

		/// <summary>
		/// The nearest enabled collider along the ray within distance, triggers included.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			bool found = false;
			foreach (Collider c in LiveColliders())
			{
				Vector3 min, max;
				c.GetBounds(out min, out max);
				float enter;
				if (RayBox(ray, min, max, out enter) && enter <= best)
				{
					best = enter;
					found = true;
					hitInfo.collider = c;
					hitInfo.distance = enter;
					hitInfo.point = ray.GetPoint(enter);
				}
			}
			return found;
		}

		static bool RayBox(Ray ray, Vector3 min, Vector3 max, out float enter)
		{
			float tmin = 0f, tmax = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z };
			float[] hi = { max.x, max.y, max.z };
			enter = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
					{
						return false;
					}
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2)
				{
					float t = t1;
					t1 = t2;
					t2 = t;
				}
				tmin = Mathf.Max(tmin, t1);
				tmax = Mathf.Min(tmax, t2);
				if (tmin > tmax)
				{
					return false;
				}
			}
			// A ray that starts inside a box gets enter 0 and so hits it, unlike Unity, where a
			// raycast does not detect a collider that its origin lies inside.
			enter = tmin;
			return true;
		}

		/// <summary>
		/// One fixed step: moving bodies fall and move, rest on solid colliders below or above them
		/// (this side-on world resolves contacts up or down only), then contacts are reported.
		/// </summary>
		internal static void Step(float dt)
		{
			List<Collider> colliders = LiveColliders();
			foreach (GameObject go in Engine.SceneObjects())
			{
				Rigidbody rb = go.rigidbody;
				if (rb == null || rb.isKinematic || !go.activeInHierarchy)
				{
					continue;
				}
				if (rb.useGravity)
				{
					rb.velocity += gravity * dt;
				}
				go.transform.position += rb.velocity * dt;
				Collider own = go.collider;
				if (own == null || own.isTrigger || !own.enabled)
				{
					continue;
				}
				foreach (Collider other in colliders)
				{
					if (other.isTrigger || other.gameObject == go || other.attachedRigidbody == rb || !Overlap(own, other))
					{
						continue;
					}
					Vector3 amin, amax, bmin, bmax;
					own.GetBounds(out amin, out amax);
					other.GetBounds(out bmin, out bmax);
					if (amin.y + amax.y >= bmin.y + bmax.y)
					{
						go.transform.position += Vector3.up * (bmax.y - amin.y);
						rb.velocity.y = Mathf.Max(rb.velocity.y, 0f);
					}
					else
					{
						go.transform.position += Vector3.down * (amax.y - bmin.y);
						rb.velocity.y = Mathf.Min(rb.velocity.y, 0f);
					}
				}
			}
			Report(LiveColliders());
		}

		static int Id(Collider c)
		{
			int id;
			if (!ids.TryGetValue(c, out id))
			{
				id = ids.Count + 1;
				ids[c] = id;
			}
			return id;
		}

		static void Report(List<Collider> colliders)
		{
			Dictionary<long, KeyValuePair<Collider, Collider>> triggersNow = new Dictionary<long, KeyValuePair<Collider, Collider>>();
			HashSet<long> collisionsNow = new HashSet<long>();
			List<KeyValuePair<string, KeyValuePair<Collider, Collider>>> calls = new List<KeyValuePair<string, KeyValuePair<Collider, Collider>>>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !Overlap(a, b))
					{
						continue;
					}
					long key = (long)Id(a) << 32 | (uint)Id(b);
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
					// Trigger messages go to any overlapping pair here, even when neither collider
					// has a rigidbody, unlike Unity, which sends trigger messages only when at
					// least one of the two has a rigidbody.
					if (a.isTrigger || b.isTrigger)
					{
						triggersNow[key] = pair;
						calls.Add(new KeyValuePair<string, KeyValuePair<Collider, Collider>>(triggerPairs.ContainsKey(key) ? "OnTriggerStay" : "OnTriggerEnter", pair));
					}
					else if (Moving(a) || Moving(b))
					{
						collisionsNow.Add(key);
						// Only OnCollisionEnter is ever sent in this stub, whereas Unity also
						// sends OnCollisionStay and OnCollisionExit.
						if (!collisionPairs.Contains(key))
						{
							calls.Add(new KeyValuePair<string, KeyValuePair<Collider, Collider>>("OnCollisionEnter", pair));
						}
					}
				}
			}
			foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> before in triggerPairs)
			{
				// As in Unity 4, a pair one of whose colliders was destroyed or deactivated gets no exit.
				if (!triggersNow.ContainsKey(before.Key) && Live(before.Value.Key) && Live(before.Value.Value))
				{
					calls.Add(new KeyValuePair<string, KeyValuePair<Collider, Collider>>("OnTriggerExit", before.Value));
				}
			}
			triggerPairs = triggersNow;
			collisionPairs = collisionsNow;
			foreach (KeyValuePair<string, KeyValuePair<Collider, Collider>> call in calls)
			{
				Collider a = call.Value.Key, b = call.Value.Value;
				if (call.Key == "OnCollisionEnter")
				{
					Tell(a.gameObject, call.Key, new Collision { collider = b });
					Tell(b.gameObject, call.Key, new Collision { collider = a });
				}
				else
				{
					Tell(a.gameObject, call.Key, b);
					Tell(b.gameObject, call.Key, a);
				}
			}
		}

		static bool Live(Collider c)
		{
			return c.enabled && !c.destroyed && !c.gameObject.destroyed && c.gameObject.activeInHierarchy;
		}

		static bool Moving(Collider c)
		{
			Rigidbody rb = c.attachedRigidbody;
			return rb != null && !rb.isKinematic;
		}

		static void Tell(GameObject go, string message, object other)
		{
			if (go.destroyed || !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				// Disabled scripts are skipped here, whereas Unity delivers trigger and collision
				// messages to disabled MonoBehaviours too.
				if (mb != null && mb.enabled && !mb.destroyed)
				{
					Messages.Call(mb, message, other, true);
				}
			}
		}
	}
}

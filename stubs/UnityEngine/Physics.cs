// Stand-in for Unity's Physics and RaycastHit: ray casts and sphere overlaps against collider boxes, and the physics step (bodies, wheels, ground contact, triggers).
using System.Collections.Generic;

namespace UnityEngine {
	public struct RaycastHit {
		Vector3 m_Point;
		Vector3 m_Normal;
		float m_Distance;
		Collider m_Collider;

		internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance) {
			m_Collider = collider;
			m_Point = point;
			m_Normal = normal;
			m_Distance = distance;
		}

		public Vector3 point { get { return m_Point; } set { m_Point = value; } }
		public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }
		public Collider collider { get { return m_Collider; } }
		public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }

		/// <summary>The hit rigidbody's transform, or else the collider's.</summary>
		public Transform transform {
			get {
				Rigidbody rb = rigidbody;
				if (rb != null) return rb.transform;
				return m_Collider != null ? m_Collider.transform : null;
			}
		}
	}

	public static class Physics {
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = ~0;

		// Body boxes against the ground: Coulomb friction, how shallow a floor face wins, how thick a flat static box counts.
		const float BodyFriction = 0.6f;
		const float FloorDepth = 1f;
		const float MinHalfThickness = 2f;
		const int SolverIterations = 8;

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		// Trigger pairs touching after the last step, by the pair's instance ids.
		static Dictionary<long, Collider[]> touching = new Dictionary<long, Collider[]>();

		static Physics() {
			Engine.Resetting += () => {
				gravity = new Vector3(0f, -9.81f, 0f);
				touching.Clear();
			};
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			return Cast(origin, direction, distance, layerMask, true, null, out hitInfo);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			return Cast(ray.origin, ray.direction, distance, layerMask, true, null, out hitInfo);
		}

		/// <summary>Colliders whose shape comes within radius of the point.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) {
			List<Collider> found = new List<Collider>();
			foreach (Collider c in LiveColliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				WheelCollider w = c as WheelCollider;
				ColliderBox b;
				if (w != null) {
					if (Vector3.Distance(w.WorldCenter, position) <= radius + w.radius) found.Add(c);
				} else if (c.GetBox(out b) && (b.ClosestPoint(position) - position).sqrMagnitude <= radius * radius) {
					found.Add(c);
				}
			}
			return found.ToArray();
		}

		static List<Collider> LiveColliders() {
			List<Collider> live = new List<Collider>();
			foreach (Object o in Engine.Found(typeof(Collider))) {
				Collider c = (Collider)o;
				if (c.Live) live.Add(c);
			}
			return live;
		}

		/// <summary>Nearest box hit along a ray; optionally without triggers and without one body's own colliders.</summary>
		internal static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, bool triggers, Rigidbody ignore, out RaycastHit hit) {
			hit = default(RaycastHit);
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero) return false;
			bool any = false;
			float best = maxDistance;
			foreach (Collider c in LiveColliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (c.isTrigger && !triggers) continue;
				ColliderBox b;
				float d;
				Vector3 n;
				if (!c.GetBox(out b) || !b.Raycast(origin, dir, best, out d, out n)) continue;
				if (ignore != null && c.attachedRigidbody == ignore) continue;
				best = d;
				hit = new RaycastHit(c, origin + dir * d, n, d);
				any = true;
			}
			return any;
		}

		/// <summary>One physics step: every moving body, then the trigger messages.</summary>
		internal static void Simulate(float dt) {
			List<Collider> live = LiveColliders();
			// The static solid boxes that bodies rest on, made thick enough to stand on.
			List<ColliderBox> ground = new List<ColliderBox>();
			List<Bounds> groundAabb = new List<Bounds>();
			Dictionary<Rigidbody, List<WheelCollider>> wheels = new Dictionary<Rigidbody, List<WheelCollider>>();
			foreach (Collider c in live) {
				Rigidbody rb = c.attachedRigidbody;
				ColliderBox b;
				if (c is WheelCollider) {
					if (rb == null) continue;
					if (!wheels.ContainsKey(rb)) wheels[rb] = new List<WheelCollider>();
					wheels[rb].Add((WheelCollider)c);
				} else if (rb == null && !c.isTrigger && c.GetBox(out b)) {
					b = b.Thickened(MinHalfThickness);
					ground.Add(b);
					groundAabb.Add(b.Aabb());
				}
			}
			foreach (Object o in Engine.Found(typeof(Rigidbody))) {
				Rigidbody rb = (Rigidbody)o;
				List<WheelCollider> ws;
				wheels.TryGetValue(rb, out ws);
				Step(rb, dt, ws, ground, groundAabb);
			}
			Triggers(live);
		}

		static void Step(Rigidbody rb, float dt, List<WheelCollider> wheels, List<ColliderBox> ground, List<Bounds> groundAabb) {
			rb.BeginStep();
			bool moves = !rb.isKinematic && (rb.constraints & RigidbodyConstraints.FreezeAll) != RigidbodyConstraints.FreezeAll;
			if (wheels != null) WheelForces(rb, wheels, dt, moves);
			if (moves) {
				rb.IntegrateVelocity(dt);
				rb.IntegratePose(dt);
				Contacts(rb, ground, groundAabb);
				rb.ApplyConstraints();
			} else if (!rb.isKinematic) {
				rb.ApplyConstraints();
			}
			rb.ClearForces();
		}

		/// <summary>Suspension, rolling, braking and sideways friction of a body's wheels, added to its forces.</summary>
		static void WheelForces(Rigidbody rb, List<WheelCollider> wheels, float dt, bool moves) {
			RaycastHit[] hits = new RaycastHit[wheels.Count];
			float[] compression = new float[wheels.Count];
			int grounded = 0;
			for (int i = 0; i < wheels.Count; i++) {
				wheels[i].grounded = wheels[i].FindGround(rb, out hits[i], out compression[i]);
				if (wheels[i].grounded) grounded++;
			}
			Vector3 com = rb.StepWorldCom();
			for (int i = 0; i < wheels.Count; i++) {
				WheelCollider w = wheels[i];
				if (!w.grounded) {
					// A wheel in the air spins down slowly.
					w.rpmValue *= 1f / (1f + dt);
					continue;
				}
				Vector3 up = w.transform.up, n = hits[i].normal, p = w.WorldCenter, r = p - com;
				Vector3 pv = rb.StepPointVelocity(p);
				JointSpring s = w.suspensionSpring;
				// Spring from the rest point, damper on the compression speed; it only pushes.
				float x = compression[i] - Mathf.Clamp01(s.targetPosition) * w.suspensionDistance;
				float xdot = -Vector3.Dot(pv, up);
				float mN = rb.EffectiveMass(r, n);
				float damp = s.damper * xdot;
				float dampMax = mN * Mathf.Abs(xdot) / dt;
				damp = Mathf.Clamp(damp, -dampMax, dampMax);
				float load = Mathf.Max(0f, s.spring * x + damp);
				Vector3 fwd = Vector3.ProjectOnPlane(w.transform.forward, n).normalized;
				Vector3 side = Vector3.Cross(n, fwd);
				float vf = Vector3.Dot(pv, fwd), vs = Vector3.Dot(pv, side);
				// Sideways grip cancels the sliding (shared among the wheels on the ground), up to grip times load.
				float sideMax = WheelCollider.SidewaysGrip * load;
				float fs = Mathf.Clamp(-vs * rb.EffectiveMass(r, side) / dt / grounded, -sideMax, sideMax);
				// Rolling resistance and brake oppose the rolling speed, never reversing it, up to the grip.
				float brake = Mathf.Max(w.brakeTorque, 0f) / Mathf.Max(w.radius, 0.01f);
				float grip = WheelCollider.ForwardGrip * load;
				float stop = Mathf.Abs(vf) * rb.EffectiveMass(r, fwd) / dt / grounded;
				float ff = Mathf.Min(WheelCollider.RollingFriction * load + brake, grip, stop);
				bool locked = brake > grip && Mathf.Abs(vf) > 0.01f;
				Vector3 f = n * load + side * fs - fwd * (Mathf.Sign(vf) * ff);
				if (moves) {
					rb.forceSum += f;
					rb.torqueSum += Vector3.Cross(r, f);
				}
				w.rpmValue = locked ? 0f : vf / (2f * Mathf.PI * w.radius) * 60f;
				w.lastHit = new WheelHit {
					collider = hits[i].collider, point = hits[i].point, normal = n, forwardDir = fwd, sidewaysDir = side,
					force = load, forwardSlip = locked ? vf : 0f, sidewaysSlip = vs
				};
			}
		}

		class Contact {
			public Vector3 point, normal, r, friction;
			public float depth, massN, impulse;
		}

		/// <summary>Keeps the corners of the body's solid boxes out of the static boxes: no velocity into them, friction, pushed out.</summary>
		static void Contacts(Rigidbody rb, List<ColliderBox> ground, List<Bounds> groundAabb) {
			if (ground.Count == 0) return;
			List<Contact> contacts = new List<Contact>();
			Vector3 com = rb.StepWorldCom();
			foreach (ColliderBox own in rb.OwnBoxes()) {
				for (int k = 0; k < 8; k++) {
					Vector3 p = own.Corner(k);
					for (int g = 0; g < ground.Count; g++) {
						float depth;
						Vector3 n;
						if (!groundAabb[g].Contains(p) || !ground[g].Penetration(p, FloorDepth, out depth, out n)) continue;
						contacts.Add(new Contact { point = p, normal = n, depth = depth, r = p - com, massN = rb.EffectiveMass(p - com, n) });
					}
				}
			}
			if (contacts.Count == 0) return;
			// Sequential impulses: no bounce, friction within BodyFriction times the normal impulse.
			for (int it = 0; it < SolverIterations; it++) {
				foreach (Contact c in contacts) {
					float vn = Vector3.Dot(rb.StepPointVelocity(c.point), c.normal);
					float jn = Mathf.Max(c.impulse - vn * c.massN, 0f);
					rb.ApplyImpulse(c.normal * (jn - c.impulse), c.r);
					c.impulse = jn;
					Vector3 v = rb.StepPointVelocity(c.point);
					Vector3 vt = v - c.normal * Vector3.Dot(v, c.normal);
					if (vt.sqrMagnitude < 1e-12f) continue;
					Vector3 jt = c.friction - vt * rb.EffectiveMass(c.r, vt.normalized);
					float max = BodyFriction * c.impulse;
					if (jt.magnitude > max) jt = jt.normalized * max;
					rb.ApplyImpulse(jt - c.friction, c.r);
					c.friction = jt;
				}
			}
			// Push out along the normals, deepest first.
			contacts.Sort((a, b) => b.depth.CompareTo(a.depth));
			Vector3 shift = Vector3.zero;
			foreach (Contact c in contacts) {
				float rest = c.depth - Vector3.Dot(shift, c.normal);
				if (rest > 0f) shift += c.normal * rest;
			}
			RigidbodyConstraints fr = rb.constraints;
			if ((fr & RigidbodyConstraints.FreezePositionX) != 0) shift.x = 0f;
			if ((fr & RigidbodyConstraints.FreezePositionY) != 0) shift.y = 0f;
			if ((fr & RigidbodyConstraints.FreezePositionZ) != 0) shift.z = 0f;
			rb.transform.position += shift;
		}

		static bool AabbOverlap(Bounds a, Bounds b) {
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
		}

		/// <summary>OnTriggerEnter/Stay/Exit for overlapping pairs with a trigger and a rigidbody.</summary>
		static void Triggers(List<Collider> live) {
			List<Collider> cs = new List<Collider>();
			List<ColliderBox> boxes = new List<ColliderBox>();
			List<Bounds> aabbs = new List<Bounds>();
			List<Rigidbody> bodies = new List<Rigidbody>();
			bool anyBody = false;
			foreach (Collider c in live) {
				ColliderBox b;
				if (!c.GetBox(out b)) continue;
				Rigidbody rb = c.attachedRigidbody;
				cs.Add(c);
				boxes.Add(b);
				aabbs.Add(b.Aabb());
				bodies.Add(rb);
				if (rb != null) anyBody = true;
			}
			Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
			for (int i = 0; anyBody && i < cs.Count; i++) {
				if (bodies[i] == null) continue;
				for (int j = 0; j < cs.Count; j++) {
					if (i == j || (!cs[i].isTrigger && !cs[j].isTrigger) || bodies[j] == bodies[i]) continue;
					if (bodies[j] != null && j < i) continue;
					if (!AabbOverlap(aabbs[i], aabbs[j]) || !boxes[i].Overlaps(boxes[j])) continue;
					now[Key(cs[i], cs[j])] = new[] { cs[i], cs[j] };
				}
			}
			HashSet<Collider> liveSet = new HashSet<Collider>(live);
			List<KeyValuePair<string, Collider[]>> messages = new List<KeyValuePair<string, Collider[]>>();
			foreach (KeyValuePair<long, Collider[]> pair in now) {
				messages.Add(new KeyValuePair<string, Collider[]>(touching.ContainsKey(pair.Key) ? "OnTriggerStay" : "OnTriggerEnter", pair.Value));
			}
			// A pair that parted gets Exit; one whose collider was disabled, deactivated or destroyed is dropped silently, as in Unity 4.
			foreach (KeyValuePair<long, Collider[]> pair in touching) {
				if (!now.ContainsKey(pair.Key) && liveSet.Contains(pair.Value[0]) && liveSet.Contains(pair.Value[1])) {
					messages.Add(new KeyValuePair<string, Collider[]>("OnTriggerExit", pair.Value));
				}
			}
			touching = now;
			foreach (KeyValuePair<string, Collider[]> m in messages) {
				Send(m.Key, m.Value[0], m.Value[1]);
				Send(m.Key, m.Value[1], m.Value[0]);
			}
		}

		static long Key(Collider a, Collider b) {
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
		}

		// To the collider's object and, if the collider sits on a child, to its rigidbody's object.
		static void Send(string message, Collider self, Collider other) {
			if (!self) return;
			GameObject go = self.gameObject;
			go.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
			Rigidbody rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != go) rb.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
		}
	}
}

// Stand-in for Unity's Rigidbody: mass, velocities, forces and constraints; Physics.Simulate moves it each step.
using System.Collections.Generic;

namespace UnityEngine {
	public enum ForceMode {
		Force = 0,
		Impulse = 1,
		VelocityChange = 2,
		Acceleration = 5
	}

	[System.Flags]
	public enum RigidbodyConstraints {
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezeAll = 126
	}

	public class Rigidbody : Component {
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public float maxAngularVelocity = 7f;

		Vector3 linearVelocity;
		Vector3 angVelocity;
		bool comSet, inertiaSet;
		Vector3 comLocal;
		Vector3 inertia = Vector3.one;
		// Accumulated until the next physics step: forces (N), mass-free accelerations, torques (N m), angular accelerations.
		internal Vector3 forceSum, accelSum, torqueSum, angAccelSum;
		// Centre of mass and inertia, taken once at the start of each physics step.
		Vector3 stepCom, stepInertia = Vector3.one;

		public Vector3 velocity {
			get { return linearVelocity; }
			set { if (Finite(value, "velocity")) linearVelocity = value; }
		}

		/// <summary>World space, radians per second.</summary>
		public Vector3 angularVelocity {
			get { return angVelocity; }
			set { if (Finite(value, "angularVelocity")) angVelocity = value; }
		}

		public Vector3 position {
			get { return transform.position; }
			set { if (Finite(value, "position")) transform.position = value; }
		}

		public Quaternion rotation {
			get { return transform.rotation; }
			set {
				if (float.IsFinite(value.x) && float.IsFinite(value.y) && float.IsFinite(value.z) && float.IsFinite(value.w)) transform.rotation = value;
				else Debug.LogError("Rigidbody.rotation assign attempt for '" + name + "' is not valid. Input rotation is " + value);
			}
		}

		/// <summary>Relative to the transform's position, in its rotated (unscaled) frame. By default the centre of its colliders.</summary>
		public Vector3 centerOfMass {
			get {
				if (comSet) return comLocal;
				Vector3 sum = Vector3.zero;
				float volume = 0f;
				int count = 0;
				foreach (ColliderBox b in OwnBoxes()) {
					float v = 8f * b.half.x * b.half.y * b.half.z;
					sum += ToBody(b.center) * v;
					volume += v;
					count++;
				}
				if (volume > 1e-9f) return sum / volume;
				if (count == 0) return Vector3.zero;
				sum = Vector3.zero;
				foreach (ColliderBox b in OwnBoxes()) sum += ToBody(b.center);
				return sum / count;
			}
			set {
				if (!Finite(value, "centerOfMass")) return;
				comLocal = value;
				comSet = true;
			}
		}

		public Vector3 worldCenterOfMass {
			get { return transform.position + transform.rotation * centerOfMass; }
		}

		/// <summary>Diagonal inertia (kg m2). By default a solid box around its colliders, with the mass.</summary>
		public Vector3 inertiaTensor {
			get {
				if (inertiaSet) return inertia;
				bool any = false;
				Vector3 lo = Vector3.zero, hi = Vector3.zero;
				foreach (ColliderBox b in OwnBoxes()) {
					for (int k = 0; k < 8; k++) {
						Vector3 c = ToBody(b.Corner(k));
						lo = any ? Vector3.Min(lo, c) : c;
						hi = any ? Vector3.Max(hi, c) : c;
						any = true;
					}
				}
				if (!any) return Vector3.one;
				Vector3 s = hi - lo;
				float m = Mass / 12f;
				return Vector3.Max(new Vector3(m * (s.y * s.y + s.z * s.z), m * (s.x * s.x + s.z * s.z), m * (s.x * s.x + s.y * s.y)), Vector3.one * 1e-4f);
			}
			set {
				if (!Finite(value, "inertiaTensor")) return;
				inertia = value;
				inertiaSet = true;
			}
		}

		public void AddForce(Vector3 force) {
			AddForce(force, ForceMode.Force);
		}

		public void AddForce(Vector3 force, ForceMode mode) {
			if (!Finite(force, "force")) return;
			float dt = Time.fixedDeltaTime;
			switch (mode) {
				case ForceMode.Force: forceSum += force; break;
				case ForceMode.Acceleration: accelSum += force; break;
				case ForceMode.Impulse: forceSum += force / dt; break;
				case ForceMode.VelocityChange: accelSum += force / dt; break;
			}
		}

		public void AddRelativeForce(Vector3 force) {
			AddRelativeForce(force, ForceMode.Force);
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode) {
			AddForce(transform.TransformDirection(force), mode);
		}

		public void AddTorque(Vector3 torque) {
			AddTorque(torque, ForceMode.Force);
		}

		public void AddTorque(Vector3 torque, ForceMode mode) {
			if (!Finite(torque, "torque")) return;
			float dt = Time.fixedDeltaTime;
			switch (mode) {
				case ForceMode.Force: torqueSum += torque; break;
				case ForceMode.Acceleration: angAccelSum += torque; break;
				case ForceMode.Impulse: torqueSum += torque / dt; break;
				case ForceMode.VelocityChange: angAccelSum += torque / dt; break;
			}
		}

		public void AddRelativeTorque(Vector3 torque) {
			AddRelativeTorque(torque, ForceMode.Force);
		}

		public void AddRelativeTorque(Vector3 torque, ForceMode mode) {
			AddTorque(transform.TransformDirection(torque), mode);
		}

		/// <summary>A force at a world point: the force, and its torque about the centre of mass.</summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) {
			AddForceAtPosition(force, position, ForceMode.Force);
		}

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) {
			if (!Finite(force, "force") || !Finite(position, "position")) return;
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
		}

		// Unity refuses non-finite input with an error and keeps the old value.
		bool Finite(Vector3 v, string what) {
			if (float.IsFinite(v.x) && float.IsFinite(v.y) && float.IsFinite(v.z)) return true;
			Debug.LogError("Rigidbody." + what + " assign attempt for '" + name + "' is not valid. Input " + what + " is { " + v.x + ", " + v.y + ", " + v.z + " }.");
			return false;
		}

		Vector3 ToBody(Vector3 world) {
			return Quaternion.Inverse(transform.rotation) * (world - transform.position);
		}

		// The world boxes of the solid (non-trigger) box and mesh colliders that belong to this body.
		internal List<ColliderBox> OwnBoxes() {
			List<ColliderBox> boxes = new List<ColliderBox>();
			foreach (Collider c in GetComponentsInChildren<Collider>()) {
				ColliderBox b;
				if (c.Live && !c.isTrigger && c.attachedRigidbody == this && c.GetBox(out b)) boxes.Add(b);
			}
			return boxes;
		}

		// Unity keeps the mass above a tiny minimum.
		float Mass {
			get { return Mathf.Max(mass, 1e-7f); }
		}

		internal void BeginStep() {
			stepCom = centerOfMass;
			stepInertia = inertiaTensor;
		}

		internal Vector3 StepWorldCom() {
			return transform.position + transform.rotation * stepCom;
		}

		internal Vector3 StepPointVelocity(Vector3 worldPoint) {
			return linearVelocity + Vector3.Cross(angVelocity, worldPoint - StepWorldCom());
		}

		// Angular inverse inertia applied to a world vector.
		internal Vector3 InvInertia(Vector3 w) {
			Quaternion r = transform.rotation;
			Vector3 l = Quaternion.Inverse(r) * w;
			Vector3 i = stepInertia;
			return r * new Vector3(l.x / i.x, l.y / i.y, l.z / i.z);
		}

		// Mass the body shows to an impulse at world offset r (from the centre of mass) along unit direction n.
		internal float EffectiveMass(Vector3 r, Vector3 n) {
			float k = 1f / Mass + Vector3.Dot(n, Vector3.Cross(InvInertia(Vector3.Cross(r, n)), r));
			return k > 1e-9f ? 1f / k : 0f;
		}

		internal void ApplyImpulse(Vector3 impulse, Vector3 r) {
			linearVelocity += impulse / Mass;
			angVelocity += InvInertia(Vector3.Cross(r, impulse));
		}

		internal void ClearForces() {
			forceSum = accelSum = torqueSum = angAccelSum = Vector3.zero;
		}

		internal void ApplyConstraints() {
			RigidbodyConstraints c = constraints;
			if ((c & RigidbodyConstraints.FreezePositionX) != 0) linearVelocity.x = 0f;
			if ((c & RigidbodyConstraints.FreezePositionY) != 0) linearVelocity.y = 0f;
			if ((c & RigidbodyConstraints.FreezePositionZ) != 0) linearVelocity.z = 0f;
			if ((c & RigidbodyConstraints.FreezeRotationX) != 0) angVelocity.x = 0f;
			if ((c & RigidbodyConstraints.FreezeRotationY) != 0) angVelocity.y = 0f;
			if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) angVelocity.z = 0f;
		}

		/// <summary>Forces, gravity, drag, the speed limit and constraints into the velocities for a step.</summary>
		internal void IntegrateVelocity(float dt) {
			Vector3 a = accelSum + forceSum / Mass;
			if (useGravity) a += Physics.gravity;
			linearVelocity += a * dt;
			angVelocity += (InvInertia(torqueSum) + angAccelSum) * dt;
			// Drag as PhysX damps: v *= 1 / (1 + dt * drag).
			linearVelocity *= 1f / (1f + dt * Mathf.Max(drag, 0f));
			angVelocity *= 1f / (1f + dt * Mathf.Max(angularDrag, 0f));
			if (angVelocity.magnitude > maxAngularVelocity) angVelocity = angVelocity.normalized * maxAngularVelocity;
			ApplyConstraints();
		}

		/// <summary>Moves the transform by the velocities: the centre of mass along, the rotation about it.</summary>
		internal void IntegratePose(float dt) {
			Transform t = transform;
			Vector3 com = stepCom;
			Vector3 worldCom = t.position + t.rotation * com;
			Quaternion rot = t.rotation;
			float w = angVelocity.magnitude;
			if (w > 1e-9f) {
				rot = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angVelocity / w) * rot;
				float n = Mathf.Sqrt(Quaternion.Dot(rot, rot));
				rot = new Quaternion(rot.x / n, rot.y / n, rot.z / n, rot.w / n);
			}
			worldCom += linearVelocity * dt;
			t.rotation = rot;
			t.position = worldCom - rot * com;
		}
	}
}

// Stand-in for Unity's WheelCollider, WheelHit and JointSpring: a ray-cast wheel on a spring; Physics.Simulate works it each step.
namespace UnityEngine {
	public struct JointSpring {
		public float spring;
		public float damper;
		/// <summary>Rest point of the suspension, 0 fully extended .. 1 fully compressed.</summary>
		public float targetPosition;
	}

	public struct WheelHit {
		public Collider collider;
		public Vector3 point;
		public Vector3 normal;
		public Vector3 forwardDir;
		public Vector3 sidewaysDir;
		/// <summary>Suspension force pressing on the ground (N).</summary>
		public float force;
		/// <summary>Sliding speeds at the contact (m/s): along the wheel when it is locked, and sideways.</summary>
		public float forwardSlip;
		public float sidewaysSlip;
	}

	public class WheelCollider : Collider {
		// Friction of the contact: rolling resistance, the grip limit for braking and sideways.
		internal const float RollingFriction = 0.015f;
		internal const float ForwardGrip = 1.0f;
		internal const float SidewaysGrip = 1.0f;

		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float suspensionDistance = 0.1f;
		public JointSpring suspensionSpring = new JointSpring { spring = 5500f, damper = 1000f, targetPosition = 0f };
		public float brakeTorque;

		internal bool grounded;
		internal WheelHit lastHit;
		internal float rpmValue;

		public float rpm {
			get { return rpmValue; }
		}

		public bool isGrounded {
			get { return grounded && Live; }
		}

		/// <summary>The contact of the last physics step; false while the wheel is off the ground.</summary>
		public bool GetGroundHit(out WheelHit hit) {
			hit = isGrounded ? lastHit : default(WheelHit);
			return isGrounded;
		}

		// The wheel has no box: it is a ray, and ray casts and triggers pass it by.
		internal Vector3 WorldCenter {
			get { return transform.TransformPoint(center); }
		}

		/// <summary>Casts the suspension ray; force and friction on the body come from Physics.WheelForces.</summary>
		internal bool FindGround(Rigidbody body, out RaycastHit hit, out float compression) {
			Vector3 up = transform.up;
			// Cast from one radius above the wheel centre, so a deeply pressed wheel still finds ground.
			Vector3 origin = WorldCenter + up * radius;
			compression = 0f;
			if (!Physics.Cast(origin, -up, suspensionDistance + 2f * radius, ~0, false, body, out hit)) return false;
			compression = suspensionDistance + 2f * radius - hit.distance;
			return true;
		}
	}
}

// Stand-in for the engine's physics: no solver and no gravity. Bodies take torques, are damped by
// their drag and move by their velocity each step; joints and materials hold what is set on them;
// contacts come from the start's touch and part commands (see shared/engine.md).
namespace UnityEngine {
	public class Rigidbody : Component {
		public float mass = 1;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float drag;
		public float angularDrag = 0.05f;
		public int solverIterationCount = 6;
		Vector3 torque;

		/// <summary>Adds a torque about the body's own axes, applied at the next physics step.</summary>
		public void AddRelativeTorque(float x, float y, float z) { torque += transform.rotation * new Vector3(x, y, z); }

		internal void Step(float dt) {
			angularVelocity += torque / mass * dt;
			torque = Vector3.zero;
			velocity /= 1 + dt * drag;
			angularVelocity /= 1 + dt * angularDrag;
			if(velocity != Vector3.zero) {
				transform.position += velocity * dt;
			}
		}
	}

	public class PhysicMaterial {
		public float staticFriction = 0.6f;
	}

	public struct JointLimits {
		public float min, max;
	}

	public struct SoftJointLimit {
		public float spring, damper;
	}

	public class HingeJoint : Component {
		public JointLimits limits;
		public float angle;
		public bool useLimits;
		public float breakForce = float.PositiveInfinity;
	}

	public class ConfigurableJoint : Component {
		public SoftJointLimit linearLimit;
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
	}

	public class CapsuleCollider : Collider {
	}

	public struct ContactPoint {
		public Vector3 point, normal;
	}

	/// <summary>A contact as one side sees it: the point and normal are the other's.</summary>
	public class Collision {
		public readonly ContactPoint[] contacts;
		public readonly Vector3 relativeVelocity;
		public readonly Vector3 impactForceSum;

		internal Collision(Collider self, Collider other) {
			Rigidbody mine = self.rigidbody, theirs = other.rigidbody;
			contacts = new[] { new ContactPoint { point = other.transform.position, normal = other.transform.rotation * Vector3.up } };
			relativeVelocity = (mine ? mine.velocity : Vector3.zero) - (theirs ? theirs.velocity : Vector3.zero);
			impactForceSum = relativeVelocity * (theirs ? theirs.mass : 1);
		}
	}
}

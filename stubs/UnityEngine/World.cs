// Stand-in for the Unity engine, not the engine itself: vectors, a transform that only
// translates, box colliders, rays, the camera, walking agents, animations and text.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return this * (1f / magnitude); } }

		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	// Position is the parent's plus localPosition; directions pass through unchanged.
	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Vector3 forward = new Vector3(0f, 0f, 1f), up = new Vector3(0f, 1f, 0f);

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 TransformPoint(Vector3 p) { return position + p; }
		public Vector3 InverseTransformPoint(Vector3 p) { return p - position; }
		public Vector3 TransformDirection(Vector3 d) { return d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return d; }

		public void LookAt(Transform target) {
			forward = (target.position - position).normalized;
		}

		internal bool isUnder(Transform t) {
			return this == t || (parent != null && parent.isUnder(t));
		}
	}

	// An axis-aligned box around its transform's position.
	public class BoxCollider : Component {
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public Transform transform;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			return cast(ray.origin, ray.direction, float.PositiveInfinity, out hit);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit) {
			return cast(start, end - start, 1f, out hit);
		}

		// The nearest box that the ray enters within max lengths of d; a box that the ray starts
		// in or on is not hit.
		static bool cast(Vector3 o, Vector3 d, float max, out RaycastHit hit) {
			hit = new RaycastHit();
			foreach(BoxCollider box in Engine.all<BoxCollider>()) {
				Vector3 c = box.transform.position;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for(int i = 0; i < 3; i++) {
					float a = (c[i] - box.size[i] / 2f - o[i]) / d[i], b = (c[i] + box.size[i] / 2f - o[i]) / d[i];
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if(near > 0f && near <= far && near <= max) {
					max = near;
					hit.point = o + d * near;
					hit.transform = box.transform;
				}
			}
			return hit.transform != null;
		}
	}

	public class Camera : Component {
		public static Camera main {
			get {
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}

		// A pinhole along forward and up, with half the screen's height one unit off the axis.
		public Ray ScreenPointToRay(Vector3 p) {
			Transform t = transform;
			float half = Screen.height / 2f;
			Vector3 right = Vector3.Cross(t.up, t.forward);
			return new Ray(t.position, t.forward + right * ((p.x - Screen.width / 2f) / half) + t.up * ((p.y - half) / half));
		}
	}

	// Walks straight at its destination at a fixed speed and lands on it exactly, unless it has a
	// stopping distance.
	public class NavMeshAgent : Component {
		public float speed = 3.5f;
		public float stoppingDistance;
		public bool pathPending { get; private set; }
		Vector3 destination;
		bool hasPath;

		public float remainingDistance { get { return hasPath && !pathPending ? Vector3.Distance(transform.position, destination) : 0f; } }

		// The path is found on the agent's next step.
		public void SetDestination(Vector3 target) {
			destination = target;
			hasPath = pathPending = true;
		}

		// The agent halts on the first step that ends within stoppingDistance of the destination.
		internal void move(float seconds) {
			pathPending = false;
			Vector3 way = destination - transform.position;
			if(!hasPath || way.magnitude <= stoppingDistance) return;
			transform.position = way.magnitude > speed * seconds ? transform.position + way * (speed * seconds / way.magnitude) : destination;
		}
	}

	// Records the clip that plays.
	public class Animation : Component {
		public string playing;

		public void Play(string clip) {
			playing = clip;
		}

		public void CrossFade(string clip) {
			playing = clip;
		}
	}

	public class TextMesh : Component {
		public string text;
	}

	public static class Random {
		static System.Random random = new System.Random();

		// The max is excluded.
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}

		public static float Range(float min, float max) {
			return min + (float)random.NextDouble() * (max - min);
		}
	}
}

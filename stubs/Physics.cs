// Stand-in for the Unity engine's camera and physics: an orthographic camera that maps screen pixels
// to the world, rays tested against axis-aligned box colliders, and bodies that take impulses but are
// not simulated.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main;

		public bool orthographic;

		public float orthographicSize = 5f;

		public int pixelWidth = 800;

		public int pixelHeight = 600;

		private void Awake()
		{
			if (!main)
			{
				main = this;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unitsPerPixel = 2f * orthographicSize / pixelHeight;
			Vector3 local = new Vector3((position.x - pixelWidth / 2f) * unitsPerPixel, (position.y - pixelHeight / 2f) * unitsPerPixel, position.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(position), transform.rotation * new Vector3(0f, 0f, 1f));
	}

	public struct Ray
	{
		public Vector3 origin;

		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;

		public Collider collider;

		public float distance;
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;

		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	public enum ForceMode
	{
		Impulse
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;

		public Vector3 velocity;

		/// <summary>
		/// An impulse on a body of mass 1: it adds to the velocity.
		/// </summary>
		public void AddForce(float x, float y, float z, ForceMode mode)
		{
			velocity += new Vector3(x, y, z);
		}
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest hit of the ray on the boxes of the live BoxColliders whose layer is in the mask.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = maxDistance };
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
			{
				if ((layerMask & (1 << box.gameObject.layer)) == 0)
				{
					continue;
				}
				Vector3 center = box.transform.position + box.center;
				float near = 0f;
				// Searching no further than the nearest hit so far keeps the nearest box.
				float far = hitInfo.distance;
				for (int axis = 0; axis < 3 && near <= far; axis++)
				{
					float min = (center[axis] - box.size[axis] / 2f - ray.origin[axis]) / ray.direction[axis];
					float max = (center[axis] + box.size[axis] / 2f - ray.origin[axis]) / ray.direction[axis];
					near = Mathf.Max(near, Mathf.Min(min, max));
					far = Mathf.Min(far, Mathf.Max(min, max));
				}
				if (near <= far)
				{
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, collider = box, distance = near };
				}
			}
			return hitInfo.collider;
		}
	}
}

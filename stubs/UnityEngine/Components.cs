// Stand-in for the Unity engine (host): colliders, camera, animator and physics queries, kept as plain
// data. Nothing is rendered or simulated, so a raycast hits nothing.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size;
	}

	public enum CameraClearFlags { Skybox = 1, Depth = 3 }

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;
		public bool orthographic;
		public float depth, orthographicSize = 5f;

		public Ray ScreenPointToRay (Vector3 position) { return new Ray (position, new Vector3 (0, 0, 1)); }
	}

	public class Animator : Behaviour
	{
		public void SetInteger (string name, int value) { }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit ();
			return false;
		}
	}
}

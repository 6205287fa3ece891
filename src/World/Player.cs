using System.Collections;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>The player's own role on the scene. A move records where it goes and what it does there.</summary>
	public class RolePlayer : UserPlayer
	{
		// What is done at a route's end.
		public const int NONE = 0, SCENE = 1, NPC_TALK = 2, HOOK = 3, PRODUCE_HOOK = 4;
		private static RolePlayer instance;
		public AnimationControl animationControl = new AnimationControl ();
		public Vector2 target;
		public int action;
		public ArrayList path;

		public RolePlayer (ScData data) : base (data) { }

		/// <summary>The logged-in role's player, put on the scene by its role id (again once the scene's objects are gone).</summary>
		public static RolePlayer getInstance ()
		{
			RoleData role = PlayerData.getInstance ().data;
			if (instance == null || instance.data.roleId != role.roleId || instance.self == null) {
				instance = new RolePlayer (new AnData { roleId = role.roleId, kind = AnKind.USER });
				ThingUtil.add (instance);
			}
			return instance;
		}

		public RoleData roleData { get { return PlayerData.getInstance ().data; } }

		public Vector2 currentPoint { get { return new Vector2 (data.px, data.py); } }

		public void moveToObject (Vector2 point, int action)
		{
			target = point;
			this.action = action;
		}

		public void changePath ()
		{
			path = null;
		}

		public void walking (ArrayList path)
		{
			this.path = path;
			target = (Vector2)path [path.Count - 1];
		}

		/// <summary>Arrived: the player stands at the route's end.</summary>
		public void onReachTarget ()
		{
			data.px = (int)target.x;
			data.py = (int)target.y;
			self.transform.localPosition = new Vector3 (data.px, 0, data.py);
			path = null;
		}
	}

	public class GlobalVar
	{
		public static RolePlayer player { get { return RolePlayer.getInstance (); } }
		public static ThingContainer thingContainer = new ThingContainer ();
		public static MainPanel mainPanel { get { return MainPanel.Instance; } }
		private static Collider mapClick;
		// The map's click catcher; shut while a window must not let clicks reach the map.
		public static Collider mapClickCollider {
			get { return mapClick != null ? mapClick : mapClick = new GameObject ("mapClick").AddComponent<BoxCollider> (); }
		}
		// The screen's width in UI units; with no screen, the 1136 the UI is laid out for.
		public static int fullScreenWidth = 1136;
		// A story scene is playing.
		public static bool isDramaing;
	}
}

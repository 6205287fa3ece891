using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>A point on a scene's map.</summary>
	public class BaseVo
	{
		public int posX, posY, sceneId;
	}

	/// <summary>A route's end: the point, the thing there and what is done on arrival (a RolePlayer action).</summary>
	public class AutoRouteVO : BaseVo
	{
		public int action, thingId;
		public Vector2 absolute;
	}

	/// <summary>Routes across the world; there is no map, so a route records its end and hands the point to the player.</summary>
	public class WorldMapUtil
	{
		public static AutoRouteVO endPoint;

		public static void setEndVo (BaseVo vo) { }

		public static void moveTo (AutoRouteVO vo)
		{
			endPoint = vo;
			GlobalVar.player.moveToObject (vo.absolute, vo.action);
		}
	}

	public class MoveUtil
	{
		/// <summary>The path between two points: with no map to walk round, straight from one to the other.</summary>
		public static ArrayList gotoPoint (Vector2 from, Vector2 to)
		{
			return new ArrayList { from, to };
		}

		public static bool canMove ()
		{
			return !GlobalVar.isDramaing;
		}
	}

	/// <summary>Auto-fight (hook) on the current scene.</summary>
	public class HookControl
	{
		public static readonly HookControl Instance = new HookControl ();
		public bool isHook;
		// Scene ids where auto-fight does not gather.
		public List<string> noAutoCollecting = new List<string> ();

		public void HookChange () { isHook = !isHook; }
		public void Stop () { isHook = false; }
	}

	public class FightControl
	{
		/// <summary>Whether the thing with this config id on the scene is one to gather.</summary>
		public static bool canCollect (string cid)
		{
			foreach (ThingPlayer t in ThingUtil.things.Values)
				if (t.data.cid == cid && t.data.kind == AnKind.COLLECT)
					return true;
			return false;
		}
	}

	/// <summary>The bar of a skill being prepared (a capture, a dig), named collect_bg2 under the things' root; it ends by itself.</summary>
	public class SkillPrepare : MonoBehaviour
	{
		public static SkillPrepare instance;
		public ThingPlayer player;

		public static SkillPrepare getInstance ()
		{
			if (instance == null) {
				instance = UICreate.create<SkillPrepare> (DataUtils.getThingGo, 0, 0, 0);
				instance.name = "collect_bg2";
			}
			return instance;
		}

		public void show (ThingPlayer player, float seconds)
		{
			this.player = player;
			CancelInvoke ("stop");
			Invoke ("stop", seconds);
		}

		public void stop ()
		{
			instance = null;
			DestroyImmediate (gameObject);
		}
	}
}

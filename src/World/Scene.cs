using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class MapConfig
	{
		/// <summary>The scene the role is in.</summary>
		public static string currSceneId { get { return PlayerData.getInstance ().data.sceneId + ""; } }
	}

	/// <summary>Scene facts from config/scene.json: per scene id its type (none for an open-world scene) and effects.</summary>
	public class MapUtil
	{
		/// <summary>The type of a scene; 0 means the current one.</summary>
		public static string sceneType (int sceneId)
		{
			return JsonUtil.getString (ConfigManager.getInstance ().getMiniJson ("scene"), (sceneId == 0 ? MapConfig.currSceneId : sceneId + "") + ".type");
		}

		public static bool isBaseScene (int sceneId)
		{
			return string.IsNullOrEmpty (sceneType (sceneId));
		}

		/// <summary>The scene's effect list (src, px, py, scale, rotation each), empty when it has none.</summary>
		public static object getEffects (int sceneId)
		{
			return JsonUtil.getMiniObject (ConfigManager.getInstance ().getMiniJson ("scene"), sceneId + ".effects") ?? new List<object> ();
		}
	}

	/// <summary>Dungeon state and the scene tests, read by the current scene's type.</summary>
	public class FuBenUtil
	{
		private static FuBenUtil instance;
		public static int strength, left_strength_buy;
		public static bool isfail;
		// Per scene, the step of its walkable area (dungeon waves open it step by step).
		public Dictionary<int, int> mpt = new Dictionary<int, int> ();

		public static FuBenUtil getInstance ()
		{
			return instance ?? (instance = new FuBenUtil ());
		}

		public void changeMpt (int sceneId, int step)
		{
			mpt [sceneId] = step;
		}

		public static bool isFuben () { return !MapUtil.isBaseScene (0); }
		public static bool isFactionVS () { return MapUtil.sceneType (0) == "factionVS"; }
		public static bool isPeakEliminate () { return MapUtil.sceneType (0) == "peakEliminate"; }
		public static bool isPeakPromot () { return MapUtil.sceneType (0) == "peakPromot"; }
		public static bool isSpanLadderFuBen (int sceneId) { return MapUtil.sceneType (sceneId) == "spanLadder"; }
		// The span (cross-server) ladder is played on another server.
		public static bool isCrossServer { get { return isSpanLadderFuBen (0); } }
		public static bool isZhenMoFuben () { return MapUtil.sceneType (0) == "zhenMo"; }
		// Each floor's next one is 100 higher; the last floor has none.
		public static bool isZhenMoLastFuben () { return isZhenMoFuben () && MapUtil.sceneType (int.Parse (MapConfig.currSceneId) + 100) != "zhenMo"; }
		public static bool isQuartetChase (int sceneId) { return MapUtil.sceneType (sceneId) == "quartetChase"; }
		public static bool isQuartetEscape (int sceneId) { return MapUtil.sceneType (sceneId) == "quartetEscape"; }
		public static bool isQuartetResuce (int sceneId) { return MapUtil.sceneType (sceneId) == "quartetResuce"; }
	}
}

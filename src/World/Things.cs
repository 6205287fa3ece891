using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>Kinds of things on the scene.</summary>
	public class AnKind
	{
		public const int USER = 1, MONSTER = 2, EFFECT = 3, COLLECT = 4;
	}

	/// <summary>What the scene knows of a thing (an effect or anything else placed on the map).</summary>
	public class ScData
	{
		public long roleId;
		public int kind;
		public string category, cid, srcCid, nickname;
		public int px, py;
		public long flag;
		public Vector3 scale = Vector3.one, rotation;
	}

	/// <summary>A living thing: monster, role or NPC.</summary>
	public class AnData : ScData
	{
		public int hp, maxHp;
	}

	/// <summary>A thing on the scene: its data and an object at its map point (x, 0, y); no model is drawn.</summary>
	public class ThingPlayer
	{
		public ScData data;
		public GameObject self;
		public GameObject avatar { get { return self; } }

		public ThingPlayer (ScData data)
		{
			this.data = data;
			self = new GameObject (data.roleId + "");
			self.transform.parent = DataUtils.getThingGo.transform;
			self.transform.localPosition = new Vector3 (data.px, 0, data.py);
		}

		public void updateDisplayName (string name)
		{
			data.nickname = name;
		}
	}

	/// <summary>Another player's role.</summary>
	public class UserPlayer : ThingPlayer
	{
		// Whether other players are shown.
		public static bool isShow = true;
		// Set once the god ring's rebirth has been shown on this role (nothing is drawn here).
		public bool rebirthShown;
		public UserPlayer (ScData data) : base (data) { }

		public void showRebirth () { rebirthShown = true; }
	}

	public class AnimationControl
	{
		public int action;
		public void SetAction (int action, int type) { this.action = action; }
	}

	/// <summary>The things on the scene, by id.</summary>
	public class ThingUtil
	{
		internal static Dictionary<long, ThingPlayer> things = new Dictionary<long, ThingPlayer> ();

		public static ThingPlayer getThingById (long id)
		{
			ThingPlayer t;
			things.TryGetValue (id, out t);
			return t;
		}

		internal static void add (ThingPlayer t)
		{
			removeThing (t.data.roleId);
			things [t.data.roleId] = t;
		}

		public static void addEffect (ScData vo) { add (new ThingPlayer (vo)); }

		public static void addAnimal (AnData vo) { add (vo.kind == AnKind.USER ? new UserPlayer (vo) : new ThingPlayer (vo)); }

		public static void removeThing (long id)
		{
			ThingPlayer t = getThingById (id);
			if (t == null)
				return;
			things.Remove (id);
			Object.Destroy (t.self);
		}

		/// <summary>Things the server puts on the scene or changes (80400912): each is placed anew as it is sent.</summary>
		public static void rThings (object body)
		{
			Proto.Proto80400912 msg = MsgUtil.read<Proto.Proto80400912> (body);
			if (msg != null)
				foreach (Proto.ProtoThing t in msg.thing_list)
					addAnimal (new AnData { roleId = t.id, kind = t.kind, cid = t.cid, srcCid = t.cid, nickname = t.name, flag = t.flag,
						hp = t.hp, maxHp = t.max_hp, px = t.x, py = t.y });
		}

		/// <summary>Things gone from the scene (80400913).</summary>
		public static void rRemoveThings (object body)
		{
			Proto.Proto80400913 msg = MsgUtil.read<Proto.Proto80400913> (body);
			if (msg != null)
				foreach (long id in msg.ids)
					removeThing (id);
		}
	}

	/// <summary>Tab targeting: each call gives the next thing of a kind, in turn.</summary>
	public class TabThing
	{
		private static TabThing instance;
		private long last;

		public static TabThing getInstance ()
		{
			return instance ?? (instance = new TabThing ());
		}

		public long nextThingId (int kind)
		{
			List<long> ids = new List<long> ();
			foreach (ThingPlayer t in ThingUtil.things.Values)
				if (t.data.kind == kind)
					ids.Add (t.data.roleId);
			if (ids.Count == 0)
				return 0;
			last = ids [(ids.IndexOf (last) + 1) % ids.Count];
			return last;
		}
	}

	/// <summary>The scene's things; genrateEffect places the scene's configured effects, ids 100 and up.</summary>
	public class ThingContainer
	{
		public void genrateEffect ()
		{
			List<object> effects = MapUtil.getEffects (int.Parse (MapConfig.currSceneId)) as List<object>;
			for (int i = 0; i < effects.Count; i++) {
				Dictionary<string, object> e = effects [i] as Dictionary<string, object>;
				ThingUtil.addEffect (new ScData { roleId = 100 + i, kind = AnKind.EFFECT, srcCid = e ["src"].ToString (),
					px = int.Parse (e ["px"].ToString ()), py = int.Parse (e ["py"].ToString ()) });
			}
		}
	}

	public class AnUtil
	{
		/// <summary>The model id of a role of this career and sex (models are placeholders here).</summary>
		public static string getUserCId (int career, int sex)
		{
			return "role_" + career + "_" + sex;
		}
	}
}

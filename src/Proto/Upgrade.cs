/*
 * Protobuf-net contracts for the upgrade features. Small messages carry an id, skill_id, ring_id
 * or auto_buy value, and larger ones carry levels, progress and records such as ProtoBeastEvolve,
 * ProtoGodRing, ProtoAIllusion and ProtoMagicAppliancesInfo. Several messages share one shape but
 * stay separate types, so each can change on its own. Fields are matched by ProtoMember number
 * only, lists start empty, and nested records stay null when absent.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Proto
{
	/// <summary>
	/// Proto11400152 has no fields, so it serializes to zero bytes.
	/// </summary>
	[ProtoContract] public class Proto11400152 { }
	[ProtoContract]
	public class Proto11400527
	{
		[ProtoMember(1)] public int type;
		[ProtoMember(2)] public int auto_buy;
	}
	[ProtoContract]
	public class Proto11400528
	{
		[ProtoMember(1)] public int type;
		[ProtoMember(2)] public int auto_buy;
	}
	[ProtoContract] public class Proto11403102 { [ProtoMember(1)] public int auto_buy; }
	/// <summary>
	/// The field here is named skil_id while its neighbours use skill_id. Only tag 1 goes on the
	/// wire, so the spelling matters to C# callers alone.
	/// </summary>
	[ProtoContract] public class Proto11403103 { [ProtoMember(1)] public int skil_id; }
	[ProtoContract] public class Proto11403104 { [ProtoMember(1)] public int skill_id; }
	[ProtoContract] public class Proto11403403 { [ProtoMember(1)] public int skill_id; }
	[ProtoContract] public class Proto11403404 { [ProtoMember(1)] public int skill_id; }
	[ProtoContract] public class Proto11403201 { [ProtoMember(1)] public int auto_buy; }
	[ProtoContract] public class Proto11403202 { [ProtoMember(1)] public int id; }
	[ProtoContract] public class Proto11403203 { [ProtoMember(1)] public int id; }
	[ProtoContract]
	public class Proto11403302
	{
		[ProtoMember(1)] public int ring_id;
		[ProtoMember(2)] public int select;
	}
	[ProtoContract]
	public class Proto11403303
	{
		[ProtoMember(1)] public int ring_id;
		[ProtoMember(2)] public int select_type;
		[ProtoMember(3)] public int auto_buy;
	}
	[ProtoContract]
	public class Proto11403304
	{
		[ProtoMember(1)] public int ring_id;
		[ProtoMember(2)] public int pack_index;
	}
	[ProtoContract]
	public class Proto51400502
	{
		[ProtoMember(1)] public List<ProtoBeastEvolve> beast_evolve = new List<ProtoBeastEvolve>();
		[ProtoMember(2)] public List<ProtoBeastInfo> beast_set = new List<ProtoBeastInfo>();
	}
	/// <summary>
	/// The three evolve messages share one shape: a single ProtoBeastEvolve at tag 1. evolve_type
	/// is that record, not an int, and it is null when left out.
	/// </summary>
	[ProtoContract] public class Proto51400527 { [ProtoMember(1)] public ProtoBeastEvolve evolve_type; }
	[ProtoContract] public class Proto51400528 { [ProtoMember(1)] public ProtoBeastEvolve evolve_type; }
	[ProtoContract] public class Proto51400529 { [ProtoMember(1)] public ProtoBeastEvolve evolve_type; }
	[ProtoContract]
	public class Proto51401904
	{
		[ProtoMember(1)] public int curr_lvl;
		[ProtoMember(2)] public int id;
		[ProtoMember(3)] public int curr_exp;
		[ProtoMember(4)] public int first_id;
		/// <summary>
		/// Here illusion_list holds ProtoAIllusion at tag 5, with id at 2 and first_id at 4.
		/// Proto51403205 instead holds SpoorIllusionInfo at tag 1, with id at 2 and first_id at 3,
		/// so the two messages are not interchangeable on the wire.
		/// </summary>
		[ProtoMember(5)] public List<ProtoAIllusion> illusion_list = new List<ProtoAIllusion>();
	}
	[ProtoContract]
	public class Proto51403101
	{
		[ProtoMember(1)] public int is_max_level;
		[ProtoMember(2)] public int level;
		[ProtoMember(3)] public int progress;
	}
	[ProtoContract]
	public class Proto51403102
	{
		[ProtoMember(1)] public int is_max_level;
		[ProtoMember(2)] public int skill_level;
		[ProtoMember(3)] public int cost_item;
	}
	[ProtoContract] public class Proto51403202 { [ProtoMember(1)] public int id; }
	[ProtoContract] public class Proto51403203 { [ProtoMember(1)] public int id; }
	[ProtoContract]
	public class Proto51403204
	{
		[ProtoMember(1)] public int spoor_lv;
		[ProtoMember(2)] public int progress_upper;
		/// <summary>
		/// spoor_progress is a float and is sent as a fixed 32-bit value. Turning it into an int on
		/// one side alone would break the decoding of this tag.
		/// </summary>
		[ProtoMember(3)] public float spoor_progress;
	}
	[ProtoContract]
	public class Proto51403205
	{
		[ProtoMember(1)] public List<SpoorIllusionInfo> illusion_list = new List<SpoorIllusionInfo>();
		[ProtoMember(2)] public int id;
		[ProtoMember(3)] public int first_id;
	}
	[ProtoContract]
	public class Proto51403301
	{
		/// <summary>
		/// ring_id and ring_info are two separate repeated fields, and nothing here ties the count
		/// or order of one to the other.
		/// </summary>
		[ProtoMember(1)] public List<int> ring_id = new List<int>();
		[ProtoMember(2)] public List<ProtoGodRing> ring_info = new List<ProtoGodRing>();
	}
	[ProtoContract] public class Proto51403303 { [ProtoMember(1)] public ProtoGodRing ring_info; }
	[ProtoContract]
	public class ProtoGodRing
	{
		[ProtoMember(1)] public int id;
		[ProtoMember(2)] public int level;
		[ProtoMember(3)] public int process;
		[ProtoMember(4)] public int select;
	}
	[ProtoContract]
	public class Proto51403401
	{
		[ProtoMember(1)] public int level;
		[ProtoMember(2)] public List<int> skill_level_list = new List<int>();
		[ProtoMember(3)] public List<int> skill_list = new List<int>();
	}
	[ProtoContract]
	public class Proto51403404
	{
		[ProtoMember(1)] public int is_max_level;
		[ProtoMember(2)] public int skill_level;
		[ProtoMember(3)] public int cost_item;
	}
	[ProtoContract] public class Proto51403802 { [ProtoMember(1)] public ProtoMagicAppliancesInfo info; }
	[ProtoContract]
	public class Proto51403803
	{
		[ProtoMember(1)] public int type;
		[ProtoMember(2)] public int lvl;
		[ProtoMember(3)] public int process;
	}
	[ProtoContract]
	public class Proto80401306
	{
		/// <summary>
		/// This message uses the same names as ProtoAIllusion (id, last_sec, type, unlock) but
		/// under other tag numbers, and it adds curr_lvl and curr_exp. A ProtoAIllusion therefore
		/// cannot be read from its bytes.
		/// </summary>
		[ProtoMember(1)] public int id;
		[ProtoMember(2)] public int last_sec;
		[ProtoMember(3)] public int type;
		[ProtoMember(4)] public bool unlock;
		[ProtoMember(5)] public int curr_lvl;
		[ProtoMember(6)] public int curr_exp;
	}
	[ProtoContract] public class Proto81400110 { }
	[ProtoContract] public class Proto81400112 { [ProtoMember(1)] public long target_id; }
	[ProtoContract]
	public class Proto81400113
	{
		[ProtoMember(1)] public int ring_id;
		[ProtoMember(2)] public int item_bind;
	}
	[ProtoContract]
	public class SpoorIllusionInfo
	{
		[ProtoMember(1)] public int illusion_id;
		[ProtoMember(2)] public int left_sec;
		[ProtoMember(3)] public bool forever;
	}
	[ProtoContract]
	public class ProtoAIllusion
	{
		[ProtoMember(1)] public bool unlock;
		[ProtoMember(2)] public int id;
		[ProtoMember(3)] public int last_sec;
		[ProtoMember(4)] public int type;
	}
	[ProtoContract]
	public class ProtoBeastEvolve
	{
		/// <summary>
		/// degree is a float, like spoor_progress, so it keeps the fixed 32-bit wire form.
		/// </summary>
		[ProtoMember(1)] public int lvl;
		[ProtoMember(2)] public float degree;
		[ProtoMember(3)] public int bind_beast;
		[ProtoMember(4)] public int type;
	}
	[ProtoContract]
	public class ProtoBeastInfo
	{
		[ProtoMember(1)] public int beast_id;
		[ProtoMember(2)] public int beast_sort;
		[ProtoMember(3)] public string beast_name;
	}
	[ProtoContract]
	public class ProtoMagicAppliancesInfo
	{
		[ProtoMember(1)] public int type;
		/// <summary>
		/// additionals is a repeated int, and a message with none decodes to the empty list made by
		/// the initializer.
		/// </summary>
		[ProtoMember(2)] public List<int> additionals = new List<int>();
		[ProtoMember(3)] public int quality;
		[ProtoMember(4)] public int seal_lv;
		[ProtoMember(5)] public int seal_process;
		[ProtoMember(6)] public int smelt_lv;
	}
}

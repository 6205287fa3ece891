/*
 * Declares protobuf-net contracts, plain public-field classes whose wire layout is set by each
 * ProtoMember number, not by the field's name or its place in the class. ProtoThing,
 * ProtoScriptInfo and ProtoMountainKingRank appear here only as list elements of other contracts,
 * so a tag change in one of them changes every message that nests it. Every list starts empty, so
 * an absent repeated field reads back as an empty list rather than null. Absent numbers read back
 * as 0, and absent strings stay null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Proto
{
	[ProtoContract]
	public class Proto50400903
	{
		/// <summary>
		/// Tags 1 to 8 must stay unique within the class, and renumbering one sends old payloads
		/// into the wrong field. Tag 1 as a varint has the key byte (1 &lt;&lt; 3) | 0 = 0x08.
		/// </summary>
		[ProtoMember(1)] public int current_wave;
		/// <summary>
		/// Strings can't be packed, so each name goes out as its own length-delimited entry under
		/// tag 2 (key byte (2 &lt;&lt; 3) | 2 = 0x12), in list order.
		/// </summary>
		[ProtoMember(2)] public List<string> boss_name = new List<string>();
		[ProtoMember(3)] public int left_sec;
		[ProtoMember(4)] public int total_sec;
		[ProtoMember(5)] public int hatch_cond;
		[ProtoMember(6)] public int total_wave;
		[ProtoMember(7)] public int killed_monster;
		[ProtoMember(8)] public int hatch_sort;
	}
	[ProtoContract]
	public class Proto80400902
	{
		/// <summary>
		/// hatch_sort, killed_monster and hatch_cond also appear in Proto50400903, but here they
		/// sit at tags 2, 3 and 4 and there at 8, 7 and 5, so the same bytes can't be read as both
		/// messages.
		/// </summary>
		[ProtoMember(1)] public int left_monster;
		[ProtoMember(2)] public int hatch_sort;
		[ProtoMember(3)] public int killed_monster;
		[ProtoMember(4)] public int hatch_cond;
	}
	[ProtoContract]
	public class Proto80400904
	{
		/// <summary>
		/// current_wave and total_wave sit at tags 1 and 3 here, but at tags 1 and 6 in
		/// Proto50400903.
		/// </summary>
		[ProtoMember(1)] public int current_wave;
		[ProtoMember(2)] public int finish_wave;
		[ProtoMember(3)] public int total_wave;
	}
	/// <summary>
	/// Without IsPacked, protobuf-net writes each int as its own tag-1 varint entry.
	/// </summary>
	[ProtoContract] public class Proto80400929 { [ProtoMember(1)] public List<int> property = new List<int>(); }
	[ProtoContract]
	public class Proto80401411
	{
		[ProtoMember(1)] public List<ProtoPairObj> hand = new List<ProtoPairObj>();
		[ProtoMember(2)] public List<ProtoPairObj> max = new List<ProtoPairObj>();
		[ProtoMember(3)] public int left_time;
	}
	[ProtoContract]
	public class Proto80401601
	{
		/// <summary>
		/// boss_id holds 64-bit values, and narrowing the list to int would cut any id above
		/// 2,147,483,647.
		/// </summary>
		[ProtoMember(1)] public List<long> boss_id = new List<long>();
		[ProtoMember(2)] public List<int> summon = new List<int>();
		[ProtoMember(3)] public List<ProtoPairObj> gather_info = new List<ProtoPairObj>();
		[ProtoMember(4)] public int left_tick;
		public void Dispose() { }
	}
	[ProtoContract]
	public class ProtoScriptInfo
	{
		[ProtoMember(1)] public int left_times;
		[ProtoMember(2)] public int is_pass;
		[ProtoMember(3)] public int id;
	}
	// The dungeon messages that no line of the tree numbers (see FuBenProxy).
	[ProtoContract]
	public class Proto50400901
	{
		[ProtoMember(1)] public int strength;
		[ProtoMember(2)] public int left_strength_buy;
		/// <summary>
		/// Each ProtoScriptInfo is a length-delimited sub-message under tag 3 (key byte (3 &lt;&lt;
		/// 3) | 2 = 0x1A).
		/// </summary>
		[ProtoMember(3)] public List<ProtoScriptInfo> script_list = new List<ProtoScriptInfo>();
	}
	[ProtoContract] public class Proto10400906 { [ProtoMember(1)] public int id; }
	[ProtoContract] public class Proto10400907 { [ProtoMember(1)] public int choose; }
	[ProtoContract] public class Proto10400909 { [ProtoMember(1)] public List<int> param = new List<int>(); }
	[ProtoContract] public class Proto10400910 { [ProtoMember(1)] public int id; [ProtoMember(2)] public int grade; }
	[ProtoContract] public class Proto10400911 { [ProtoMember(1)] public int id; }
	[ProtoContract] public class Proto10400929 { [ProtoMember(1)] public int property; }
	[ProtoContract] public class Proto80400901 { [ProtoMember(1)] public int scene_id; }
	/// <summary>Things put on the scene, or changed (push).</summary>
	[ProtoContract] public class Proto80400912 { [ProtoMember(1)] public List<ProtoThing> thing_list = new List<ProtoThing>(); }
	[ProtoContract]
	public class ProtoThing
	{
		/// <summary>
		/// id is 64-bit while x, y, hp and max_hp are 32-bit ints. kind and flag differ in width as
		/// well (int and long).
		/// </summary>
		[ProtoMember(1)] public long id;
		[ProtoMember(2)] public int kind;
		[ProtoMember(3)] public string cid;
		[ProtoMember(4)] public string name;
		[ProtoMember(5)] public long flag;
		[ProtoMember(6)] public int hp;
		[ProtoMember(7)] public int max_hp;
		[ProtoMember(8)] public int x;
		[ProtoMember(9)] public int y;
	}
	/// <summary>Things gone from the scene (push).</summary>
	[ProtoContract] public class Proto80400913 { [ProtoMember(1)] public List<long> ids = new List<long>(); }
	[ProtoContract] public class Proto80401602 { [ProtoMember(1)] public List<ProtoMountainKingRank> rank_list = new List<ProtoMountainKingRank>(); }
	/// <summary>
	/// Nested here only as the rank_list element of Proto80401602, with name under tag 1 and score
	/// under tag 2.
	/// </summary>
	[ProtoContract] public class ProtoMountainKingRank { [ProtoMember(1)] public string name; [ProtoMember(2)] public int score; }
	[ProtoContract]
	public class Proto80400909
	{
		[ProtoMember(1)] public int time;
		[ProtoMember(2)] public int score;
		[ProtoMember(3)] public int count;
	}
}

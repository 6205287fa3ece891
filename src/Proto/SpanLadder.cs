/*
 * Protobuf-net contracts for the ladder messages: the small ones carry ints, and the others carry
 * lists and nested records such as ProtoLadderRank, ProtoLadderFightResult and ProtoLadderAward.
 * On the wire each field is known only by its ProtoMember number. A field may therefore be renamed
 * freely, but its number and type must match the other side. Every list is created empty by its
 * initializer, so a message without entries reads back with an empty list, not null. A nested
 * single record such as self_rank stays null when the message leaves it out.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Proto
{
	[ProtoContract] public class Proto10102001 { [ProtoMember(1)] public int type; [ProtoMember(2)] public int page; }
	[ProtoContract] public class Proto10102007 { [ProtoMember(1)] public int index; }
	[ProtoContract]
	public class Proto50102000
	{
		[ProtoMember(1)] public int status;
		[ProtoMember(2)] public int honor_times;
		[ProtoMember(3)] public int left_tick;
		[ProtoMember(4)] public int lvl;
		[ProtoMember(5)] public int sub_lvl;
		[ProtoMember(6)] public int score;
		[ProtoMember(7)] public int join;
		[ProtoMember(8)] public int win;
		[ProtoMember(9)] public List<ProtoLadderAward> awards = new List<ProtoLadderAward>();
	}
	[ProtoContract]
	public class Proto50102001
	{
		[ProtoMember(1)] public List<ProtoLadderRank> rank = new List<ProtoLadderRank>();
		[ProtoMember(2)] public int page;
		[ProtoMember(3)] public int index;
		[ProtoMember(4)] public int has_data;
		[ProtoMember(5)] public ProtoLadderRank self_rank;
		[ProtoMember(6)] public int self_lvl_rank;
	}
	[ProtoContract] public class Proto50102004 { [ProtoMember(1)] public ProtoLadderRank role_info; }
	[ProtoContract]
	public class Proto50102006
	{
		[ProtoMember(1)] public List<ProtoLadderFightResult> history = new List<ProtoLadderFightResult>();
	}
	[ProtoContract]
	public class Proto80102001
	{
		/// <summary>
		/// win and lose are both ProtoLadderFightResult records, and either one is null when the
		/// message leaves it out.
		/// </summary>
		[ProtoMember(1)] public ProtoLadderFightResult win;
		[ProtoMember(2)] public ProtoLadderFightResult lose;
		[ProtoMember(3)] public int rise_lvl;
	}
	[ProtoContract]
	public class Proto80102002
	{
		[ProtoMember(1)] public List<ProtoladderRole> role_info = new List<ProtoladderRole>();
		[ProtoMember(2)] public int total_tick;
	}
	[ProtoContract]
	public class Proto80102003
	{
		/// <summary>
		/// The blood tags put both totals first (1, 2) and then the current values (3, 4). The
		/// magic tags instead pair each side's current value with its total (5 with 6, 7 with 8),
		/// so keep each tag with its own name when editing.
		/// </summary>
		[ProtoMember(1)] public int first_total_blood;
		[ProtoMember(2)] public int second_total_blood;
		[ProtoMember(3)] public int first_blood;
		[ProtoMember(4)] public int second_blood;
		[ProtoMember(5)] public int first_magic;
		[ProtoMember(6)] public int first_total_magic;
		[ProtoMember(7)] public int second_magic;
		[ProtoMember(8)] public int second_total_magic;
	}
	[ProtoContract]
	public class ProtoLadderAward
	{
		[ProtoMember(1)] public List<ProtoItem> awards = new List<ProtoItem>();
		[ProtoMember(2)] public int status;
		[ProtoMember(3)] public int honor;
	}
	[ProtoContract]
	public class ProtoLadderFightResult
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public string role_name;
		[ProtoMember(3)] public int lvl;
		[ProtoMember(4)] public int sub_lvl;
		[ProtoMember(5)] public int force;
		[ProtoMember(6)] public int blood;
		[ProtoMember(7)] public int score;
		[ProtoMember(8)] public int honor;
		/// <summary>
		/// role_id is a 64-bit long, unlike the int fields beside it, so it must stay long on both
		/// ends.
		/// </summary>
		[ProtoMember(9)] public long role_id;
	}
	[ProtoContract]
	public class ProtoLadderRank
	{
		[ProtoMember(1)] public int carrer;
		[ProtoMember(2)] public int lvl;
		[ProtoMember(3)] public int sub_lvl;
		[ProtoMember(4)] public int score;
		[ProtoMember(5)] public string role_name;
		[ProtoMember(6)] public int win_rate;
		[ProtoMember(7)] public int rank;
		[ProtoMember(8)] public int join;
	}
	[ProtoContract]
	public class ProtoladderRole
	{
		[ProtoMember(1)] public string role_name;
		[ProtoMember(2)] public int lvl;
		[ProtoMember(3)] public int sub_lvl;
		[ProtoMember(4)] public int carrer;
	}
}

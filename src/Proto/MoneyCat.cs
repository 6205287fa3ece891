/*
 * Declares protobuf-net contracts built around PActTypeItem, a detail record that Proto51400007
 * carries as one nested message. PActTypeItem in turn nests lists of ProtoMoneyLuck, ProtoRateInfo
 * and ProtoRewardInfo. A tag change at any level therefore alters how Proto51400007 reads.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Proto
{
	[ProtoContract]
	public class PActTypeItem
	{
		/// <summary>
		/// source_gold_rate (tag 1) and gold_source_rate (tag 9) are separate lists; swapping their
		/// tags would swap their contents on the wire.
		/// </summary>
		[ProtoMember(1)] public List<int> source_gold_rate = new List<int>();
		/// <summary>
		/// sub_value and second_sub are 64-bit, while start_tick and stop_tick under tags 6 and 7
		/// are 32-bit ints.
		/// </summary>
		[ProtoMember(2)] public long sub_value;
		[ProtoMember(3)] public string content;
		[ProtoMember(4)] public long second_sub;
		[ProtoMember(5)] public List<ProtoMoneyLuck> money_luck = new List<ProtoMoneyLuck>();
		[ProtoMember(6)] public int start_tick;
		[ProtoMember(7)] public int stop_tick;
		[ProtoMember(8)] public int times;
		[ProtoMember(9)] public List<int> gold_source_rate = new List<int>();
		[ProtoMember(10)] public List<ProtoRewardInfo> reward_info = new List<ProtoRewardInfo>();
	}
	[ProtoContract] public class Proto11400007 { [ProtoMember(1)] public int act_index; }
	[ProtoContract] public class Proto11400016 { [ProtoMember(1)] public int count; }
	/// <summary>
	/// act_detail is a single nested message, so it stays null when tag 1 is absent.
	/// </summary>
	[ProtoContract] public class Proto51400007 { [ProtoMember(1)] public PActTypeItem act_detail; }
	[ProtoContract] public class Proto51400016 { [ProtoMember(1)] public int left_source; }
	[ProtoContract]
	public class Proto51400017
	{
		[ProtoMember(1)] public int left;
		[ProtoMember(2)] public int count;
	}
	[ProtoContract] public class Proto80400119 { [ProtoMember(1)] public int act_index; }
	[ProtoContract]
	public class Proto80400120
	{
		[ProtoMember(1)] public int open;
		[ProtoMember(2)] public int index;
	}
	[ProtoContract] public class Proto80400121 { [ProtoMember(1)] public int type; }
	[ProtoContract]
	public class Proto80400122
	{
		/// <summary>
		/// record lists ProtoMoneyLuckRecord entries, each with a 64-bit role_id, a name and an int
		/// count.
		/// </summary>
		[ProtoMember(1)] public List<ProtoMoneyLuckRecord> record = new List<ProtoMoneyLuckRecord>();
	}
	[ProtoContract]
	public class ProtoMoneyLuck
	{
		[ProtoMember(1)] public int cost;
		[ProtoMember(2)] public int vip_type;
		/// <summary>
		/// rate_info is nested two levels deep, inside PActTypeItem.money_luck.
		/// </summary>
		[ProtoMember(3)] public List<ProtoRateInfo> rate_info = new List<ProtoRateInfo>();
	}
	[ProtoContract]
	public class ProtoMoneyLuckRecord
	{
		[ProtoMember(1)] public long role_id;
		[ProtoMember(2)] public string name;
		[ProtoMember(3)] public int count;
	}
	/// <summary>
	/// Carries only end under tag 1, so an absent field reads back as 0.
	/// </summary>
	[ProtoContract] public class ProtoRateInfo { [ProtoMember(1)] public int end; }
	[ProtoContract]
	public class ProtoRewardInfo
	{
		/// <summary>
		/// cond is an int list under tag 1, with one varint per element.
		/// </summary>
		[ProtoMember(1)] public List<int> cond = new List<int>();
	}
}

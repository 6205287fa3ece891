/*
 * Declares protobuf-net contracts for spin, exchange and record messages, plus element types used
 * in other files. ProtoItem also appears in Login.cs and Shop.cs, and ProtoDivineRecord in Gift.cs
 * and Shop.cs. Renumbering a tag in either one therefore changes the wire layout of messages
 * across the whole Proto namespace.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Proto
{
	[ProtoContract] public class Proto10101801 { [ProtoMember(1)] public int type; }
	[ProtoContract]
	public class Proto10101802
	{
		[ProtoMember(1)] public int type1;
		[ProtoMember(2)] public int type2;
	}
	[ProtoContract]
	public class Proto50101801
	{
		[ProtoMember(1)] public int type;
		[ProtoMember(2)] public int left_time;
		/// <summary>
		/// start_tick, end_tick and left_tick are 64-bit, while left_time under tag 2 is a 32-bit
		/// int.
		/// </summary>
		[ProtoMember(3)] public long start_tick;
		[ProtoMember(4)] public long end_tick;
		[ProtoMember(5)] public long left_tick;
		[ProtoMember(6)] public List<ProtoItem> item_list = new List<ProtoItem>();
		/// <summary>
		/// cost is an int list written one varint per element; an empty list and an absent one look
		/// the same on the wire.
		/// </summary>
		[ProtoMember(7)] public List<int> cost = new List<int>();
		[ProtoMember(8)] public int baseline;
	}
	[ProtoContract]
	public class Proto50101802
	{
		[ProtoMember(1)] public int type1;
		[ProtoMember(2)] public int left_time;
		/// <summary>
		/// item_index_list holds plain int entries under tag 3, one varint each.
		/// </summary>
		[ProtoMember(3)] public List<int> item_index_list = new List<int>();
	}
	[ProtoContract]
	public class Proto11400015
	{
		[ProtoMember(1)] public int id;
		[ProtoMember(2)] public int count;
	}
	[ProtoContract]
	public class Proto51400014
	{
		[ProtoMember(1)] public List<ProtoExchangeInfo> exchange_set = new List<ProtoExchangeInfo>();
		[ProtoMember(2)] public int lucky;
	}
	[ProtoContract]
	public class Proto51400015
	{
		[ProtoMember(1)] public int id;
		[ProtoMember(2)] public int count;
		[ProtoMember(3)] public int lucky;
	}
	[ProtoContract]
	public class Proto81400911
	{
		[ProtoMember(1)] public int type;
		[ProtoMember(2)] public List<ProtoDivineRecord> record_list = new List<ProtoDivineRecord>();
	}
	[ProtoContract]
	public class Proto81400912
	{
		[ProtoMember(1)] public List<int> state = new List<int>();
	}
	[ProtoContract]
	public class ProtoDivineRecord
	{
		/// <summary>
		/// role_id is 64-bit, and name stays null when the field is not sent.
		/// </summary>
		[ProtoMember(1)] public long role_id;
		[ProtoMember(2)] public string name;
		[ProtoMember(3)] public int id;
		[ProtoMember(4)] public int amount;
	}
	[ProtoContract]
	public class ProtoExchangeInfo
	{
		[ProtoMember(1)] public int id;
		[ProtoMember(2)] public int buy;
		[ProtoMember(3)] public int limit;
		[ProtoMember(4)] public int score;
		/// <summary>
		/// bind sits at tag 5 here but at tag 3 in ProtoItem, so the two types can't stand in for
		/// each other.
		/// </summary>
		[ProtoMember(5)] public int bind;
	}
	[ProtoContract]
	public class ProtoItem
	{
		/// <summary>
		/// Nested in Login.cs, Shop.cs and this file. Every field is an int, and an absent field
		/// reads back as 0, the same as one sent as 0.
		/// </summary>
		[ProtoMember(1)] public int id;
		[ProtoMember(2)] public int amount;
		[ProtoMember(3)] public int bind;
		[ProtoMember(4)] public int index;
	}
}

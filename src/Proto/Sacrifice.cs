/*
 * Declares three protobuf-net contracts of index, type, cost and count fields. Every field is a
 * plain int, so an absent field reads back as 0.
 */
using ProtoBuf;

namespace Proto
{
	[ProtoContract] public class Proto11403601 { [ProtoMember(1)] public int index; }
	[ProtoContract]
	public class Proto11403602
	{
		[ProtoMember(1)] public int index;
		[ProtoMember(2)] public int type;
	}
	[ProtoContract]
	public class Proto51403601
	{
		/// <summary>
		/// The six int fields take tags 1 to 6, each with a one-byte varint key.
		/// </summary>
		[ProtoMember(1)] public int normal_consume;
		[ProtoMember(2)] public int senior_consume;
		[ProtoMember(3)] public int normal_left_times;
		[ProtoMember(4)] public int senior_left_times;
		[ProtoMember(5)] public int money_amount;
		[ProtoMember(6)] public int item_id;
	}
}

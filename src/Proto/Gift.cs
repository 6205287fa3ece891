/*
 * Declares protobuf-net contracts of ids, day numbers, statuses and item lists, with no logic of
 * their own; each field is keyed on the wire by its ProtoMember number. ProtoLoginGift,
 * ProtoHunterItem and ProtoFashionBox nest inside messages in this file. TipsItem, ProtoMallItem
 * and ProtoDivineRecord are declared in Shop.cs and LuckySpin.cs, so a tag change there also
 * changes the layout of the messages here.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Proto
{
	/// <summary>
	/// red_packet_id is long, the same width as ProtoRedPacketInfo.ID in Shop.cs, so a value taken
	/// from that list passes here without narrowing.
	/// </summary>
	[ProtoContract] public class Proto10100082 { [ProtoMember(1)] public long red_packet_id; }
	[ProtoContract] public class Proto10100084 { [ProtoMember(1)] public long red_packet_id; }
	/// <summary>
	/// A bool travels as a varint 0 or 1, and false reads back the same as an absent field.
	/// </summary>
	[ProtoContract] public class Proto10100085 { [ProtoMember(1)] public bool shield_tip; }
	/// <summary>The first recharge reward: 0 no recharge yet, 1 to claim, 2 claimed.</summary>
	[ProtoContract] public class Proto51401801 { [ProtoMember(1)] public int status; }
	[ProtoContract]
	public class Proto51401803
	{
		[ProtoMember(1)] public int login_days;
		/// <summary>
		/// draw_days and draw_vips are independent int lists under tags 2 and 3, and nothing in the
		/// contract pairs an entry in one with an entry in the other.
		/// </summary>
		[ProtoMember(2)] public List<int> draw_days = new List<int>();
		[ProtoMember(3)] public List<int> draw_vips = new List<int>();
		[ProtoMember(4)] public List<ProtoLoginGift> gift_list = new List<ProtoLoginGift>();
	}
	[ProtoContract] public class Proto11401804 { [ProtoMember(1)] public int day; }
	/// <summary>
	/// items starts empty, so a gift sent without items deserializes to an empty list rather than
	/// null.
	/// </summary>
	[ProtoContract] public class ProtoLoginGift { [ProtoMember(1)] public int day; [ProtoMember(2)] public List<TipsItem> items = new List<TipsItem>(); }
	[ProtoContract] public class Proto11402705 { [ProtoMember(1)] public int item_id; }
	[ProtoContract]
	public class Proto81403901
	{
		[ProtoMember(1)] public int score;
		[ProtoMember(2)] public int count;
		[ProtoMember(3)] public long time;
		/// <summary>
		/// score_list, tool_list and back_list share the element type ProtoHunterItem under tags 4,
		/// 5 and 6, so only the tag tells them apart on the wire.
		/// </summary>
		[ProtoMember(4)] public List<ProtoHunterItem> score_list = new List<ProtoHunterItem>();
		[ProtoMember(5)] public List<ProtoHunterItem> tool_list = new List<ProtoHunterItem>();
		[ProtoMember(6)] public List<ProtoHunterItem> back_list = new List<ProtoHunterItem>();
	}
	[ProtoContract] public class ProtoHunterItem { [ProtoMember(1)] public string name; [ProtoMember(2)] public int value; }
	[ProtoContract] public class Proto11400301 { [ProtoMember(1)] public int shop_id; }
	/// <summary>
	/// shop_id is under tag 1 here, in Proto11400301 and in Proto11400302, so the same id value
	/// encodes the same way in all three.
	/// </summary>
	[ProtoContract] public class Proto51400301 { [ProtoMember(1)] public int shop_id; [ProtoMember(2)] public List<ProtoMallItem> item_list = new List<ProtoMallItem>(); }
	[ProtoContract] public class Proto11400302 { [ProtoMember(1)] public int shop_id; [ProtoMember(2)] public int item_id; }
	/// <summary>A buy in an NPC shop: the medals left.</summary>
	[ProtoContract] public class Proto51400302 { [ProtoMember(1)] public int medal; }
	[ProtoContract] public class Proto11404002 { [ProtoMember(1)] public int fashion_id; }
	[ProtoContract] public class Proto81404001 { [ProtoMember(1)] public int fashion_index; [ProtoMember(2)] public List<ProtoFashionBox> fashion_list = new List<ProtoFashionBox>(); }
	/// <summary>
	/// is_owner is an int rather than a bool, so values other than 0 and 1 decode without error.
	/// </summary>
	[ProtoContract] public class ProtoFashionBox { [ProtoMember(1)] public int fashion_id; [ProtoMember(2)] public int is_owner; }
	/// <summary>
	/// Proto51400903 and Proto51403502 have the same layout, one ProtoDivineRecord list under tag
	/// 1, so the same bytes decode into either class.
	/// </summary>
	[ProtoContract] public class Proto51400903 { [ProtoMember(1)] public List<ProtoDivineRecord> record = new List<ProtoDivineRecord>(); }
	[ProtoContract] public class Proto51403502 { [ProtoMember(1)] public List<ProtoDivineRecord> record = new List<ProtoDivineRecord>(); }
	/// <summary>A draw: 0 free, else the number of draws.</summary>
	[ProtoContract] public class Proto11400904 { [ProtoMember(1)] public int type; }
	/// <summary>
	/// Same single-int, tag-1 layout as Proto11400904.
	/// </summary>
	[ProtoContract] public class Proto11403503 { [ProtoMember(1)] public int type; }
	/// <summary>A refresh: 1 once, 0 all in one go.</summary>
	[ProtoContract] public class Proto11400155 { [ProtoMember(1)] public int type; }
	/// <summary>
	/// type, index and item_id take tags 1 to 3, and each 0 reads back the same as an unsent field.
	/// </summary>
	[ProtoContract] public class Proto11400156 { [ProtoMember(1)] public int type; [ProtoMember(2)] public int index; [ProtoMember(3)] public int item_id; }
}

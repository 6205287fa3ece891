/*
 * Declares protobuf-net contracts for shops, sales, red packets and jewel lists, plus the nested
 * records they share. ProtoItem, from LuckySpin.cs, appears in several lists here. TipsItem and
 * ProtoMallItem, declared here, also nest in Gift.cs and Player.cs. Several pairs look alike but
 * differ in their tags: Proto51403701 and Proto51403702, ProtoRedPacketInfo and Proto80100081,
 * ProtoSalePropsItem and ProtoSalePropsPack. Each must be decoded only with its own class.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Proto
{
	[ProtoContract] public class Proto11403702 { [ProtoMember(1)] public long page_id; }
	[ProtoContract]
	public class Proto11403703
	{
		/// <summary>
		/// tag_id and item_id are 64-bit, while item_index and buy_number are 32-bit ints.
		/// </summary>
		[ProtoMember(1)] public long tag_id;
		[ProtoMember(2)] public long item_id;
		[ProtoMember(3)] public int item_index;
		[ProtoMember(4)] public int buy_number;
	}
	[ProtoContract]
	public class Proto50100043
	{
		/// <summary>
		/// start_tick, stop_tick and awards_tick are ints here, whereas Proto51400154 keeps start
		/// and stop as long.
		/// </summary>
		[ProtoMember(1)] public int start_tick;
		[ProtoMember(2)] public int stop_tick;
		[ProtoMember(3)] public string content;
		[ProtoMember(4)] public int awards_status;
		[ProtoMember(5)] public int count;
		[ProtoMember(6)] public int self_lucky;
		[ProtoMember(7)] public int lucky;
		[ProtoMember(8)] public int total_lucky;
		[ProtoMember(9)] public int awards_tick;
		/// <summary>
		/// awards nests ProtoItem entries under tag 10, each a length-delimited sub-message.
		/// </summary>
		[ProtoMember(10)] public List<ProtoItem> awards = new List<ProtoItem>();
	}
	/// <summary>The recharge lottery's winners: each one's name and prize.</summary>
	[ProtoContract] public class Proto50100044 { [ProtoMember(1)] public List<ProtoDivineRecord> record = new List<ProtoDivineRecord>(); }
	[ProtoContract]
	public class Proto50100081
	{
		[ProtoMember(1)] public int drawed_num;
		/// <summary>
		/// red_packet_list is a list of ProtoRedPacketInfo under tag 2, beside the int drawed_num
		/// under tag 1.
		/// </summary>
		[ProtoMember(2)] public List<ProtoRedPacketInfo> red_packet_list = new List<ProtoRedPacketInfo>();
	}
	/// <summary>
	/// red_packet_id is 64-bit, matching ProtoRedPacketInfo.ID and the id sent in Proto10100082 and
	/// Proto10100084 in Gift.cs.
	/// </summary>
	[ProtoContract] public class Proto50100082 { [ProtoMember(1)] public long red_packet_id; [ProtoMember(2)] public List<ProtoRedPacketInfo> red_packet_list = new List<ProtoRedPacketInfo>(); }
	[ProtoContract] public class Proto50100083 { [ProtoMember(1)] public List<ProtoRedPacketInfo> red_packet_list = new List<ProtoRedPacketInfo>(); }
	[ProtoContract]
	public class Proto50100084
	{
		/// <summary>
		/// left_times and change_status are ints under tags 1 and 3, around the 64-bit
		/// red_packet_id under tag 2.
		/// </summary>
		[ProtoMember(1)] public int left_times;
		[ProtoMember(2)] public long red_packet_id;
		[ProtoMember(3)] public int change_status;
	}
	[ProtoContract]
	public class Proto51400154
	{
		/// <summary>
		/// start and stop are 64-bit under tags 1 and 7, while tick and price are 32-bit ints.
		/// </summary>
		[ProtoMember(1)] public long start;
		[ProtoMember(2)] public int tick;
		[ProtoMember(3)] public int price;
		/// <summary>
		/// jewel_id is a list of full ProtoItem records under tag 4, not of plain numbers.
		/// </summary>
		[ProtoMember(4)] public List<ProtoItem> jewel_id = new List<ProtoItem>();
		[ProtoMember(5)] public List<ProtoItem> awards = new List<ProtoItem>();
		/// <summary>
		/// item_set lists ProtoJewelItemInfo, the same element type that Proto51400155 and
		/// Proto51400156 carry.
		/// </summary>
		[ProtoMember(6)] public List<ProtoJewelItemInfo> item_set = new List<ProtoJewelItemInfo>();
		[ProtoMember(7)] public long stop;
	}
	[ProtoContract]
	public class Proto51400155
	{
		[ProtoMember(1)] public int count;
		[ProtoMember(2)] public List<ProtoJewelItemInfo> item_set = new List<ProtoJewelItemInfo>();
	}
	[ProtoContract]
	public class Proto51400156
	{
		[ProtoMember(1)] public List<ProtoJewelItemInfo> item_set = new List<ProtoJewelItemInfo>();
	}
	[ProtoContract]
	public class Proto51400902
	{
		/// <summary>
		/// cost_one, cost_ten and cost_fifty are separate int lists under tags 1 to 3, the same
		/// three tags as in Proto51403501.
		/// </summary>
		[ProtoMember(1)] public List<int> cost_one = new List<int>();
		[ProtoMember(2)] public List<int> cost_ten = new List<int>();
		[ProtoMember(3)] public List<int> cost_fifty = new List<int>();
	}
	[ProtoContract]
	public class Proto51402703
	{
		[ProtoMember(1)] public int cultivation;
		[ProtoMember(2)] public int extra_exp;
		[ProtoMember(3)] public int left_times;
	}
	[ProtoContract]
	public class Proto51402704
	{
		/// <summary>
		/// need_exp, extra_exp, cultivation and the other counts are ints.
		/// </summary>
		[ProtoMember(1)] public int need_exp;
		[ProtoMember(2)] public int extra_exp;
		[ProtoMember(3)] public int cultivation;
		[ProtoMember(4)] public int get_cultivation;
		[ProtoMember(5)] public int copper;
		[ProtoMember(6)] public int left_times;
		/// <summary>
		/// Item_list is keyed by tag 7, so its capital letter has no effect on the wire.
		/// </summary>
		[ProtoMember(7)] public List<ProtoMallItem> Item_list = new List<ProtoMallItem>();
		[ProtoMember(8)] public int gold;
	}
	[ProtoContract]
	public class Proto51402705
	{
		/// <summary>
		/// flag is an int under tag 1, and 0 reads back the same as an absent field.
		/// </summary>
		[ProtoMember(1)] public int flag;
		[ProtoMember(2)] public int get_cultivation;
		[ProtoMember(3)] public int gold;
		[ProtoMember(4)] public int cultivation;
	}
	[ProtoContract]
	public class Proto51403501
	{
		[ProtoMember(1)] public List<int> cost_one = new List<int>();
		[ProtoMember(2)] public List<int> cost_ten = new List<int>();
		[ProtoMember(3)] public List<int> cost_fifty = new List<int>();
		/// <summary>
		/// brave_value adds a tag 4 to the same three cost lists as Proto51400902, so a
		/// Proto51400902 payload decodes here with brave_value 0.
		/// </summary>
		[ProtoMember(4)] public int brave_value;
	}
	[ProtoContract]
	public class Proto51403701
	{
		/// <summary>
		/// all_tags takes tag 1, which shifts every following field one tag higher than in
		/// Proto51403702. For example, id is tag 2 here and tag 1 there, and packs is tag 10 here
		/// and tag 9 there.
		/// </summary>
		[ProtoMember(1)] public List<ProtoSaleTag> all_tags = new List<ProtoSaleTag>();
		[ProtoMember(2)] public long id;
		[ProtoMember(3)] public string rule;
		[ProtoMember(4)] public string name;
		[ProtoMember(5)] public long left_time;
		[ProtoMember(6)] public long start_time;
		[ProtoMember(7)] public long end_time;
		[ProtoMember(8)] public int type;
		[ProtoMember(9)] public List<ProtoSalePropsItem> items = new List<ProtoSalePropsItem>();
		[ProtoMember(10)] public List<ProtoSalePropsPack> packs = new List<ProtoSalePropsPack>();
	}
	[ProtoContract]
	public class Proto51403702
	{
		/// <summary>
		/// Shares all its field names with Proto51403701 except all_tags, but at tags one lower, so
		/// the two classes don't read each other's bytes.
		/// </summary>
		[ProtoMember(1)] public long id;
		[ProtoMember(2)] public string rule;
		[ProtoMember(3)] public string name;
		[ProtoMember(4)] public long left_time;
		[ProtoMember(5)] public long start_time;
		[ProtoMember(6)] public long end_time;
		[ProtoMember(7)] public int type;
		[ProtoMember(8)] public List<ProtoSalePropsItem> items = new List<ProtoSalePropsItem>();
		[ProtoMember(9)] public List<ProtoSalePropsPack> packs = new List<ProtoSalePropsPack>();
	}
	[ProtoContract]
	public class Proto51403703
	{
		[ProtoMember(1)] public long tag_id;
		[ProtoMember(2)] public int index;
		[ProtoMember(3)] public long id;
		/// <summary>
		/// left_times is 64-bit here and in the sale item and pack records, while tag_id and id are
		/// also long.
		/// </summary>
		[ProtoMember(4)] public long left_times;
	}
	[ProtoContract]
	public class Proto80100081
	{
		/// <summary>
		/// Holds ProtoRedPacketInfo's fields under different tags (ID is tag 3 here and tag 1
		/// there), and adds uses under tag 1.
		/// </summary>
		[ProtoMember(1)] public int uses;
		[ProtoMember(2)] public int count;
		[ProtoMember(3)] public long ID;
		[ProtoMember(4)] public int money;
		[ProtoMember(5)] public string role_name;
		[ProtoMember(6)] public int status;
	}
	[ProtoContract]
	public class Proto80100120
	{
		/// <summary>
		/// fresh_count, total_count and lvl are ints, and record lists ProtoDivineRecord under tag
		/// 4.
		/// </summary>
		[ProtoMember(1)] public int fresh_count;
		[ProtoMember(2)] public int total_count;
		[ProtoMember(3)] public int lvl;
		[ProtoMember(4)] public List<ProtoDivineRecord> record = new List<ProtoDivineRecord>();
	}
	[ProtoContract] public class Proto80103701 { [ProtoMember(1)] public int status; }
	[ProtoContract]
	public class ProtoJewelItemInfo
	{
		/// <summary>
		/// sale_price (tag 4) and price (tag 6) are separate ints; swapping their tags would swap
		/// their values on the wire.
		/// </summary>
		[ProtoMember(1)] public int id;
		[ProtoMember(2)] public int amount;
		[ProtoMember(3)] public int bind;
		[ProtoMember(4)] public int sale_price;
		[ProtoMember(5)] public int type;
		[ProtoMember(6)] public int price;
	}
	[ProtoContract]
	public class ProtoMallItem
	{
		/// <summary>
		/// Nested in Gift.cs's Proto51400301 and in Proto51402704 here, with item_id under tag 1
		/// and cur_price under tag 2.
		/// </summary>
		[ProtoMember(1)] public int item_id;
		[ProtoMember(2)] public int cur_price;
	}
	[ProtoContract]
	public class ProtoRedPacketInfo
	{
		/// <summary>
		/// ID is 64-bit, and role_name stays null when tag 5 is absent.
		/// </summary>
		[ProtoMember(1)] public long ID;
		[ProtoMember(2)] public int status;
		[ProtoMember(3)] public int count;
		[ProtoMember(4)] public int money;
		[ProtoMember(5)] public string role_name;
	}
	[ProtoContract]
	public class ProtoSalePropsItem
	{
		/// <summary>
		/// Shares id (tag 2), sale_price (tag 5) and left_times (tag 6) with ProtoSalePropsPack.
		/// money_type and old_price sit at tags 1 and 7 here but at 3 and 4 in the pack.
		/// </summary>
		[ProtoMember(1)] public int money_type;
		[ProtoMember(2)] public long id;
		[ProtoMember(3)] public int count;
		[ProtoMember(4)] public int bind;
		[ProtoMember(5)] public int sale_price;
		[ProtoMember(6)] public long left_times;
		[ProtoMember(7)] public int old_price;
	}
	[ProtoContract]
	public class ProtoSalePropsPack
	{
		/// <summary>
		/// items nests ProtoItem entries under tag 1, so a pack carries full item records rather
		/// than ids.
		/// </summary>
		[ProtoMember(1)] public List<ProtoItem> items = new List<ProtoItem>();
		[ProtoMember(2)] public long id;
		[ProtoMember(3)] public int money_type;
		[ProtoMember(4)] public int old_price;
		[ProtoMember(5)] public int sale_price;
		[ProtoMember(6)] public long left_times;
		[ProtoMember(7)] public string name;
	}
	[ProtoContract]
	public class ProtoSaleTag
	{
		/// <summary>
		/// name is under tag 1 and the 64-bit id under tag 2, and an empty all_tags list reads back
		/// as empty rather than null.
		/// </summary>
		[ProtoMember(1)] public string name;
		[ProtoMember(2)] public long id;
	}
	[ProtoContract]
	public class TipsItem
	{
		/// <summary>
		/// Nested in Gift.cs's ProtoLoginGift and Player.cs's Proto51401806, so its five int tags
		/// are shared by both messages.
		/// </summary>
		[ProtoMember(1)] public int id;
		[ProtoMember(2)] public int amount;
		[ProtoMember(3)] public int extra_1;
		[ProtoMember(4)] public int is_special;
		[ProtoMember(5)] public int vip_type;
	}
}

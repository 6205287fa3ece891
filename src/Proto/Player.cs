/*
 * Declares protobuf-net contracts with role stats, looks and names, plus ProtoRankRecord and
 * ProtoSkillInfo as nested elements. Proto50100701 in Social.cs nests ProtoRankRecord, so its tags
 * are shared across files. Proto80100109 and Proto80100110 hold the same named fields under
 * different tags, so each must be decoded with its own class.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Proto
{
	[ProtoContract]
	public class Proto10100158
	{
		[ProtoMember(1)] public int type;
		/// <summary>
		/// gold_cast is an int under tag 2, beside type under tag 1.
		/// </summary>
		[ProtoMember(2)] public int gold_cast;
	}
	/// <summary>
	/// mover_id is 64-bit.
	/// </summary>
	[ProtoContract] public class Proto10400937 { [ProtoMember(1)] public long mover_id; }
	[ProtoContract]
	public class Proto50100031
	{
		[ProtoMember(1)] public int ability;
		[ProtoMember(2)] public int growth;
		[ProtoMember(3)] public int beast_level;
		[ProtoMember(4)] public int beast_force;
		[ProtoMember(5)] public string beast_name;
		/// <summary>
		/// skill_set is an int list under tag 6, written one varint per element.
		/// </summary>
		[ProtoMember(6)] public List<int> skill_set = new List<int>();
		[ProtoMember(7)] public int sky_soul;
		[ProtoMember(8)] public int earth_soul;
		[ProtoMember(9)] public int life_soul;
		[ProtoMember(10)] public int attack;
		[ProtoMember(11)] public int hit;
		[ProtoMember(12)] public int crit;
		[ProtoMember(13)] public int element_attack;
		[ProtoMember(14)] public int sky_value;
		[ProtoMember(15)] public int life_value;
		[ProtoMember(16)] public int earth_value;
		[ProtoMember(17)] public int mount_grade;
		[ProtoMember(18)] public int mount_shape;
		[ProtoMember(19)] public int evolve_lvl;
		/// <summary>
		/// Tags 16 to 20 need a two-byte key, since tag 16 as a varint gives (16 &lt;&lt; 3) | 0 =
		/// 128, which no longer fits in seven bits.
		/// </summary>
		[ProtoMember(20)] public int beast_sort;
	}
	[ProtoContract]
	public class Proto50100156
	{
		[ProtoMember(1)] public string role_name;
		[ProtoMember(2)] public int attack_lower;
		[ProtoMember(3)] public int attack_upper;
		[ProtoMember(4)] public int defence_lower;
		[ProtoMember(5)] public int defence_upper;
		[ProtoMember(6)] public int hit;
		[ProtoMember(7)] public int dodge;
		[ProtoMember(8)] public int crit;
		[ProtoMember(9)] public int toughness;
		[ProtoMember(10)] public int max_blood;
		[ProtoMember(11)] public int level;
		[ProtoMember(12)] public int lucky;
		[ProtoMember(13)] public int killing_value;
		[ProtoMember(14)] public int career;
		/// <summary>
		/// Tags 15 to 34 are doubles, which protobuf-net writes as fixed 8-byte values (wire type
		/// 1) whatever their size. Tag 15's key is (15 &lt;&lt; 3) | 1 = 121, one byte, while tag
		/// 16's is 129 and needs two.
		/// </summary>
		[ProtoMember(15)] public double wind_attack_lower;
		[ProtoMember(16)] public double fire_attack_lower;
		[ProtoMember(17)] public double water_attack_lower;
		[ProtoMember(18)] public double ray_attack_lower;
		[ProtoMember(19)] public double ice_attack_lower;
		[ProtoMember(20)] public double wind_attack_upper;
		[ProtoMember(21)] public double fire_attack_upper;
		[ProtoMember(22)] public double water_attack_upper;
		[ProtoMember(23)] public double ray_attack_upper;
		[ProtoMember(24)] public double ice_attack_upper;
		[ProtoMember(25)] public double wind_defence_lower;
		[ProtoMember(26)] public double fire_defence_lower;
		[ProtoMember(27)] public double water_defence_lower;
		[ProtoMember(28)] public double ray_defence_lower;
		[ProtoMember(29)] public double ice_defence_lower;
		[ProtoMember(30)] public double wind_defence_upper;
		[ProtoMember(31)] public double fire_defence_upper;
		[ProtoMember(32)] public double water_defence_upper;
		[ProtoMember(33)] public double ray_defence_upper;
		[ProtoMember(34)] public double ice_defence_upper;
		[ProtoMember(35)] public int vip_status;
		[ProtoMember(36)] public int league_id;
		[ProtoMember(37)] public string league_name;
		/// <summary>
		/// fight_force and the stats from tag 2 to tag 14 are 32-bit ints written as varints,
		/// unlike the doubles above.
		/// </summary>
		[ProtoMember(38)] public int fight_force;
		/// <summary>
		/// skill_list nests ProtoSkillInfo entries under tag 39, each with a skill_id and a
		/// skill_level.
		/// </summary>
		[ProtoMember(39)] public List<ProtoSkillInfo> skill_list = new List<ProtoSkillInfo>();
	}
	[ProtoContract]
	public class Proto50100702
	{
		/// <summary>
		/// Every field except role_id (64-bit) is a 32-bit int, and tags 1 to 16 each fit a
		/// one-byte key.
		/// </summary>
		[ProtoMember(1)] public int rank_type;
		[ProtoMember(2)] public long role_id;
		[ProtoMember(3)] public int sex;
		[ProtoMember(4)] public int career;
		[ProtoMember(5)] public int top_wing_id;
		[ProtoMember(6)] public int top_wing_level;
		[ProtoMember(7)] public int equip_refine_view_index;
		[ProtoMember(8)] public int fairy_act;
		[ProtoMember(9)] public int spoor_id;
		[ProtoMember(10)] public int clothes;
		[ProtoMember(11)] public int weapon;
		[ProtoMember(12)] public int weapon_refine_lvl;
		[ProtoMember(13)] public int fashion_clothes;
		[ProtoMember(14)] public int fashion_weapon;
		[ProtoMember(15)] public int pet_sort;
		[ProtoMember(16)] public int mounter;
	}
	/// <summary>
	/// awards nests TipsItem from Shop.cs, and state under tag 1 reads 0 when absent.
	/// </summary>
	[ProtoContract] public class Proto51401806 { [ProtoMember(1)] public int state; [ProtoMember(2)] public List<TipsItem> awards = new List<TipsItem>(); }
	[ProtoContract]
	public class Proto80100109
	{
		/// <summary>
		/// role_id, icon_id and name sit at tags 1, 2 and 3 here, but at 3, 2 and 1 in
		/// Proto80100110, so bytes of one can't be read as the other.
		/// </summary>
		[ProtoMember(1)] public long role_id;
		[ProtoMember(2)] public int icon_id;
		[ProtoMember(3)] public string name;
	}
	[ProtoContract]
	public class Proto80100110
	{
		[ProtoMember(1)] public string name;
		[ProtoMember(2)] public int icon_id;
		[ProtoMember(3)] public long role_id;
		[ProtoMember(4)] public int level;
	}
	[ProtoContract] public class Proto81401805 { [ProtoMember(1)] public int show; }
	[ProtoContract]
	public class ProtoRankRecord
	{
		/// <summary>
		/// Nested in Proto50100701 in Social.cs, both as list elements and as my_record. value is
		/// 64-bit while rank is a 32-bit int.
		/// </summary>
		[ProtoMember(1)] public int rank;
		[ProtoMember(2)] public long role_id;
		[ProtoMember(3)] public string name;
		[ProtoMember(4)] public long value;
	}
	[ProtoContract]
	public class ProtoSkillInfo
	{
		/// <summary>
		/// skill_id and skill_level are ints under tags 1 and 2.
		/// </summary>
		[ProtoMember(1)] public int skill_id;
		[ProtoMember(2)] public int skill_level;
	}
}

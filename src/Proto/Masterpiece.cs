/*
 * Declares protobuf-net contracts built from two nested records, ProtoFairyAct and
 * ClothInsertInfo. Some replies carry lists of records, such as Proto51401707 and Proto51403410.
 * Others carry a single nested record, such as Proto51401708, Proto51401711 and Proto51403412, and
 * that record stays null when its field is absent.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Proto
{
	/// <summary>
	/// Nested in Proto51401720 under tag 4 and in Proto51401722 under tag 1, so its own tags 1 and
	/// 2 are shared by both.
	/// </summary>
	[ProtoContract]
	public class ClothInsertInfo
	{
		[ProtoMember(1)] public int id;
		[ProtoMember(2)] public int index;
	}
	[ProtoContract]
	public class Proto11401708
	{
		[ProtoMember(1)] public int auto_buy;
		/// <summary>
		/// pre_act_id uses tag 2 here, in Proto11401709 and in Proto51401707.
		/// </summary>
		[ProtoMember(2)] public int pre_act_id;
	}
	[ProtoContract]
	public class Proto11401709
	{
		[ProtoMember(1)] public int type;
		[ProtoMember(2)] public int pre_act_id;
		[ProtoMember(3)] public int select_icon;
	}
	[ProtoContract]
	public class Proto11401711
	{
		[ProtoMember(1)] public int auto_buy;
		[ProtoMember(2)] public int skill_id;
	}
	[ProtoContract] public class Proto11401721 { [ProtoMember(1)] public int auto_buy; }
	[ProtoContract]
	public class Proto11401722
	{
		/// <summary>
		/// pkg_index, hole_index and type are plain ints under tags 1 to 3.
		/// </summary>
		[ProtoMember(1)] public int pkg_index;
		[ProtoMember(2)] public int hole_index;
		[ProtoMember(3)] public int type;
	}
	[ProtoContract] public class Proto11401723 { [ProtoMember(1)] public int shape; }
	[ProtoContract]
	public class Proto11403411
	{
		[ProtoMember(1)] public List<int> index = new List<int>();
	}
	[ProtoContract] public class Proto11403412 { [ProtoMember(1)] public int id; }
	[ProtoContract]
	public class Proto51401707
	{
		/// <summary>
		/// fairy_info and skill_info share the element type ProtoFairyAct under tags 1 and 5, so
		/// one record layout serves both lists.
		/// </summary>
		[ProtoMember(1)] public List<ProtoFairyAct> fairy_info = new List<ProtoFairyAct>();
		[ProtoMember(2)] public int pre_act_id;
		[ProtoMember(3)] public int select_icon;
		[ProtoMember(4)] public int drug_used;
		[ProtoMember(5)] public List<ProtoFairyAct> skill_info = new List<ProtoFairyAct>();
	}
	/// <summary>
	/// Holds a single nested ProtoFairyAct rather than a list, so readers must handle null when tag
	/// 1 is missing.
	/// </summary>
	[ProtoContract] public class Proto51401708 { [ProtoMember(1)] public ProtoFairyAct fairy_info; }
	[ProtoContract] public class Proto51401709 { [ProtoMember(1)] public int select_icon; }
	[ProtoContract] public class Proto51401710 { [ProtoMember(1)] public int drug_used; }
	[ProtoContract] public class Proto51401711 { [ProtoMember(1)] public ProtoFairyAct skill_info; }
	[ProtoContract]
	public class Proto51401720
	{
		[ProtoMember(1)] public int shape;
		[ProtoMember(2)] public int lvl;
		[ProtoMember(3)] public int degree;
		[ProtoMember(4)] public List<ClothInsertInfo> insert = new List<ClothInsertInfo>();
	}
	[ProtoContract]
	public class Proto51401721
	{
		[ProtoMember(1)] public int lvl;
		[ProtoMember(2)] public int degree;
	}
	[ProtoContract]
	public class Proto51401722
	{
		[ProtoMember(1)] public List<ClothInsertInfo> insert = new List<ClothInsertInfo>();
	}
	[ProtoContract] public class Proto51401723 { [ProtoMember(1)] public int shape; }
	[ProtoContract]
	public class Proto51403410
	{
		[ProtoMember(1)] public List<ProtoFairyAct> soul_info = new List<ProtoFairyAct>();
		/// <summary>
		/// value is 64-bit here and in Proto51403411 and Proto51403412, at tags 2, 1 and 2.
		/// </summary>
		[ProtoMember(2)] public long value;
	}
	[ProtoContract] public class Proto51403411 { [ProtoMember(1)] public long value; }
	[ProtoContract]
	public class Proto51403412
	{
		[ProtoMember(1)] public ProtoFairyAct soul_info;
		[ProtoMember(2)] public long value;
	}
	[ProtoContract]
	public class ProtoFairyAct
	{
		/// <summary>
		/// lvl is keyed as tag 1, id as tag 2 and process as tag 3; the numbers, not the field
		/// order, decide where old payloads land.
		/// </summary>
		[ProtoMember(1)] public int lvl;
		[ProtoMember(2)] public int id;
		[ProtoMember(3)] public int process;
	}
}

/*
 * Protobuf-net contracts for the rank messages. Two carry area_id and act_type, and one of them
 * adds page and size. One carries a page of ProtoTravelClientRank rows with the own row, one
 * carries a ProtoTravelAct with its award ranges and a tick, and one carries a list of
 * ProtoPairObj.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Proto
{
	[ProtoContract]
	public class Proto10100041
	{
		[ProtoMember(1)] public long area_id;
		[ProtoMember(2)] public long act_type;
		[ProtoMember(3)] public int page;
		[ProtoMember(4)] public int size;
	}
	[ProtoContract]
	public class Proto10100042
	{
		[ProtoMember(1)] public long area_id;
		[ProtoMember(2)] public long act_type;
	}
	[ProtoContract]
	public class Proto50100041
	{
		[ProtoMember(1)] public int total_page;
		[ProtoMember(2)] public int pre_page;
		[ProtoMember(3)] public ProtoTravelClientRank self;
		[ProtoMember(4)] public List<ProtoTravelClientRank> rank_info = new List<ProtoTravelClientRank>();
	}
	[ProtoContract]
	public class Proto50100042
	{
		[ProtoMember(1)] public ProtoTravelAct info;
		[ProtoMember(2)] public int tick;
	}
	[ProtoContract]
	public class Proto80100001
	{
		[ProtoMember(1)] public List<ProtoPairObj> act_list = new List<ProtoPairObj>();
	}
	/// <summary>
	/// Proto80100002 has no fields, so it serializes to no bytes.
	/// </summary>
	[ProtoContract] public class Proto80100002 { }
	[ProtoContract]
	public class ProtoPairObj
	{
		/// <summary>
		/// Tag 1 is obj_value and tag 2 is obj_id. Decoding matches by tag, so swapping these two
		/// lines changes nothing, but swapping their numbers does.
		/// </summary>
		[ProtoMember(1)] public long obj_value;
		[ProtoMember(2)] public long obj_id;
	}
	[ProtoContract]
	public class ProtoTravelAct
	{
		[ProtoMember(1)] public List<ProtoTravelAward> awards_info = new List<ProtoTravelAward>();
		[ProtoMember(2)] public string desc;
		[ProtoMember(3)] public int stop_tick;
		[ProtoMember(4)] public int start_tick;
	}
	[ProtoContract]
	public class ProtoTravelAward
	{
		[ProtoMember(1)] public int begin;
		[ProtoMember(2)] public int end;
		[ProtoMember(3)] public List<ProtoItem> daily_award = new List<ProtoItem>();
		[ProtoMember(4)] public List<ProtoItem> final_award = new List<ProtoItem>();
	}
	[ProtoContract]
	public class ProtoTravelClientRank
	{
		[ProtoMember(1)] public int rank;
		[ProtoMember(2)] public string name;
		[ProtoMember(3)] public int value;
	}
}

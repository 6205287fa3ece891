using System.Collections.Generic;
using ProtoBuf;

namespace Proto
{
	/// <summary>Adds the roles to the friend list of that type (no line of src/ numbers it).</summary>
	[ProtoContract]
	public class Proto10100159
	{
		[ProtoMember(1)] public List<long> list = new List<long>();
		[ProtoMember(2)] public int type;
	}
	/// <summary>Buys that many chat horns (no line of src/ numbers it).</summary>
	[ProtoContract] public class Proto10100160 { [ProtoMember(1)] public int num; }
	/// <summary>A rank board's first page (is_first_time 0) or its next page (1).</summary>
	[ProtoContract]
	public class Proto10100701
	{
		[ProtoMember(1)] public int rank_type;
		[ProtoMember(2)] public int is_first_time;
	}
	[ProtoContract]
	public class Proto50100701
	{
		[ProtoMember(1)] public int rank_type;
		[ProtoMember(2)] public List<ProtoRankRecord> rank_list = new List<ProtoRankRecord>();
		[ProtoMember(3)] public ProtoRankRecord my_record;
	}
	[ProtoContract]
	public class Proto10100702
	{
		[ProtoMember(1)] public int rank_type;
		[ProtoMember(2)] public long role_id;
	}
	/// <summary>Wears that wing skin (11401906 takes it off); the reply names the skin worn.</summary>
	[ProtoContract] public class Proto11401905 { [ProtoMember(1)] public int id; }
	[ProtoContract] public class Proto51401905 { [ProtoMember(1)] public int id; }
	[ProtoContract] public class Proto10100156 { [ProtoMember(1)] public long role_id; }
	[ProtoContract] public class Proto10100031 { [ProtoMember(1)] public long role_id; }
}

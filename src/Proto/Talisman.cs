using System.Collections.Generic;
using ProtoBuf;

namespace Proto
{
	// The talismans held (see TalismanProxy): the reply to 10104501, which no line of the tree numbers.
	[ProtoContract] public class Proto50104501 { [ProtoMember(1)] public List<ProtoTalisman> list = new List<ProtoTalisman>(); }
	[ProtoContract]
	public class ProtoTalisman
	{
		[ProtoMember(1)] public int id;
		[ProtoMember(2)] public int activity_state;
		[ProtoMember(3)] public bool is_upgrade;
		[ProtoMember(4)] public int rank_lvl;
		[ProtoMember(5)] public int quality_lvl;
		[ProtoMember(6)] public int rank_grade;
	}
}

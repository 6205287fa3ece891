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
}

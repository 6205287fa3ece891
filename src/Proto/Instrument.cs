/*
 * Declares protobuf-net contracts of types, bag indexes and buy flags, plus one message that lists
 * ProtoMagicAppliancesInfo entries under tag 1.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Proto
{
	[ProtoContract]
	public class Proto11403802
	{
		[ProtoMember(1)] public int type;
		/// <summary>
		/// index is a list, so several slots fit in one message, with tag 2 repeated once per
		/// element.
		/// </summary>
		[ProtoMember(2)] public List<int> index = new List<int>();
	}
	[ProtoContract]
	public class Proto11403803
	{
		[ProtoMember(1)] public int type;
		/// <summary>
		/// auto_buy is an int flag rather than a bool, and 0 reads back the same as an absent
		/// field.
		/// </summary>
		[ProtoMember(2)] public int auto_buy;
	}
	[ProtoContract] public class Proto11403804 { [ProtoMember(1)] public int index; }
	[ProtoContract]
	public class Proto51403801
	{
		[ProtoMember(1)] public List<ProtoMagicAppliancesInfo> list = new List<ProtoMagicAppliancesInfo>();
	}
	/// <summary>A new instrument in the bag: its item and bag slot.</summary>
	[ProtoContract]
	public class Proto81403801
	{
		[ProtoMember(1)] public int item_id;
		[ProtoMember(2)] public int index;
	}
}

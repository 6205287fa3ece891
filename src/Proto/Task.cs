/*
 * Protobuf-net contracts for quests: one message holds a list of ProtoTask and the other a single
 * ProtoTask. Each task holds its ProtoTaskNode entries, which give progress against total, and
 * lists start empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Proto
{
	// The quest messages, which no line of the tree numbers (see TaskProxy).
	[ProtoContract] public class Proto50300101 { [ProtoMember(1)] public List<ProtoTask> task_list = new List<ProtoTask>(); }
	[ProtoContract] public class Proto80300102 { [ProtoMember(1)] public ProtoTask task; }
	[ProtoContract]
	public class ProtoTask
	{
		[ProtoMember(1)] public int id;
		[ProtoMember(2)] public int state;
		[ProtoMember(3)] public int update_type;
		[ProtoMember(4)] public List<ProtoTaskNode> nodes = new List<ProtoTaskNode>();
		[ProtoMember(5)] public int left_time;
	}
	[ProtoContract]
	public class ProtoTaskNode
	{
		[ProtoMember(1)] public int id;
		[ProtoMember(2)] public int progress;
		[ProtoMember(3)] public int total;
	}
}

/*
 * Declares three protobuf-net contracts of one int each, every field keyed under tag 1.
 */
using ProtoBuf;

namespace Proto
{
	[ProtoContract] public class Proto11400204 { [ProtoMember(1)] public int mount_id; }
	[ProtoContract] public class Proto11400205 { [ProtoMember(1)] public int type; }
	[ProtoContract] public class Proto11400207 { [ProtoMember(1)] public int illusion_id; }
}

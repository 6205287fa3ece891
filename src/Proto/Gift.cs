using ProtoBuf;

namespace Proto
{
	[ProtoContract] public class Proto10100082 { [ProtoMember(1)] public long red_packet_id; }
	[ProtoContract] public class Proto10100084 { [ProtoMember(1)] public long red_packet_id; }
	[ProtoContract] public class Proto10100085 { [ProtoMember(1)] public bool shield_tip; }
}

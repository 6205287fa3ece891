using ProtoBuf;

namespace Proto
{
	/// <summary>The login reply (request: BaseCmd 10100001): the player's role.</summary>
	[ProtoContract]
	public class Proto50100001
	{
		[ProtoMember(1)] public long roleId;
		[ProtoMember(2)] public string nickname;
		[ProtoMember(3)] public int career;
		[ProtoMember(4)] public int gender;
		[ProtoMember(5)] public int lvl;
		[ProtoMember(6)] public int vipType;
		[ProtoMember(7)] public int sceneId;
		[ProtoMember(8)] public long copper;
		[ProtoMember(9)] public long bind_coppper;
		[ProtoMember(10)] public long gold;
		[ProtoMember(11)] public long bind_gold;
		[ProtoMember(12)] public long medal;
		[ProtoMember(13)] public int hp;
	}
}

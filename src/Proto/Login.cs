using System.Collections.Generic;
using ProtoBuf;

namespace Proto
{
	/// <summary>The login reply (request: BaseCmd 10100001): the player's role, what it wears and its bag.</summary>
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
		[ProtoMember(14)] public List<ProtoItem> items = new List<ProtoItem>();
		[ProtoMember(15)] public int clothId;
		[ProtoMember(16)] public int spoorId;
		[ProtoMember(17)] public int camp_id;
	}

	/// <summary>Bag slots changed (push): each slot's item and new count, 0 emptying it.</summary>
	[ProtoContract]
	public class Proto80100003
	{
		[ProtoMember(1)] public List<ProtoItem> items = new List<ProtoItem>();
	}
}

/*
 * Connects god ring server messages with PureMVC notifications. The constructor takes the
 * "default" connection and registers a handler for each incoming message id. The s-methods read a
 * Hashtable body and send the matching proto. Every handler ignores a message with a nonzero error
 * code, then unserializes it. It then either forwards the result as a notification, stores the
 * ring id list, shows rebirth on a player, or asks the player to equip a new ring. ringId, set by
 * aShowNewGodRing, is read later by the gotoGodRing callback.
 */
using UnityEngine;
using PureMVC.Patterns;
using AssemblyCSharp;
using Proto;
using System.Collections;
public class GodRingProxy : Proxy
{
	public static new string NAME = "GodRingProxy";

	private IConnection con;
	/// <summary>
	/// Ring from the latest new-ring message; gotoGodRing reads it when the prompt's callback
	/// fires.
	/// </summary>
	private int ringId;
	private bool hasShow = false;

	public GodRingProxy()
		: base(NAME)
	{
		con = ConnectionManager.getConnection("default");

		// Listeners are added in the constructor, so each instance registers its own handlers.
		MsgUtil.addEventListener("51403301", rGodRingInfo);
		MsgUtil.addEventListener("51403303", rUpgradeGodRing);
		MsgUtil.addEventListener("51403304", rWearGodRing);

		MsgUtil.addEventListener("81400110", aShowCastingMoreTips);

		MsgUtil.addEventListener("81400112", aShowRebirth);
		MsgUtil.addEventListener("81400113", aShowNewGodRing);
		
	}

	internal void sGodRingInfo()
	{
		// The info request carries no body, only the command id.
		BaseCmd cmd = new BaseCmd(11403301);
		con.sendMsg<BaseCmd>(cmd);
	}

	internal void selectUpgradeGodRingWay(object body)
	{
		Hashtable ht = body as Hashtable;
		Proto11403302 proto = new Proto11403302();
		// The (int) casts unbox, so "id" and "select" must hold boxed ints.
		proto.ring_id = (int)ht["id"];
		proto.select = (int)ht["select"];
		con.sendMsg<Proto11403302>(proto);
	}

	internal void sUpgradeGodRing(object body)
	{
		Hashtable ht = body as Hashtable;
		Proto11403303 proto = new Proto11403303();
		proto.ring_id = (int)ht["id"];
		proto.select_type = (int)ht["select"];
		proto.auto_buy = (int)ht["auto"];
		con.sendMsg<Proto11403303>(proto);
	}

	internal void sWearGodRing(object body)
	{
		Hashtable ht = body as Hashtable;
		Proto11403304 proto = new Proto11403304();
		// Convert.ToInt32 also accepts other numeric or string types for "id"; "index" must still
		// be a boxed int.
		proto.ring_id = System.Convert.ToInt32(ht["id"]);
		proto.pack_index = (int)ht["index"];
		con.sendMsg<Proto11403304>(proto);
	}

	private void rGodRingInfo(object evt)
	{
		ByteCode byteCode = (ByteCode)evt;
		if (byteCode.getErrorCode() != 0)
			return;
		Proto51403301 proto = MsgUtil.unSerialize(byteCode.getBody(), typeof(Proto51403301)) as Proto51403301;
		// The ring list is stored in GodRingUtil before the notification goes out.
		GodRingUtil.godRingIdList = proto.ring_id;
		SendNotification("rGodRingInfo", proto);
	}

	private void rUpgradeGodRing(object evt)
	{
		ByteCode byteCode = (ByteCode)evt;
		if (byteCode.getErrorCode() != 0)
			return;
		Proto51403303 proto = MsgUtil.unSerialize(byteCode.getBody(), typeof(Proto51403303)) as Proto51403303;
		SendNotification("rUpgradeGodRing", proto);
	}

	private void rWearGodRing(object evt)
	{
		ByteCode byteCode = (ByteCode)evt;
		if (byteCode.getErrorCode() != 0)
			return;
		// A successful equip reopens the GodRing module and asks its info again, to show the change.
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("GodRing", 0, 1, null));
		AppFacade.getInstance().SendNotification("sGodRingInfo");
	}

	private void aShowCastingMoreTips(object evt)
	{
		ByteCode byteCode = (ByteCode)evt;
		if (byteCode.getErrorCode() != 0)
			return;
		Proto81400110 proto = MsgUtil.unSerialize(byteCode.getBody(), typeof(Proto81400110)) as Proto81400110;
		SendNotification("aShowCastingMoreTips", proto);
	}

	private void aShowRebirth(object evt)
	{
		ByteCode byteCode = (ByteCode)evt;
		if (byteCode.getErrorCode() != 0)
			return;
		Proto81400112 proto = MsgUtil.unSerialize(byteCode.getBody(), typeof(Proto81400112)) as Proto81400112;

		// Nothing happens when the target is not found or is not a UserPlayer.
		UserPlayer player = ThingUtil.getThingById(proto.target_id) as UserPlayer;
		if (player != null)
			player.showRebirth();
	}

	private void aShowNewGodRing(object evt)
	{
		ByteCode byteCode = (ByteCode)evt;
		if (byteCode.getErrorCode() != 0)
			return;
		Proto81400113 proto = MsgUtil.unSerialize(byteCode.getBody(), typeof(Proto81400113)) as Proto81400113;

		ringId = proto.ring_id;
		// An item_bind of 2 picks the "穿戴" button text and the flags false, true, false; any other
		// value picks "立刻穿戴" and true, false, false.
		if (proto.item_bind == 2)
			NewBieEquip.getInstance().showWindow("是否前往穿戴此神戒？", proto.ring_id + "", "穿戴", gotoGodRing, false, true, false);
		else
			NewBieEquip.getInstance().showWindow("是否前往穿戴此神戒？", proto.ring_id + "", "立刻穿戴", gotoGodRing, true, false, false);
	}

	private void gotoGodRing()
	{
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("GodRing", 0, 1, null));
		// selectId is set after the module opens and before the info request is sent.
		GodRingWindow.selectId = ringId;
		AppFacade.getInstance().SendNotification("sGodRingInfo");
	}
}

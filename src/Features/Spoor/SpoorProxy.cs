/*
 * Holds the default connection and sends one request per s-method. Each reply is read and passed
 * on as a notification, or as its id alone for the worn trail and the worn skin.
 */
using PureMVC.Patterns;
using Proto;

/// <summary>The trail's requests (114032xx) and their replies: the trail's level (51403204, also the upgrade's reply),
/// the worn trail (51403202), the worn skin (51403203) and the skin list (51403205).</summary>
public class SpoorProxy : Proxy
{
	public new const string NAME = "SpoorProxy";
	private IConnection con;

	public SpoorProxy () : base (NAME)
	{
		con = ConnectionManager.getConnection ("default");
		MsgUtil.addEventListener ("51403204", bc => MsgUtil.reply<Proto51403204> (bc, "rSpoorInfo"));
		// Only the id goes on as the body, and SpoorMediator casts it to int.
		MsgUtil.addEventListener ("51403202", bc => { Proto51403202 m = MsgUtil.read<Proto51403202> (bc); if (m != null) SendNotification ("rWearSpoor", m.id); });
		MsgUtil.addEventListener ("51403203", bc => { Proto51403203 m = MsgUtil.read<Proto51403203> (bc); if (m != null) SendNotification ("rSetSpoorIllusion", m.id); });
		MsgUtil.addEventListener ("51403205", bc => MsgUtil.reply<Proto51403205> (bc, "aSpoorIllusionInfo"));
	}

	internal void sSpoorInfo ()
	{
		con.sendMsg (new BaseCmd (11403204));
	}

	internal void sUpgradeSpoor (bool autoBuy)
	{
		// The server takes the flag as 1 or 0.
		con.sendMsg (new Proto11403201 { auto_buy = autoBuy ? 1 : 0 });
	}

	internal void sWearSpoor (int id)
	{
		con.sendMsg (new Proto11403202 { id = id });
	}

	internal void sSetSpoorIllusion (int id)
	{
		con.sendMsg (new Proto11403203 { id = id });
	}

	internal void sSpoorIllusionInfo ()
	{
		con.sendMsg (new BaseCmd (11403205));
	}
}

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
		MsgUtil.addEventListener ("51403204", bc => reply<Proto51403204> (bc, "rSpoorInfo"));
		MsgUtil.addEventListener ("51403202", bc => reply<Proto51403202> (bc, "rWearSpoor", m => m.id));
		MsgUtil.addEventListener ("51403203", bc => reply<Proto51403203> (bc, "rSetSpoorIllusion", m => m.id));
		MsgUtil.addEventListener ("51403205", bc => reply<Proto51403205> (bc, "aSpoorIllusionInfo"));
	}

	internal void sSpoorInfo ()
	{
		con.sendMsg (new BaseCmd (11403204));
	}

	internal void sUpgradeSpoor (bool autoBuy)
	{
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

	/// <summary>A reply without an error code goes out as the notification, its body the message or what body picks of it.</summary>
	private void reply<T> (object bc, string name, System.Func<T, object> body = null) where T : class
	{
		ByteCode b = (ByteCode)bc;
		if (b.getErrorCode () != 0)
			return;
		T msg = MsgUtil.unSerialize (b.getBody (), typeof (T)) as T;
		AppFacade.getInstance ().SendNotification (name, body == null ? msg : body (msg));
	}
}

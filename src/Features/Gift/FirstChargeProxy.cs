/*
 * Sends the first-recharge status and claim requests on the default connection. A readable status
 * reply goes out as rGetChargeInfo. A claim reply goes out as RGetChargeAward only when its error
 * code is 0.
 */
using PureMVC.Patterns;
using Proto;

/// <summary>The first recharge reward: its status (11401801 -> 51401801) and its claim (11401802 -> 51401802).</summary>
public class FirstChargeProxy : Proxy
{
	public new const string NAME = "FirstChargeProxy";
	private IConnection con;

	public FirstChargeProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("51401801", rGetChargeInfo);
		MsgUtil.addEventListener("51401802", rGetChargeAward);
	}

	public void sGetChargeInfo()
	{
		con.sendMsg(new BaseCmd(11401801));
	}

	public void sGetChargeAward()
	{
		con.sendMsg(new BaseCmd(11401802));
	}

	private void rGetChargeInfo(object evt)
	{
		Proto51401801 msg = MsgUtil.read<Proto51401801>(evt);
		// A reply that cannot be read sends nothing.
		if (msg != null)
			SendNotification("rGetChargeInfo", msg);
	}

	private void rGetChargeAward(object evt)
	{
		if (((ByteCode)evt).getErrorCode() == 0)
			SendNotification("RGetChargeAward");
	}
}

/*
 * Lists the player's red envelope record: OnStart sends the request, and setData writes one
 * formatted line per envelope with its role name and amount. The static instance is set from
 * OnStart until destroy.
 */
using Proto;

/// <summary>The player's red envelope record: asks for it on opening; the reply comes through RedEnvelopWindow.setRecordData.</summary>
public class RedEnvelopeRecordWindow : Window
{
	public static RedEnvelopeRecordWindow instance;
	private UILabel label;

	protected override void OnStart()
	{
		instance = this;
		setSize(400, 400);
		label = UICreate.createLabel(content, "", 30, -20, 340, 320, 20);
		label.name = "lbl_records";
		AppFacade.getInstance().SendNotification("sOpenRedEnvelopeRecord");
	}

	public void setData(Proto50100083 data)
	{
		string text = "";
		foreach (ProtoRedPacketInfo info in data.red_packet_list)
			text += string.Format(LanUtil.getValue(116014), info.role_name, info.money) + "\n";
		// Drops the last newline; an empty list leaves the label blank.
		label.text = text.TrimEnd('\n');
	}

	public override void destroy()
	{
		instance = null;
		base.destroy();
	}
}

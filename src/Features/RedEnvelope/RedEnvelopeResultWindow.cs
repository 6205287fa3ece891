/*
 * Shows a red envelope result. Assigning data refreshes the open window, or asks the menu to open
 * it when none is open; OnStart then fills from the stored value. The data is static, so it
 * outlives the window.
 */
using Proto;

/// <summary>Shows the last claim (Proto50100084) or detail (Proto50100082) reply; setting data opens it.</summary>
public class RedEnvelopeResultWindow : Window
{
	private static object _data;
	private static RedEnvelopeResultWindow instance;
	private UILabel label;

	public static object data
	{
		get { return _data; }
		set
		{
			_data = value;
			if (instance != null)
				instance.fill();
			else
				AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("RedEnvelopeResultWindow"));
		}
	}

	protected override void OnStart()
	{
		instance = this;
		setSize(400, 300);
		label = UICreate.createLabel(content, "", 30, -20, 340, 220, 20);
		label.name = "lbl_result";
		fill();
	}

	/// <summary>A claim shows the envelope it took; a detail lists who took how much.</summary>
	private void fill()
	{
		// At most one of these casts succeeds; any other type, or null, leaves the label empty.
		Proto50100084 natch = _data as Proto50100084;
		Proto50100082 detail = _data as Proto50100082;
		string text = "";
		if (natch != null && RedEnvelopeDataCenter.allRedEnvelope != null)
		{
			// Looks up the claimed envelope by id in the cached list; if it is not found, the text
			// stays empty.
			ProtoRedPacketInfo info = RedEnvelopeDataCenter.allRedEnvelope.Find(it => it.ID == natch.red_packet_id);
			if (info != null)
				text = string.Format(LanUtil.getValue(116013), info.role_name, info.money);
		}
		else if (detail != null)
			foreach (ProtoRedPacketInfo info in detail.red_packet_list)
				text += string.Format(LanUtil.getValue(116014), info.role_name, info.money) + "\n";
		label.text = text.TrimEnd('\n');
	}

	public override void destroy()
	{
		instance = null;
		base.destroy();
	}
}

/*
 * A cell builds its three centred labels and its button once, and setData refills them for each
 * packet it is given. The button reads the stored info only when clicked, so it acts on the packet
 * the cell last received.
 */
using Proto;

/// <summary>A row of the red envelope list: sender, money, count left, and a button that claims it (status 0) or asks for its detail.</summary>
public class RedPackInfoItem : DragListCell
{
	private ProtoRedPacketInfo info;
	private UILabel lblName, lblMoney, lblCount;
	private Button btn;

	protected override void createChildren()
	{
		lblName = UICreate.createLabel(gameObject, "", -216, 0, 150, 30, 20);
		lblName.name = "lbl_name";
		lblMoney = UICreate.createLabel(gameObject, "", -26, 0, 100, 30, 20);
		lblMoney.name = "lbl_money";
		lblCount = UICreate.createLabel(gameObject, "", 114, 0, 100, 30, 20);
		lblCount.name = "lbl_count";
		foreach (UILabel l in new[] { lblName, lblMoney, lblCount })
			l.pivot = UIWidget.Pivot.Center;
		btn = UICreate.createButton(gameObject, "", 228, 0, 100, 40, 20);
		btn.name = "btn";
		// Lets a drag that starts on the button still scroll the list.
		btn.gameObject.AddComponent<UIDragPanelContents>();
		// A status of 0 sends a claim, anything else a detail request; the ID is cast to int for
		// the proxy's int id.
		btn.onClick = go => AppFacade.getInstance().SendNotification(info.status == 0 ? "sNatchRedEnvelope" : "sRedEnvelopeDetail", (int)info.ID);
		base.createChildren();
	}

	protected override void setData(object data)
	{
		info = data as ProtoRedPacketInfo;
		lblName.text = info.role_name;
		lblMoney.text = info.money.ToString();
		lblCount.text = info.count.ToString();
		// Label text 116011 for a claimable packet, 116012 otherwise.
		btn.setText(LanUtil.getValue(info.status == 0 ? 116011 : 116012));
	}
}

using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// Buying a shop item by the count: its icon, name and price (vo.mallData), the count (at most what is
/// left, vo.mallData.left_num items; unlimited when negative) and the total; the buy button sends the
/// shop's request with that count and closes.
/// </summary>
public class MallBuyWindow : Window
{
	private static MallBuyWindow instance;
	private ToolVO vo;
	private Proto.Proto11403703 item;
	private NumTextInput num;
	private UILabel lblTotal;

	public static MallBuyWindow getInstance()
	{
		if (instance == null)
			instance = new GameObject("MallBuyWindow").AddComponent<MallBuyWindow>();
		return instance;
	}

	public void showWindow(ToolVO vo, Proto.Proto11403703 item)
	{
		this.vo = vo;
		this.item = item;
		show();
	}

	protected override void OnStart()
	{
		setSize(400, 300);
		ToolImage image = UICreate.create<ToolImage>(content, 60, -60);
		image.Value = vo;
		UICreate.createLabel(content, ToolUtil.getItemNameWithColor(vo), 110, -40, 250).name = "lblName";
		UICreate.createLabel(content, "单价：" + vo.mallData.curr_price, 110, -75).name = "lblPrice";
		UICreate.createMoneyIcon(content, vo.mallData.money_type, 250, -90);
		lblTotal = UICreate.createLabel(content, "", 110, -175);
		lblTotal.name = "lblTotal";
		num = UICreate.CreateNumTextInput(content, "numInput", 100, 30, 150, -130, onCount);
		if (vo.mallData.left_num >= 0)
			num.setMax(vo.mallData.left_num / Mathf.Max(1, vo.counts));
		UICreate.createButton(content, "-", 100, -130, 40, 40).onClick = go => num.text--;
		UICreate.createButton(content, "+", 270, -130, 40, 40).onClick = go => num.text++;
		num.text = 1;
		Button buy = UICreate.createButton(content, LanUtil.getValue(111502), 200, -240);
		buy.name = "btnBuy";
		buy.onClick = onBuy;
	}

	private void onCount()
	{
		lblTotal.text = "总价：" + num.text * vo.mallData.curr_price;
	}

	private void onBuy(GameObject go)
	{
		if (num.text == 0)
			return;
		item.buy_number = num.text;
		AppFacade.getInstance().SendNotification("sBuyThings", item);
		destroy();
	}
}

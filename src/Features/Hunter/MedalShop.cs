using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

/// <summary>An item of a shop list: its icon, coloured name and price (lucky points in the lucky shop, else the shop's own money), how many of its limit were bought, and a buy button ("sBuyShopItem").</summary>
public class HunterShopItem : DragListCell
{
	private ToolImage icon;
	private UILabel lblName, lblPrice, lblBuyed;
	private ShopItemVO vo;

	protected override void createChildren()
	{
		icon = UICreate.create<ToolImage>(gameObject, -100, 0, 0);
		icon.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
		lblName = UICreate.createLabel(gameObject, "", -40, 30, 180, 30, 20);
		lblName.name = "lblName";
		lblPrice = UICreate.createLabel(gameObject, "", -40, -10, 180, 30, 20);
		lblPrice.name = "lblPrice";
		lblBuyed = UICreate.createLabel(gameObject, "", -40, -40, 180, 30, 20);
		lblBuyed.name = "lblBuyed";
		Button buy = UICreate.createButton(gameObject, LanUtil.getValue(111502), 0, -90);
		buy.name = "btnBuy";
		buy.onClick = go => AppFacade.getInstance().SendNotification("sBuyShopItem", vo);
		base.createChildren();
	}

	protected override void setData(object data)
	{
		vo = (ShopItemVO)data;
		if (vo.url == null)
			vo.fill(vo.id);
		icon.Value = vo;
		lblBuyed.text = vo.maxBuyCount > 0 ? vo.buyed_counts + "/" + vo.maxBuyCount : "";
		lblName.text = ToolUtil.getItemNameWithColor(vo);
		lblPrice.text = (vo.shopType.ToString() == ShopConfig.LUCKY_PRICE ? vo.lucky_price : vo.goldPrice).ToString();
	}
}

/// <summary>The NPC shops' lists: S_GETNPCSHOPINFO(shop id) asks (11400301), the reply (51400301) goes out as R_BUYBACK_OTHERLIST, ShopItemVOs priced in goldPrice.
/// A buy (11400302, shop and item): the reply (51400302) sets the medals left and goes out as UPDATE_MONEY, on which the medal shop shows them and asks for its list again.</summary>
public class NpcShopProxy : Proxy
{
	public new const string NAME = "NpcShopProxy";
	private IConnection con;

	public NpcShopProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("51400301", rShopInfo);
		MsgUtil.addEventListener("51400302", rBuy);
	}

	public void sGetNpcShopInfo(int shopId)
	{
		con.sendMsg(new Proto11400301 { shop_id = shopId });
	}

	public void sBuyNpcShopItem(int shopId, int itemId)
	{
		con.sendMsg(new Proto11400302 { shop_id = shopId, item_id = itemId });
	}

	private void rBuy(object evt)
	{
		Proto51400302 msg = MsgUtil.read<Proto51400302>(evt);
		if (msg == null)
			return;
		PlayerData.getInstance().data.moneyData.medal = msg.medal;
		SendNotification(GameCommand.UPDATE_MONEY);
	}

	private void rShopInfo(object evt)
	{
		Proto51400301 msg = MsgUtil.read<Proto51400301>(evt);
		if (msg == null)
			return;
		List<object> list = new List<object>();
		foreach (ProtoMallItem item in msg.item_list)
		{
			ShopItemVO vo = new ShopItemVO { shopType = msg.shop_id };
			vo.fill(item.item_id.ToString());
			vo.goldPrice = item.cur_price;
			list.Add(vo);
		}
		SendNotification(GameCommand.R_BUYBACK_OTHERLIST, list);
	}
}

public class NpcShopCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		(Facade.RetrieveProxy(NpcShopProxy.NAME) as NpcShopProxy).sGetNpcShopInfo((int)notification.Body);
	}
}

/*
 * Lucky shop window. OnStart registers its mediator, then InitUI builds the background, a
 * horizontal list of HunterShopItem cells and a score label, requests shop data, and starts a
 * frame timer that runs checkClose. SetData rebuilds the item list from Proto51400014 and writes
 * the lucky score into player money data. SetItemMoney updates the bought count of one item after
 * a purchase. destroy removes the timer and unregisters the mediator.
 */
using UnityEngine;
using System.Collections.Generic;

public class LuckyShopWindow:Window
{
	private List<object> arr = new List<object>();
	LuckyShopMediator mediator;
	private UISprite base_bg;
	private UILabel lblScore;
	private DragList dragList;
    protected override void OnStart()
    {
        base.OnStart();
		setSize(974, 535);
		mediator = new LuckyShopMediator(this);
		AppFacade.getInstance().RegisterMediator(mediator);
		
		InitUI();
    }
	private void InitUI()
	{
		base_bg = UICreate.createUISprite (this.content, "defaultBaseboard2", 500, -280 , null, null);
		base_bg.name = "base_bg";
		base_bg.SetDimensions (950, 480);
		
		dragList = new DragList (content, new Vector4 (442, -231, 954, 430), DragList.Horizontal, "dragList");
		// Three columns by one row of 206x310 cells.
		dragList.setCell<HunterShopItem> (206, 310, 3, 1, 102, -112);
		dragList.setLocation (55, -35);
		dragList.setBarLocation (785, -206);
		dragList.isHorizontalPage=false;

		dragList.depth = getParentDepth () + 1;
		dragList.refresh();
		lblScore = UICreate.createNormalLabel (base.gameObject, "", 39, -543, 300, 30, 20, 1);
		lblScore.name = "lblScore";
		lblScore.transform.localPosition = new Vector3 (56,-543,0);
		lblScore.color = Color.black;
		AppFacade.getInstance().SendNotification(GameCommand.S_SHOW_LUCKYSHOP);
		// checkClose is registered with a repeat argument of -1, and destroy removes it.
		FrameTimerManager.getInstance("default").add(0, 0, checkClose, null, -1);
	}
	public void checkClose()
	{
		// While the flag is false, each run opens the LuckyShop module with param 2 and shows
		// message 111913.
		if(RechargeLuckyUtil.showRechargeLucky==false)
		{
			AppFacade.getInstance().SendNotification(CommandName.MENU_OPEN,new ModuleParam(ModuleName.LuckyShop,0,2));
			OperateAlert.getInstance().show(LanUtil.getValue(111913));
		}
	}

	public void SetItemMoney(object obj)
	{
		Proto.Proto51400015 payData = obj as Proto.Proto51400015;
		for(int i = 0; i < arr.Count; i ++)
		{
			ShopItemVO shopItemVO = arr[i] as ShopItemVO;
			// ShopItemVO.id is a string, so the numeric id is converted before comparing. Only the
			// first match is updated; with no match, the list and score are still refreshed.
			if(shopItemVO.id == payData.id.ToString())
			{
				shopItemVO.buyed_counts = payData.count;
				break;
			}
		}
		dragList.setListData(arr);
		PlayerData.getInstance().data.moneyData.lucky_price = payData.lucky;
		lblScore.text = "积分："+payData.lucky;
		if(RechargeLuckyUtil.showRechargeLucky==false)
		{
			AppFacade.getInstance().SendNotification(CommandName.MENU_OPEN,new ModuleParam(ModuleName.RechargeLucky,0,2));
			OperateAlert.getInstance().show(LanUtil.getValue(111913));
		}
	}
	
	public void SetData(object obj)
	{
		Proto.Proto51400014 payInfo = obj as Proto.Proto51400014;
		if(arr != null)
		{
			// arr is cleared in place, so the list is handed the same list object again.
			arr.Clear();
		}
		bool legion = false;
		int count = payInfo.exchange_set.Count;
		for(int i = 0; i < count; i ++)
		{
			Proto.ProtoExchangeInfo payInfo1 = payInfo.exchange_set[i];
			ShopItemVO shopItemVO = new ShopItemVO();
			shopItemVO.shopType = System.Convert.ToInt32(ShopConfig.LUCKY_PRICE);
			legion = shopItemVO.shopType.ToString() == ShopConfig.BUYBACK;
			shopItemVO.id = payInfo1.id.ToString();
			shopItemVO.buyed_counts = payInfo1.buy;
			shopItemVO.maxBuyCount = payInfo1.limit;
			shopItemVO.lucky_price=payInfo1.score;
			// Every item is given a count of 1 and an empty material list.
			shopItemVO.counts = 1;
			shopItemVO.bind = payInfo1.bind;
			shopItemVO.materialArr = new System.Collections.ArrayList();
			arr.Add(shopItemVO);
		}
		dragList.setListData(arr);
		PlayerData.getInstance().data.moneyData.lucky_price = payInfo.lucky;
		lblScore.text = "积分："+payInfo.lucky;
	}
	public override void destroy()
	{
		// The timer is removed before base.destroy so that checkClose stops being called on the
		// torn-down window.
		FrameTimerManager.getInstance("default").remove(checkClose);
		base.destroy();
		AppFacade.getInstance().RemoveMediator(mediator.MediatorName);
	}
}

/*
 * Medal shop window. It registers its mediator and builds the same horizontal list of
 * HunterShopItem cells used by the lucky shop. It also shows the player's medal points and
 * requests NPC shop items keyed by ShopConfig.MEDAL parsed as an int.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;

public class MedalShopWindow : Window
{
	MedalShopMediator mediator;
	private UILabel lblScore;
	private UISprite base_bg;
	private DragList dragList;
	
	protected override void OnStart()
	{
		base.OnStart ();
		this.setSize (974, 535);
		mediator = new MedalShopMediator(this);
		AppFacade.getInstance().RegisterMediator(mediator);
		InitUI();
	}
	
	private void InitUI()
	{
		dragList = new DragList (content, new Vector4 (442f, -231f, 954f, 430f), DragList.Horizontal, "dragList");
		dragList.setCell<HunterShopItem> (206, 310, 3, 1, 102, -112);
		dragList.setLocation (55, -35);
		dragList.setBarLocation (785, -206);
		dragList.isHorizontalPage=false;
		dragList.depth = getParentDepth () + 1;
		dragList.refresh();

		base_bg = UICreate.createUISprite (this.content, "defaultBaseboard2", 500, -280 ,null, null);
		base_bg.name = "base_bg";
		base_bg.SetDimensions (950, 480);
		lblScore = UICreate.createNormalLabel (base.gameObject, "", 39, -543, 300, 30, 20, 1);
		lblScore.name = "lblScore";
		lblScore.color = Color.black;
		
		// SetMoney also sends S_GETNPCSHOPINFO, so opening the window sends the request twice.
		SetMoney();
		
		AppFacade.getInstance().SendNotification(GameCommand.S_GETNPCSHOPINFO, int.Parse(ShopConfig.MEDAL));
	}
	
	/// <summary>
	/// Called at startup and on every UPDATE_MONEY. Each call re-requests the shop list and shows
	/// the current medal value from player money data.
	/// </summary>
	public void SetMoney()
	{
		AppFacade.getInstance().SendNotification(GameCommand.S_GETNPCSHOPINFO, int.Parse(ShopConfig.MEDAL));
		lblScore.text = "战勋点数：" + PlayerData.getInstance().data.moneyData.medal.ToString();
	}
	
	public void SetData(List<object> list)
	{
		dragList.setListData (list);
	}
	
	public override void destroy()
	{
		base.destroy();
		// The mediator is removed by its registered name after base.destroy.
		AppFacade.getInstance().RemoveMediator(mediator.MediatorName);
	}
}

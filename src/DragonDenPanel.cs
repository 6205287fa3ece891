/*
 * Builds the dungeon panel for the "22000" entry of the "fuben" config. Start lays out the
 * widgets, preselects the highest tier the player's level allows and creates four DragonDenCell
 * tiles. Clicking a tile runs onChange, which moves the highlight, rebuilds the reward icons and
 * refreshes the stamina label. The shared index field carries the selected zero-based tier into
 * refresh, onTeam, onMopup and mopup. A lazily built popup menu offers stamina purchase and friend
 * gifts, and Update and onClick together decide when it closes.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class DragonDenPanel : MonoBehaviour{
	/// <summary>
	/// Holds the "22000" config object, from which keys such as lvlN, strength.N and award.N are
	/// read.
	/// </summary>
	private object config;
	private int index=0;
	private Button btnTeam;
	private Button btnMopup;
	private UISprite btnPlus;
	private UILabel lblMoney;
	private UILabel lblScore;
	private UILabel lblTips;
	private UISprite selectBg;
	private UISprite bg_gift;
	private GameObject container;
	private GameObject menu;
	void Start(){
		gameObject.name = "DragonDenPanel";
		config = ConfigManager.getInstance().getMiniJson("fuben");
		config = JsonUtil.getMiniObject(config,"22000");
		UICreate.createUISprite(gameObject,"defaultBaseboard2",0,0,null,null).SetDimensions(940,402);
		bg_gift=UICreate.createUISprite(gameObject,"defaultBaseboard8",0,-134,null,null);
		bg_gift.name="bg_gift";
		bg_gift.SetDimensions(700,120);
		bg_gift.depth=1;
		lblTips=UICreate.createLabel(gameObject,"[001a2c]副本人数越多,奖励越好,同时难度越高[-]",-159,-176,100,30,20);
		lblTips.name="lblTips";
		lblTips.depth = 2;
		lblTips.effectStyle=UILabel.Effect.None;
		UICreate.createHyLabel(gameObject,"[ffffff]规则说明[-]",-420,-274,onTips).effectStyle=UILabel.Effect.None;

		lblMoney=UICreate.createNormalLabel(gameObject,"10",111,-270,100,30,20,1);
		lblMoney.name="lblMoney";
		lblMoney.color=Color.white;
		lblScore= UICreate.createNormalLabel(gameObject,"",0,0,150,30,20,1);
		lblScore.name="lblScore";
		lblScore.pivot=UIWidget.Pivot.Right;
		lblScore.transform.localPosition = new Vector3(-60,-280,0);
		btnPlus=UICreate.createUISprite(gameObject, "plus", -24, -275, createMenu,null);
		btnPlus.name = "btnPlus";
		UICreate.createUISprite(gameObject, "money_3", 89, -277, null,null);
        btnTeam = UICreate.createButton(gameObject,"开始组队",-117,-235,125,60,24);
		btnTeam.name = "btnTeam";
		btnTeam.FontSize=22;
		btnTeam.effectStyle(UILabel.Effect.None,Color.white);
		btnTeam.onClick = onTeam;
        btnMopup = UICreate.createButton(gameObject, "扫荡(vip5)", 117, -235, 125, 60,24);
		btnMopup.name = "btnMopup";
		btnMopup.FontSize=22;
		btnMopup.effectStyle(UILabel.Effect.None,Color.white);
		btnMopup.onClick = onMopup;

		selectBg = UICreate.createUISprite(gameObject,"cellSelect",-351,53,null,null) as UISprite;
		selectBg.name="selectBg";
		selectBg.depth=2;
		selectBg.SetDimensions(238,264);
		// Leaves index at the highest tier whose lvlN requirement the player meets. With
		// thresholds 10, 30, 50 and 70 and player level 40, index ends at 1; if none is met it
		// stays 0.
		for(int i=0;i<4;i++){
			if(PlayerData.getInstance().data.lvl >= JsonUtil.getInt(config,"lvl"+(i+1))){
				index = i;
			}
		}
		// Cells sit 235 units apart starting at -351. Calling onChange for the preselected cell
		// places the highlight and rewards before any click.
		for(int i=0;i<4;i++){
			DragonDenCell c=UICreate.create<DragonDenCell>(gameObject,-351+(i*235),64);
			c.type=i+1;
			UIEventListener.Get(c.gameObject).onClick=onChange;
			if(i==index) onChange(c.gameObject);
		}
		if(NewBieUtil.curGuideFun=="22000") NewBieUtil.GuideOver();
		// Polls every half second, so the stamina label follows FuBenUtil.strength without any
		// notification.
		InvokeRepeating("refresh",0.5f,0.5f);
	}
	/// <summary>
	/// The menu is built only on first use and merely reactivated afterwards. Its UIPanel takes a
	/// fresh popup depth so it draws above the panel.
	/// </summary>
	private void createMenu(GameObject g){
		if(menu==null){
			menu=UICreate.createGameObject(gameObject,52,-158);
			menu.AddComponent<UIPanel>().depth=PopupUtil.getNewDepth();
            UICreate.createUISprite(menu.gameObject, "cellbg1", 68, -4, onClick,null).SetDimensions(310,150);
            UILabel l= UICreate.CreateUnderlineLabel(menu,"1 [u]体力购买[-]",-73,35,onBuy,150,30,22);
			l.text="1 [u]体力购买[-]";
			l.color=Color.black;
			l.effectStyle=UILabel.Effect.None;
            l = UICreate.CreateUnderlineLabel(menu, "2 [u]好友赠送[-]", -73, 3, onGive,150,30,22);
			l.text="2 [u]好友赠送[-]";
			l.color=Color.black;
			l.effectStyle=UILabel.Effect.None;
            UILabel l1 = UICreate.createNormalLabel(menu,"3 系统每6分钟自动恢复1点\n   vip等级越高,自动恢复上限越高",-73,-18,300,50,22,1);
			l1.color=Color.black;
		}
		menu.gameObject.SetActive(true);
	}
	/// <summary>
	/// Cancels a close that Update has scheduled, so clicking the menu background within the 0.2
	/// second delay keeps the menu open.
	/// </summary>
	private void onClick(GameObject g){
		CancelInvoke("closeMenu");
	}
	void Update(){
		// Any left press while the menu is visible schedules closeMenu; this is how clicking
		// elsewhere dismisses it.
		if(Input.GetMouseButtonDown(0) && menu!=null && menu.gameObject.activeSelf){
			Invoke("closeMenu",0.2f);
		}
	}
	private void closeMenu(){
		menu.gameObject.SetActive(false);
	}
	private void refresh(){
		// Shows the selected tier's cost, then the current stamina. With cost 20 and stamina 15
		// the label reads 20/15.
		if(FuBenUtil.strength < JsonUtil.getInt(config,"strength."+index)){
			lblScore.text="[ffffff]体力:"+string.Format("{0}/[ffffff]{1}[-][-]",JsonUtil.getInt(config,"strength."+index),FuBenUtil.strength);
		}else{
			lblScore.text="[ffffff]体力:"+string.Format("{0}/[ffffff]{1}[-][-]",JsonUtil.getInt(config,"strength."+index),FuBenUtil.strength);
		}
	}
	private void onChange(GameObject g){
		selectBg.transform.parent=g.transform;
		selectBg.transform.localPosition=Vector3.zero;
		index=g.GetComponent<DragonDenCell>().type-1;
		List<object> liat = JsonUtil.getMiniObject(config,"award."+(index)) as List<object>;
		// The old container is destroyed and rebuilt so that no icons from the previous tier
		// remain.
		if(container!=null) GameObject.Destroy(container);
		container =  UICreate.createGameObject(gameObject,-185,-123);
		container.name = "gift_container";
		// Creates one ToolImage per award entry, placed 93 units apart and filled from the entry's
		// id and bind flag.
		for(int i = 0; i<liat.Count; i++){
			ToolVO vo = new ToolVO();
			vo = MoreUtil.PackVo(JsonUtil.getString(liat[i],"id"));
			vo.bind = JsonUtil.getInt(liat[i],"bind");
			ToolImage image = UICreate.create<ToolImage>(container,i*93,0);
			image.Value = vo;
			image.showItemCount = false;
			image.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
			image.setPackImageDepth(1);
			image.cellType = 12;
		}
		// Refreshes at once so the label matches the new tier without waiting for the next poll.
		refresh();
	}
	private void onGive(GameObject g){
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("friend",0,0));
	}

	/// <summary>
	/// Writes id and the remaining purchase count into the held config dictionary. It then passes
	/// that dictionary, the title and the purchase cap through static fields before the
	/// notification opens the purchase window.
	/// </summary>
	private void onBuy(GameObject g){
		(config as Dictionary<string,object>)["id"]=22000;
		(config as Dictionary<string,object>)["left_buy_times"]=FuBenUtil.left_strength_buy;
		FuBenListWindow.addSelectData=config;
		FubenBuyWindow.MyTitle = string.Format(@"{0}[-]{1}","[ffffff]"+JsonUtil.getString(ConfigManager.getInstance().getMiniJson("fuben"),"22000.name"),"体力购买");
		FubenBuyWindow.MaxCanBuyNum=FuBenUtil.left_strength_buy;
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("fubenBuyWindow",0,0));
	}
	private void onTeam(GameObject g){
		// Blocks entry when the player is below the tier's level requirement or has less stamina
		// than its cost. Otherwise the team window receives id, tier and config through static
		// fields set before it opens.
		if(PlayerData.getInstance ().data.lvl < JsonUtil.getInt(config,"lvl"+(index+1))){
			OperateAlert.getInstance().show(LanUtil.getValue("110512"));
			return;
		}
		if (FuBenUtil.strength < JsonUtil.getInt(config, "strength." + index)) {
			OperateAlert.getInstance ().show (LanUtil.getValue("体力不足"));
			return;
		}
		FuBenTeamWindow.selectedId=22000;
		FuBenTeamWindow.grade=index;
		FuBenTeamWindow.myData = config as Dictionary<string,object> ;
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("fuBenTeam",0,0));
	}
    private void onMopup(GameObject g)
    {
        // Requires vipType + 1 - 100 to be at least 5, so 104 passes and 103 is refused. Gold plus
        // bind_gold must also reach 10, otherwise recharge is offered.
        if (PlayerData.getInstance().data.vipType + 1 - 100 < 5)
        {
            OperateAlert.getInstance().show("vip等级不足");
            return;
        }

        if (PlayerData.getInstance().data.moneyData.gold + PlayerData.getInstance().data.moneyData.bind_gold < 10)
        {
            MyAlert.getInstance().showWindow(LanUtil.getValue(101305), onRecharge, LanUtil.getValue(100614),null,0,false,24,400,250);
            return;
        }

        // Tier text exists only for indices 0 to 3; any other index leaves it empty.
        string str = "";
        if (index == 0) str = LanUtil.getValue("110543");
        if (index == 1) str = LanUtil.getValue("110544");
        if (index == 2) str = LanUtil.getValue("110545");
        if (index == 3) str = LanUtil.getValue("110546");

        // MyAlert's button texts and cancel flag are static, so they are set before showWindow.
        MyAlert.cancelEnable = true;
        MyAlert.OK_STR = LanUtil.getValue("102391");
        MyAlert.CANCEL_STR = LanUtil.getValue("102392");
        MyAlert.getInstance().showWindow(//110543~110546
            LanUtil.getValue("102395") + "隐龙神窟" + str + "？"
            , mopup, "", null,0, false, 24,400, 250);
    }
	private void mopup(){
		// Tier ids step by 10 from 22000, so index 3 sends 22030.
		FuBenMopupWindow.selectedId = 22000 + index * 10;
		AppFacade.getInstance().SendNotification("sFubenMopup",FuBenMopupWindow.selectedId);
	}
	private void onRecharge(){
		// Opens the pay window only when charging is enabled; otherwise it shows a message.
		if(MainWinUtil.isOpenCharge)
			AppFacade.getInstance ().SendNotification ("menuOpen",new ModuleParam("PayWindow",0,0));
		else
			OperateAlert.getInstance().show(LanUtil.getValue(102219));
		return;
	}

	private void onTips(GameObject g){
		IntroduceWindow.getInstance(LanUtil.getValue("110606"),-1).show();
	}
}

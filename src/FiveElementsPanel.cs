/*
 * Builds the tier selection panel for the "24000" config entry. initUI preselects the highest tier
 * the player's level permits and creates four FiveElementsCell tiles. Clicking a tile runs
 * onChange, which moves the highlight, rebuilds a centred row of reward icons and shows today's
 * remaining entries. The index field carries the selected tier into onTeam, onMopup and mopup. The
 * team and sweep targets receive their input through static fields before notifications are sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using AssemblyCSharp;

public class FiveElementsPanel : MonoBehaviour{
	private object config;
	private int index=0;
	private Button btnTeam;
	private Button btnMopup;
	private UISprite btnPlus;
	private UISprite bg_gift;
	private UILabel lblMoney;
	private UILabel lblScore;
	private UISprite selectBg;
	private GameObject container;
	private GameObject menu;
	private List<FiveElementsCell> list;
	private UILabel lblTime;
	void Start(){
		initUI ();
	}

	private void initUI(){
		gameObject.name="FiveElementsPanel";
		config = ConfigManager.getInstance().getMiniJson("fuben");
		config = JsonUtil.getMiniObject(config,"24000");
		UICreate.createUISprite(gameObject,"defaultBaseboard2",0,-10,null,null).SetDimensions(940,420);
		bg_gift=UICreate.createUISprite(gameObject,"defaultBaseboard8",0,-134,null,null);
		bg_gift.name="bg_gift";
		bg_gift.SetDimensions(700,120);
		bg_gift.depth=1;
		UICreate.createHyLabel(gameObject,"规则说明",-420,-274,onTips).effectStyle=UILabel.Effect.None;
		lblTime= UICreate.createNormalLabel(gameObject,"",111,-270,100,30,20,1);
		lblTime.name="lblTime";
		lblTime.depth = 2;
		lblTime.transform.localPosition = new Vector3(-114,-166);
		lblTime.overflowMethod=UILabel.Overflow.ResizeHeight;
		lblTime.SetDimensions(300,10);
		btnTeam = UICreate.createButton(gameObject,"开始组队",-5,-257,125,60,24);
		btnTeam.FontSize=22;
		btnTeam.effectStyle(UILabel.Effect.None,Color.white);
		btnTeam.onClick = onTeam;

		selectBg = UICreate.createUISprite(gameObject,"cellSelect",-351,53,null,null) as UISprite;
		selectBg.depth=2;
		selectBg.SetDimensions(238,264);
		// Index ends at the highest tier whose lvlN the player meets, or stays 0 if none is met.
		for(int i=0;i<4;i++){
			if(PlayerData.getInstance().data.lvl >= JsonUtil.getInt(config,"lvl"+(i+1))){
				index = i;
			}
		}
		for(int i=0;i<4;i++){
			FiveElementsCell c=UICreate.create<FiveElementsCell>(gameObject,-351+(i*235),64);
			c.type=i+1;
			UIEventListener.Get(c.gameObject).onClick=onChange;
			if(i==index) onChange(c.gameObject);
		}
		if(NewBieUtil.curGuideFun=="24000") NewBieUtil.GuideOver();
	}
	private void onChange(GameObject g){
		selectBg.transform.parent=g.transform;
		selectBg.transform.localPosition=Vector3.zero;
		index=g.GetComponent<FiveElementsCell>().type-1;
		List<object> liat = JsonUtil.getMiniObject(config,"award."+(index)) as List<object>;
		if(container!=null) GameObject.Destroy(container);
		container =  UICreate.createGameObject(gameObject,0,-123);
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
		// Centres the icon row: four icons 93 apart span 0 to 279, and GetPos returns -139.5 to
		// centre them.
		container.transform.localPosition =new Vector3 ( GetPos(liat.Count,93),-123,0);
		container.name = "gift_container";
		int id = 24000 + index*10;
		Dictionary<string,object> data = config as Dictionary<string,object>;
		// Entry info is stored in the config dictionary under the tier id as a string, such as
		// "24010" for index 1. Its left_times is shown against canJoin.
		Proto.ProtoScriptInfo proto =  data[id.ToString ()] as Proto.ProtoScriptInfo;
		lblTime.text = string.Format("[-][001a2c]今日可以进入次数：{0}/{1}[-]",proto.left_times,data["canJoin"].ToString());
	}

	/// <summary>
	/// Returns the offset that puts the middle of number items spaced by space at zero. Three items
	/// give -93, four give -139.5, and zero items give 46.5.
	/// </summary>
	private float GetPos(int number,int space){
		if (number % 2 == 0) {
			return -(number/2-1+0.5f)*space;
		}
		return -(number/2) * space;
	}

	private void onTeam(GameObject g){
		if(PlayerData.getInstance ().data.lvl < JsonUtil.getInt(config,"lvl"+(index+1))){
			OperateAlert.getInstance().show(LanUtil.getValue("110512"));
			return;
		}
		// Refuses to start when the pack has no free slot, that is, when used count equals
		// capacity.
		if (PackListUtil.getInstance ().packCounts - PackListUtil.getInstance ().currCounts == 0) {
			OperateAlert.getInstance().show("请预留1格背包空间后挑战");
			return;
		}
		FuBenTeamWindow.selectedId=24000;
		FuBenTeamWindow.grade=index;
		FuBenTeamWindow.myData = config as Dictionary<string,object> ;
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("fuBenTeam",0,0));
	}
	private void onMopup(GameObject g){
		// vipType + 1 - 100 must reach 5 and combined gold must reach 10; otherwise a refusal or a
		// recharge offer is shown instead of the confirmation.
		if(PlayerData.getInstance ().data.vipType + 1 - 100 < 5){
			OperateAlert.getInstance().show("vip等级不足");
			return;
		}
		if (PlayerData.getInstance ().data.moneyData.gold+PlayerData.getInstance ().data.moneyData.bind_gold < 10) {
			MyAlert.getInstance().showWindow(LanUtil.getValue(101305), onRecharge, LanUtil.getValue(100614),null,0,false,24,400,250);
			return;
		}
		string str = "";
		if(index==0) str = LanUtil.getValue("110543");
		if(index==1) str = LanUtil.getValue("110544");
		if(index==2) str = LanUtil.getValue("110545");
		if(index==3) str = LanUtil.getValue("110546");

		MyAlert.cancelEnable = true;
		MyAlert.OK_STR = LanUtil.getValue("102391") ;
		MyAlert.CANCEL_STR = LanUtil.getValue("102392");
		MyAlert.getInstance().showWindow(//110543~110546
			LanUtil.getValue("102395") + "五行试练" + str + "？"
			, mopup, "", null,0, false, 24,400, 250);
	}
	private void mopup(){
		// The sweep id is 24000 plus 10 per tier, so index 2 sends 24020.
		FuBenMopupWindow.selectedId = 24000 + index*10;
		AppFacade.getInstance().SendNotification("sFubenMopup",FuBenMopupWindow.selectedId);
	}
	private void onRecharge(){
		if(MainWinUtil.isOpenCharge)
			AppFacade.getInstance ().SendNotification ("menuOpen",new ModuleParam("PayWindow",0,0));
		else
			OperateAlert.getInstance().show(LanUtil.getValue(102219));
		return;
	}

	private void onTips(GameObject go){
		IntroduceWindow.getInstance(LanUtil.getValue("111301"),-1).show();
	}
}

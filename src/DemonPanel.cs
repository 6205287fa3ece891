/*
 * Selection panel for the dungeon group under fuben config key 23000. It offers four DemonCell
 * difficulty tiers, a selection frame, the reward icons for the chosen tier, today's entry count
 * and a team button. Start preselects the highest tier the player's level allows by calling
 * onChange. onChange moves the frame, rebuilds the reward row and reads the entry count for that
 * tier. Everything else keys off index: onTeam checks level and bag space before opening the team
 * window, and onMopup confirms through MyAlert before mopup sends the sweep request.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Object = UnityEngine.Object;
 
public class DemonPanel : MonoBehaviour {
	
	// 容器 ui
	private Button btnTeam;//开始组队button
	private Button btnMopup;//快速扫荡button
	private UISprite btnPlus;//加号图标
	
	private UILabel lblMoney;//扫荡需要的钻石数
	private UILabel lblScore;
	
	private UISprite selectBg;//4个灰色虚框
	
	private UISprite bg_gift;//宝箱
	// 产出
	private GameObject container;//道具
	// 数据
	
	private GameObject menu;
	private int index = 0;
	private object config;
	
	private List<DemonCell> list;
	private UILabel lblTime;//进入次数
	
	
	
	// Use this for initialization
	void Start () {
		gameObject.name = "DemonPanel";

		config = ConfigManager.getInstance().getMiniJson("fuben");
		// From here on, config is the 23000 subtree, and all later lookups such as lvl1, award.N
		// and canJoin are relative to it.
		config = JsonUtil.getMiniObject(config, "23000");
		// 背景
		UICreate.createUISprite(gameObject,"defaultBaseboard2",0,-10).SetDimensions(940,420);
		bg_gift = UICreate.createUISprite(gameObject,"defaultBaseboard8",0,-134);
		bg_gift.name = "bg_gift";
		bg_gift.SetDimensions(700,120);
		bg_gift.depth = 1;
		// 规则说明
		UILabel lblTipsValue1 = UICreate.createHyLabel(gameObject,"[ffffff]规则说明[-]",-420,-274,onTips);
		lblTipsValue1.color = Color.white;
		lblTipsValue1.effectStyle = UILabel.Effect.None;
		lblTipsValue1.alignment = NGUIText.Alignment.Left;
		// 进入次数
		lblTime=UICreate.createNormalLabel(gameObject,"",111,-270,100,30,20);
		lblTime.color = Color.white;
		lblTime.transform.localPosition =  new Vector3(-102,-166);
		lblTime.overflowMethod = UILabel.Overflow.ResizeHeight;
		lblTime.SetDimensions(300,10);
		// 开始组队
		btnTeam = UICreate.createButton(gameObject, "开始组队", -5 ,-257,125,60,24);
		btnTeam.FontSize = 22;
		btnTeam.effectStyle(UILabel.Effect.None,Color.white);
		btnTeam.onClick = onTeam;
		// 选择框
		selectBg = UICreate.createUISprite(gameObject,"cellSelect",-351,53);
		selectBg.depth = 2;
		selectBg.SetDimensions(238,264);
		// Keeps the last tier whose requirement the player meets. With ascending thresholds and a
		// player meeting lvl1 and lvl2, index ends at 1. If none is met, index stays 0.
		for(int i = 0; i < 4; i++){
			if(PlayerData.getInstance().data.lvl >= JsonUtil.getInt(config, "lvl"+(i+1)))	index = i;
		}

		list = new List<DemonCell>();
		GameObject demonAll = UICreate.createGameObject(gameObject, 0,0);
		demonAll.name = "DemonAll";
		for(int i=0; i<4; i++){
			// type runs 1 to 4; onChange turns it back into a 0-based index.
			DemonCell cell = UICreate.create<DemonCell>(demonAll, -351+i*234, 64);
			cell.type = i+1;
			cell.name = "cell" + i;
			list.Add(cell);
			UIEventListener.Get(cell.gameObject).onClick = onChange;
			// selectBg already exists, so the preselected cell can be handled while the loop is
			// still creating cells.
			if(i == index)	onChange(cell.gameObject);
		}
		// 调整下位置
		int cellIndex = 0;
		// i takes -3, -1, 1, 3, placing the cells at x = -345, -115, 115, 345 and replacing the
		// spacing used at creation.
		for(int i = -3; i <= 3; i += 2){
			list[cellIndex].gameObject.transform.localPosition = new Vector3(i * 115, 64);
			cellIndex ++;
		}
	}
	
	private void onChange(GameObject g){
		// Parenting the frame to the cell makes it sit on and move with the chosen cell.
		selectBg.transform.parent = g.transform;
		selectBg.transform.localPosition = Vector3.zero;
		index = g.GetComponent<DemonCell>().type - 1;
		{
			// Each award entry supplies an item id and a bind flag.
			List<object> award = JsonUtil.getMiniObject(config, "award."+index) as List<object>;
			// The old icon row is destroyed so that switching tiers does not stack rows.
			if(container != null)
				Destroy(container);
			container = UICreate.createGameObject(gameObject, 0, -123);
			container.name="gift_container";
			for(int i = 0 ; i < award.Count ; ++i)
			{
				ToolVO vo = new ToolVO();
				vo = MoreUtil.PackVo(JsonUtil.getString(award[i], "id"));
				vo.bind = JsonUtil.getInt(award[i],"bind");
				
				ToolImage image =   UICreate.create<ToolImage>(container,i*93,0);
				image.Value = vo;
				image.showItemCount = false;
				image.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
				image.setPackImageDepth(1);
				image.cellType = 12;
			}
			// Centres the row around x = 0 using the 93-unit spacing.
			container.transform.localPosition = new Vector3(GetPos(award.Count,93),-123,0);
			// Tier scene ids step by 10, so index 2 gives 23020. The config holds a
			// ProtoScriptInfo under that key, which supplies left_times.
			int sceneId=23000+index*10;
			Dictionary<string,object> dic = config as Dictionary<string,object>;
			Proto.ProtoScriptInfo fb = dic[""+sceneId] as Proto.ProtoScriptInfo;
			lblTime.text = string.Format("[-][001a2c]今日可以进入次数：[-][-][06ff00]{0}/{1}[-]", fb.left_times, dic["canJoin"].ToString());
			lblTime.name = "lblTime";
			lblTime.depth = 2;
		}
	}
	
	/// <summary>
	/// Offset of the first icon so the row is centred. For 4 icons it is -(2 - 1 + 0.5) * 93 =
	/// -139.5, giving -139.5, -46.5, 46.5, 139.5. For 3 icons it is -93, giving -93, 0, 93.
	/// </summary>
	private float GetPos(int number, int space){
		if(number % 2 == 0)
			return -(number / 2 - 1 + 0.5f) * space;
		return -(number / 2) * space;
	}
	
	private void onTeam(GameObject g){
		// The level check comes first. Then free bag slots (packCounts minus currCounts) must not
		// be zero.
		if(PlayerData.getInstance().data.lvl < JsonUtil.getInt(config, "lvl"+(index+1))){
			OperateAlert.getInstance().show(LanUtil.getValue("110512"));
		}else if(PackListUtil.getInstance().packCounts - PackListUtil.getInstance().currCounts == 0){
			OperateAlert.getInstance().show("请预留1格背包空间后挑战");
		}else{
			// The selection reaches the team window through its static fields, which are set
			// before the menuOpen notification.
			FuBenTeamWindow.selectedId = 23000;
			FuBenTeamWindow.grade = index;
			FuBenTeamWindow.myData = config as Dictionary<string, object>;
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenTeam",0,0, null));
		}
	}
	
	private void onMopup(GameObject g){
		if(PlayerData.getInstance().data.vipType + 1 - 100 < 5){
			OperateAlert.getInstance().show("vip等级不足");
			
		}else if(PlayerData.getInstance().data.moneyData.gold + PlayerData.getInstance().data.moneyData.bind_gold < 10){
			MyAlert.getInstance().showWindow(LanUtil.getValue(101305),onRecharge,LanUtil.getValue(100614));
		}else{
			
			string str = "";
			// Picks one of four text keys by tier. An index outside 0 to 3 leaves the text empty.
			if(index == 0)	str = LanUtil.getValue("110543");
			if(index == 1)	str = LanUtil.getValue("110544");
			if(index == 2)	str = LanUtil.getValue("110545");
			if(index == 3)	str = LanUtil.getValue("110546");
			// MyAlert's static button settings are assigned before showWindow.
			MyAlert.cancelEnable = true;
			MyAlert.OK_STR = LanUtil.getValue("102391");
			MyAlert.CANCEL_STR = LanUtil.getValue("102392");
			MyAlert.getInstance().showWindow(LanUtil.getValue("102395") + "魔族巢穴" + str + "？",mopup);
		}
	}
	
	private void mopup(){
		// Uses the same scene-id formula as onChange: 23000 plus 10 per tier.
		FuBenMopupWindow.selectedId = 23000 + index*10;
		AppFacade.getInstance().SendNotification("sFubenMopup", FuBenMopupWindow.selectedId);
	}
	
	
	private void onRecharge(){
		// The pay window opens only when charging is enabled; otherwise a message is shown.
		if(MainWinUtil.isOpenCharge)
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("PayWindow",0,0, null));
		else
			OperateAlert.getInstance().show(LanUtil.getValue(102219));
	}
	
	private void onTips(GameObject g){
		IntroduceWindow.getInstance(LanUtil.getValue("111300")).show();
	}
	
	
	
}

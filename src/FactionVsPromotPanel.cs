/*
 * Shows a promotion-round side panel with the scene name, two round messages, a countdown and a
 * top-right icon. Start builds the UI and applies any stored data, and check then runs every
 * second. The icon opens the peakVS module, and the record button opens peakVsRecord.
 */
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class FactionVsPromotPanel : MonoBehaviour {

	public static FactionVsPromotPanel instance;
	UILabel lblName;
	UILabel lblTips1,lblTips2,lblLeft,lblExp,lblAlert;
	CustomInlayButton iconBtn;
	Proto80101507 data;

	public FactionVsPromotPanel () 
	{
		instance = this;
	}

	void Start () 
	{
		iconBtn = MainWinUtil.getInlayIcon(MainPanel.topRight,"100000045","icon_100000045","click_Mask","",75,75,-228,-50);
		iconBtn.depth = 5;
		iconBtn.setText("晋级赛",true);
		iconBtn.onClick = open;

		UISprite bg = UICreate.createUISprite(gameObject, "task_bg",-6,48);
		bg.SetDimensions(200, 276,1);
		bg.depth = -1;
		UICreate.createUISprite(gameObject, "titleBg5",-1,158).SetDimensions(216,31);
		lblName=UICreate.createLabel(gameObject);
		lblName.pivot = UIWidget.Pivot.Center;
		lblName.transform.localPosition = new Vector3(0,158,0);
		lblName.text = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("scene"),PlayerData.getInstance().data.sceneId+".name");
	

		lblTips1 = UICreate.createNormalLabel(gameObject, "",-80, 88, 200,30, 20, 1);
		lblTips1.color = Color.green;
		lblTips2 = UICreate.createNormalLabel(gameObject, "",-80, 57, 200,30, 20, 1);
		lblTips2.color = Color.yellow;
		lblLeft = UICreate.createNormalLabel(gameObject, "",-80, 26, 200,30, 20, 1);
		lblLeft.color = Color.red;


		bg = UICreate.createUISprite(gameObject, "chatInput",-12,-56,onRecord);
		bg.SetDimensions(100, 35);
		UICreate.createNormalLabel(bg.gameObject, "我的战绩",-40,9,100,30,20,1);

		if(data != null)
			setData(data);

		InvokeRepeating("check", 1,1);
	}

	public void setData(Proto80101507 data)
	{
		this.data = data;
		// Before Start the labels do not exist, so only the data is stored for Start to apply.
		if(lblTips1 != null)
		{
			lblTips1.text = string.Format("正在进行{0}强比赛",data.promot_turns);
			lblTips2.text = string.Format("您的战队未进入{0}强",data.stop_turns);
			// A round of 0 blanks its line and 2 swaps in the final-match wording; promot_turns 8
			// reads as the top-8 round.
			if(data.promot_turns == 0)
				lblTips1.text = "";
			if(data.stop_turns ==0)
				lblTips2.text ="";
			
			if(data.promot_turns == 2)
				lblTips1.text = "正在进行冠军赛";
			if(data.stop_turns == 2)
				lblTips2.text = "未能进入冠军赛";
		}
	}

	void check()
	{	
		if(data != null)
		{
			// left_tick is decremented locally each second, and the display clamps it at 0 so
			// negatives never show.
			data.left_tick --;
			if(data.is_start == 1)
				lblLeft.text = "剩余时间:"+TimeTransform.getInstance().transSeconds5(Mathf.Max(data.left_tick,0));
			else
				lblLeft.text = "下局比赛倒计时:"+TimeTransform.getInstance().transSeconds5(Mathf.Max(data.left_tick,0));
		}
		// The icon is shown only while the player is in scene 70201.
		iconBtn.gameObject.SetActive(PlayerData.getInstance().data.sceneId == 70201 ) ;

	}

	void open(GameObject g)
	{
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("peakVS",0,0,null));
	}

	void onRecord(GameObject g)
	{
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("peakVsRecord",0,0,null));
	}

	/// <summary>
	/// The icon lives under MainPanel.topRight, not this panel, so it must be destroyed here.
	/// </summary>
	void OnDestroy()
	{
		iconBtn.gameObject.SetActive(false);
		Destroy( iconBtn.gameObject) ;
		instance = null;
	}
}

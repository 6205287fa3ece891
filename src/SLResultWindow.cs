/*
 * Shows the end-of-match result popup from a Proto80102001 message, with two SLResultCell panels
 * and a close button that counts down. OnStart builds the backgrounds, the panels and the button.
 * setData then fills the cells and starts a FrameTimerManager timer that calls setLabel. A button
 * click and the countdown passing zero both send the sFubenExit notification and destroy the
 * window. destroy removes the timer callback and clears the static instance used by getInstance.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;


public class SLResultWindow : Window{
	private static SLResultWindow instance;
	private Proto80102001 data;
	private SLResultCell result1;
	private SLResultCell result2;
	private Button btnClose;
	private UILabel lblTips;
	private UISprite newBg;

	private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
	private UIAtlasSimpleBg BG1;
	private UISprite BG2;
	
	protected override void OnStart(){
		base.OnStart();
		setBGStyle("cellbg1");
		setSize(912,525);
		// The base background is hidden and replaced by newBg, which is drawn at depth -2 behind
		// the content.
		bgSprite.gameObject.SetActive(false);
		bgSprite.spriteName = "defaultBaseboard7";
		newBg = 	UICreate.createUISprite(gameObject,"defaultBaseboard7",0,0,null,null,0);
		newBg.depth = -2;
		newBg.type = UISprite.Type.Sliced;
		newBg.SetDimensions(914,526);
		newBg.transform.localPosition = new Vector3(460,-250,0);

		BG1 = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("spanLadder","BG2","uiatlas"),458,-280,890,435);
		BG1.type = UISprite.Type.Sliced;
		BG1.transform.localPosition = new Vector3(458,-280,0);

		BG2 = UICreate.createUISprite(gameObject,"defaultBaseboard3",0,0,null,null,0);
		BG2.type = UISprite.Type.Sliced;
		BG2.SetDimensions(850,402);
		BG2.transform.localPosition = new Vector3(460,-280,0);

		btnClose = UICreate.createButton(content,string.Format(LanUtil.getValue(112338),5),450,-400,125,60,24);
		btnClose.onClick = delegate (GameObject go){
			AppFacade.getInstance().SendNotification ("sFubenExit");
			destroy();
		};
		btnClose.setDepth(2);

		UIAtlasSimpleBg animation = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("spanLadder","fightResult","uiatlas"),455,30,1,1);
		animation.depth = 3;
		cleanList.Add(animation);

		result1 = UICreate.create<SLResultCell>(content,328,-280);
		result1.name = "result1";
		result2 = UICreate.create<SLResultCell>(content,820,-280);
		result2.name = "result2";
		result2.isRight = true;

		UIAtlasSimpleBg vs = UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("spanLadder","reslut_vs","uiatlas"),465,-212,1,1);
		vs.depth = 5;
		cleanList.Add(vs);

		lblTips = UICreate.createLabel(content,"",335,-350,100,30,20);
		lblTips.depth = 1;
		
		setData();
	}
	
	public override void destroy(){
		for(int i = 0;i < cleanList.Count;i++){
			if(cleanList[i] != null){
				cleanList[i].Clean();
			}
			cleanList[i] = null;
		}
		BG1 = null;
		cleanList.Clear();
		// Removing setLabel here stops the timer from calling into a destroyed window.
		FrameTimerManager.getInstance().remove(setLabel);
		instance = null;
		base.destroy();
	}
	internal void showWindow(Proto80102001 msg){
		show();
		data = msg;
		setData();
	}

	private int second;
	private void setData(){
		// result2 is null until OnStart has run. A message passed earlier is kept in data and
		// applied by the setData call at the end of OnStart.
		if(data == null || result2 == null)
			return;
		// The local player always goes in the left panel. If their role id matches the winner, the
		// winner is shown on the left, and otherwise the loser is.
		bool isMyWin = PlayerData.getInstance().data.roleId == data.win.role_id;
		if(isMyWin){
			result1.setData(data.win);
			result2.setData(data.lose);
		}else{
			result1.setData(data.lose);
			result2.setData(data.win);
		}
		if(data.rise_lvl < 1)
			lblTips.text = "";
		else
			if(isMyWin)
				lblTips.text = string.Format(LanUtil.getValue(112340),SpanLadderUtil.divisionArr[data.win.lvl],LanUtil.getValue(108430 + data.win.sub_lvl));

		// OnStart sets the button to 5. setLabel shows second before decrementing it, so the
		// button reads 4, 3, 2, 1 and 0. The call that shows 0 leaves second at -1, and the window
		// exits.
		second = 4;
		FrameTimerManager.getInstance().add(30,5,setLabel);
	}
	
	private void setLabel(){
		btnClose.setText(string.Format(LanUtil.getValue(112338),second--));
		if(second < 0){
			AppFacade.getInstance().SendNotification ("sFubenExit");
			destroy();
		}
	}
	
	public static SLResultWindow getInstance(){
		if (instance == null){
			instance = UICreate.create<SLResultWindow>(DataUtils.getWindowUIGo,0,0,0);
			instance.name = "SLResultWindow";
		}
		return instance;
	}
}

/*
 * Runs the matchmaking tab of the ladder: init builds the widgets once and asks for the player's
 * ladder info, and the server's replies come back through ISetData.setData, sorted by proto class.
 * Own info fills the self view and restores the reported match status. An opponent reply fills the
 * opponent view and starts a countdown from 10, null clears the in-fight flag and shows an alert,
 * and a bool stops matching. The search timer, both countdowns and the remaining-time label are
 * callbacks on the "default" FrameTimerManager with a period of 30, and dispose removes all four.
 * The static second field is shared by the search count-up and the countdowns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Proto;
using Object=UnityEngine.Object;

public class SLMatchPanel : MonoBehaviour, ITabbed, ISetData {
	/// <summary>
	/// Guards createChildren and the info request, so switching back to the tab only refreshes the
	/// labels.
	/// </summary>
	private bool isCreate=false;
	private UILabel lblLeftHonorTimes;
	private UILabel lblLeftTime;
	private UILabel lblRule;
	private UILabel lblMatch;
	private UILabel lblMatchTime;
	private UILabel lblMatchSucceed;
	private UILabel lblAvatarFighting;
	private UILabel lblGrade;
	private UILabel lblJoin;
	private UILabel lblWinRate;
	private UILabel lbltimes;
	private UILabel lblmatchtext;
	private UILabel lblcancelmatchtext;
	private UISprite btnMatch;
	private SimpleBg vs;
	private UIAtlasSimpleBg title1Bg;
	private UIAtlasSimpleBg title2Bg;
	private UIAtlasSimpleBg player1Bg;
	private UIAtlasSimpleBg player2Bg;
	private UIAtlasSimpleBg matchSuccess;
	private UISprite add;
	private SLPlayerView self;
	private SLPlayerView opponent;
	private UISprite btnCancelMatch;
	private Proto50102000 selfMsg;
	/// <summary>
	/// Static, so it is shared by every instance of the panel and outlives any one of them.
	/// </summary>
	private static Proto50102004 opponentMsg;
	private List<UIAtlasSimpleBg> cleanList=new List<UIAtlasSimpleBg>();
	private GameObject matchGroup;
	private bool isFighting=false;
	/// <summary>
	/// Static counter shared by every instance: it counts up while searching and down before
	/// entering the fight.
	/// </summary>
	private static int second=0;
	/// <summary>
	/// Countdown used only for the status-2 display, seeded from second.
	/// </summary>
	private int tick;
	private bool isTicking=false;
	
	public void init() {
		if(!isCreate) {
			createChildren();
			isCreate=true;
			AppFacade.getInstance().SendNotification("sSpanLadderMyInfo");
		}
		setLabel();
	}
	
	protected void createChildren() {
		matchGroup=UICreate.createGameObject(gameObject,0,0);
		matchGroup.gameObject.SetActive(false);
		lblLeftHonorTimes=UICreate.createLabel(gameObject,"",42,-427,100,30,20);
		lblLeftHonorTimes.name="lblLeftHonorTimes";
		lblLeftHonorTimes.effectStyle=UILabel.Effect.Outline;
		lblLeftHonorTimes.depth=2;
		lblLeftHonorTimes.gameObject.SetActive(false);
      
		lblLeftTime=UICreate.createLabel(gameObject,"",346,-470,100,30,20);
		lblLeftTime.name="lblLeftTimes";
		lblLeftTime.effectStyle=UILabel.Effect.None;
		lblLeftTime.depth=2;
		
		lblRule=UICreate.CreateUnderlineLabel(gameObject,"[f5eb5e]"+LanUtil.getValue(100582)+"[-]",875,-465,onClick,100,30,20);
		lblRule.name="lblRule";
		lblRule.effectStyle=UILabel.Effect.None;
		lblRule.depth=1;
		
		lblMatch=UICreate.createLabel(matchGroup.gameObject,LanUtil.getValue(112320),634,-142,100,30,20);
		lblMatch.name="lblMatch";
		lblMatch.effectStyle=UILabel.Effect.None;
		lblMatch.depth=2;
		
		lblMatchTime=UICreate.createLabel(matchGroup.gameObject,"",690,-171,100,30,20);
		lblMatchTime.name="lblMatchTime";
		lblMatchTime.effectStyle=UILabel.Effect.None;
		lblMatchTime.depth=2;
		lblMatchTime.pivot=UIWidget.Pivot.Center;
		lblMatchTime.transform.localPosition=new Vector3(707,-171);
		
		lblMatchSucceed=UICreate.createLabel(gameObject,"",419,-380,100,30,20);
		lblMatchSucceed.name="lblMatchSucceed";
		lblMatchSucceed.effectStyle=UILabel.Effect.None;
		lblMatchSucceed.depth=5;
		lblMatchSucceed.pivot=UIWidget.Pivot.Center;
		lblMatchSucceed.gameObject.SetActive(false);
		
		lblAvatarFighting=UICreate.createLabel(gameObject,LanUtil.getValue(112321),559,-271,100,30,20);
		lblAvatarFighting.name="lblAvatarFighting";
		lblAvatarFighting.effectStyle=UILabel.Effect.None;
		lblAvatarFighting.depth=5;
		lblAvatarFighting.gameObject.SetActive(false);
		lblAvatarFighting.color=Color.red;
		
		btnMatch=UICreate.createUISprite(gameObject,"Button_pressedImage",709,-221,onClick);
		btnMatch.name="btnMatch";
		btnMatch.SetDimensions(124,59);
		btnMatch.depth=2;
		
		lblmatchtext=UICreate.createLabel(gameObject,"开始匹配",0,0,100,30,20);
		// Parented to the match button and centered on it, so the caption shows and hides with the
		// button.
		lblmatchtext.transform.parent=btnMatch.transform;
		lblmatchtext.pivot=UIWidget.Pivot.Center;
		lblmatchtext.transform.localPosition=Vector3.zero;
		lblmatchtext.name="lblmatchtext";
		lblmatchtext.effectStyle=UILabel.Effect.None;
		lblmatchtext.depth=5;
		lblmatchtext.color=Color.white;
		
		vs=UICreate.createSimpleBg(gameObject,UrlManager.GetImagesPath("spanLadder/result_vs.png"),465,-234,0,0);
		vs.depth=1;
		
		add=UICreate.createUISprite(gameObject,"plus",291,-427,onClick);
		add.depth=3;
		add.gameObject.SetActive(false);
	
		self=UICreate.create<SLPlayerView>(gameObject,0,0);
		opponent=UICreate.create<SLPlayerView>(gameObject,0,0);
		opponent.self=false;
		
		// Sits at the same spot as btnMatch, and match() keeps exactly one of the two active. Its
		// name "mybutton" is what onClick switches on.
		btnCancelMatch=UICreate.createUISprite(gameObject,"Button_pressedImage",709,-221,onClick);
		btnCancelMatch.name="mybutton";
		btnCancelMatch.SetDimensions(124,59);
		btnCancelMatch.depth=2;
		btnCancelMatch.gameObject.SetActive(false);
		
		lblcancelmatchtext=UICreate.createLabel(gameObject,LanUtil.getValue(112322),0,0,100,30,20);
		lblcancelmatchtext.transform.parent=btnCancelMatch.transform;
		lblcancelmatchtext.pivot=UIWidget.Pivot.Center;
		lblcancelmatchtext.transform.localPosition=Vector3.zero;
		lblcancelmatchtext.name="lblcancelmatchtext";
		lblcancelmatchtext.effectStyle=UILabel.Effect.None;
		lblcancelmatchtext.depth=5;
        lblcancelmatchtext.color=Color.white;
	}
	
	private void onClick(GameObject go) {
		// One handler serves several widgets, routed by GameObject name, so renaming any of them
		// breaks its click.
		switch(go.name) {
		case "plus":
			return;
		case "btnMatch":
			AppFacade.getInstance().SendNotification("sSpanLadderMatch");
			// The UI switches to searching right away without waiting for a reply; a bool reply
			// later reverts it through match(false).
			match(true);
			if(!isFighting&&SpanLadderUtil.isOpen) return;
			break;
		case "mybutton":
			AppFacade.getInstance().SendNotification("sSpanLadderCancelMatch");
			match(false);
			return;
		case "lblRule":
			TipsPanel.getInstance().ShowWindow(LanUtil.getValue(112300),LanUtil.getValue(107406),425,300,20,0,0,true);
			break;
		}
	}
	
	private void match(bool start) {
		btnMatch.gameObject.SetActive(!start);
		btnCancelMatch.gameObject.SetActive(start);
		matchGroup.gameObject.SetActive(start);
		if(start) {
		// Trace: the label shows 0 at once and second becomes 1, so each startMatch tick then
		// shows 1, 2, 3 and so on.
		second=0;
		lblMatchTime.text=(second++)+LanUtil.getValue(26);
		FrameTimerManager.getInstance("default").add(30,0,startMatch);
		} else FrameTimerManager.getInstance("default").remove(startMatch);
	}
	
	private void startMatch() {
		lblMatchTime.text=(second++)+LanUtil.getValue(26);
	}
	
	private void showRule(GameObject go) {
		// Reads the rule text from SpanLadderUtil.config instead of the language table used by the
		// lblRule case.
		string info=JsonUtil.getString(SpanLadderUtil.config,"rule");
		TipsPanel.getInstance().ShowWindow(info,LanUtil.getValue(107406),425,300,20,0,0,true);
	}

	void ISetData.setData(object data)
	{
		if(data is Proto50102000) {
			selfMsg=data as Proto50102000;
			self.setData(selfMsg);
			// Restores the state the server reports, so reopening the tab mid-search or mid-fight
			// shows the right controls.
			setMatchStatus(selfMsg.status);
		} else if(data is Proto50102004) {
			opponentMsg=data as Proto50102004;
			opponent.setData(opponentMsg);
			
			lblMatchSucceed.gameObject.SetActive(true);
			matchGroup.gameObject.SetActive(false);
			// Trace: 10 is shown now and second drops to 9. enterScene then shows 9 down to 0, and
			// after 0 second is -1 and it removes itself, 11 values in all.
			second=10;
			lblMatchSucceed.text=string.Format(LanUtil.getValue(112323),second--);
			btnCancelMatch.gameObject.SetActive(false);
			// Stops the search count-up first, since it shares second with this countdown.
			FrameTimerManager.getInstance("default").remove(startMatch);
			FrameTimerManager.getInstance("default").add(30,0,enterScene);
			
		} else if(data==null) {
			isFighting=false;
			lblAvatarFighting.gameObject.SetActive(false);
			OperateAlert.getInstance().show(LanUtil.getValue(112324));
		} else if(data is bool) {
			match(false);
		} else DebugManager.Log("no type");
		setLabel();
	}
	
	private void setMatchStatus(int status) {
		switch(status) {
		case 0://没有匹配
			break;
		case 1://开始匹配
			joinMatch();
			break;
		case 2://等待对手准备
			avatarFighting();
			break;
		case 3://比赛中
			fighting();
			break;
		}
	}
	
	private void joinMatch() {
		match(true);
	}
	
	private void avatarFighting() {
		lblMatchSucceed.gameObject.SetActive(true);
		matchGroup.gameObject.SetActive(false);
		// Takes whatever second currently holds, which may come from an earlier count-up or
		// countdown.
		tick=second;
		lblMatchSucceed.text=string.Format(LanUtil.getValue(112323),tick--);
		FrameTimerManager.getInstance("default").add(30,0,tickMatchSucceed);
		
		// Uses the last opponent reply kept in the static field.
		opponent.setData(opponentMsg);
	}
	
	private void tickMatchSucceed() {
		lblMatchSucceed.text=string.Format(LanUtil.getValue(112323),tick--);
		// Works like enterScene: it shows the value, then decrements, and stops after showing 0.
		if(tick<0) FrameTimerManager.getInstance("default").remove(tickMatchSucceed);
	}
	
	private void fighting() {
		isFighting=true;
		lblAvatarFighting.gameObject.SetActive(true);
	}
	private void enterScene() {
		lblMatchSucceed.text=string.Format(LanUtil.getValue(112323),second--);
		if(second<0) FrameTimerManager.getInstance("default").remove(enterScene);
	}
	
	private void setLabel() {
		// Called at the end of every setData, so it waits until both the widgets and own info
		// exist.
		if(!isCreate||selfMsg==null) return;
		
		lblLeftHonorTimes.text=LanUtil.getValue(112326)+selfMsg.honor_times;
		// left_tick is decremented on each display, which turns the reply into a local countdown:
		// 3 shows 3 here, then setLeftTime shows 2, 1 and 0 and stops once the value reaches -1.
		lblLeftTime.text=LanUtil.getValue(112327)+TimeTransform.getInstance().transSeconds6(selfMsg.left_tick--);
		// The repeat count is int.MaxValue, and it removes itself only when left_tick goes below 0.
		FrameTimerManager.getInstance("default").remove(setLeftTime);
		FrameTimerManager.getInstance("default").add(30,int.MaxValue,setLeftTime);
	}
	private void setLeftTime() {
		lblLeftTime.text=LanUtil.getValue(112327)+TimeTransform.getInstance().transSeconds6(selfMsg.left_tick--);
		if(selfMsg.left_tick<0) FrameTimerManager.getInstance("default").remove(setLeftTime);
	}
	
	void OnDestroy ()
	{
		dispose();
	}
	
	public void dispose() {
		for(int i=0;i<cleanList.Count;i++) {
			cleanList[i].Clean();
		}
		cleanList.Clear();
		// Leaving the tab while still searching withdraws from the queue.
		if(matchGroup.gameObject.activeSelf) AppFacade.getInstance().SendNotification("sSpanLadderCancelMatch");
		FrameTimerManager.getInstance("default").remove(startMatch);
		FrameTimerManager.getInstance("default").remove(setLeftTime);
		FrameTimerManager.getInstance("default").remove(enterScene);
		FrameTimerManager.getInstance("default").remove(tickMatchSucceed);
	}
	
	public bool isCreated() {
		return isCreate;
	}
	
	public string getTitle() {
		return LanUtil.getValue(112328);
	}
	
	public string getEnglishTitle() {
		return "Match";
	}
}

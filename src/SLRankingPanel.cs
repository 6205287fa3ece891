/*
 * Runs the ranking tab of the ladder. init builds the widgets once, resets SpanLadderUtil.currType
 * and currPage to 0, and asks for the first ranking page and the match history; replies arrive
 * through ISetData.setData. A history reply is only stored until the history link opens
 * SLHistoryWindow with it. Each ranking reply either replaces the list or appends to it, and then
 * refreshes the player's own row. The division column is filled once from a comma-separated
 * localized string, and the ranking list asks for further pages itself through newDataCallBack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;
using Proto;
using Object=UnityEngine.Object;

public class SLRankingPanel : MonoBehaviour, ITabbed, ISetData {
	private bool isCreate=false;
	private UILabel lblHistory;
	private UILabel lblRanking;
	private UILabel lblDivision;
	private UILabel lblScore;
	private UILabel lblJoin;
	private UILabel lblWinRate;
	private UILabel lblSeason;
	private UILabel lblRankingTitle;
	private UILabel lblNoRanking;
	private Proto50102001 msg;
	private Proto50102006 historyMsg;
	private DragList divisionList;
	private DragList rankingList;
	
	public void init() {
		if(!isCreate) {
			createChildren();
			isCreate=true;
			Hashtable ht=new Hashtable();
			// Chained assignment: the shared SpanLadderUtil state and the request both get 0, so
			// later pages continue from this type and page.
			ht["type"]=SpanLadderUtil.currType=0;
			ht["page"]=SpanLadderUtil.currPage=0;
            AppFacade.getInstance().SendNotification("sSpanLadderRanking",ht);
			AppFacade.getInstance().SendNotification("sSpanLadderHistory");
		}
		setLabel();
	}
	
	protected void createChildren() {
		lblHistory=UICreate.CreateUnderlineLabel(gameObject,"[f5eb5e]"+LanUtil.getValue(112312),837,-450,showHistory);
		lblHistory.name="lblHistory";
		lblHistory.effectStyle=UILabel.Effect.None;
		lblHistory.depth=1;

		lblRanking=UICreate.createLabel(gameObject,"",8,-450,100,30,20);
		lblRanking.name="lblRanking";
		lblRanking.effectStyle=UILabel.Effect.Outline;
		lblRanking.depth=1;
         
		lblDivision=UICreate.createLabel(gameObject,"",166,-450,100,30,20);
		lblDivision.name="lblDivision";
		lblDivision.effectStyle=UILabel.Effect.Outline;
		lblDivision.depth=1;
		
		lblScore=UICreate.createLabel(gameObject,"",399,-450,100,30,20);
		lblScore.name="lblScore";
		lblScore.effectStyle=UILabel.Effect.Outline;
		lblScore.depth=1;
		
		lblJoin=UICreate.createLabel(gameObject,"",530,-450,100,30,20);
		lblJoin.name="lblJoin";
		lblJoin.effectStyle=UILabel.Effect.Outline;
		lblJoin.depth=1;
		
		lblWinRate=UICreate.createLabel(gameObject,"",664,-450,100,30,20);
		lblWinRate.name="lblWinRate";
		lblWinRate.effectStyle=UILabel.Effect.Outline;
		lblWinRate.depth=1;
		
		lblSeason=UICreate.createLabel(gameObject,"",5,-34,100,30,20);
		lblSeason.name="lblSeason";
		lblSeason.effectStyle=UILabel.Effect.None;
		lblSeason.depth=1;
		
		lblRankingTitle=UICreate.createLabel(gameObject,LanUtil.getValue(112313),214,-34,100,30,20);
		lblRankingTitle.name="lblRankingTitle";
		lblRankingTitle.effectStyle=UILabel.Effect.None;
		lblRankingTitle.depth=1;
		lblRankingTitle.fontSize=24;
		
		lblNoRanking=UICreate.createLabel(gameObject,LanUtil.getValue(112353),400,-215,100,30,20);
		lblNoRanking.name="lblNoRanking";
		lblNoRanking.effectStyle=UILabel.Effect.None;
		lblNoRanking.depth=1;
		lblNoRanking.fontSize=30;
		lblNoRanking.color=Color.red;
		lblNoRanking.gameObject.SetActive(false);		                        
		
		UISprite firstBg=UICreate.createUISprite(gameObject,"defaultBaseboard9",40,-223);
		firstBg.SetDimensions(194,420);
		
		UISprite sencondBg=UICreate.createUISprite(gameObject,"defaultBaseboard2",563,-223);
		sencondBg.SetDimensions(840,420);
		
		UISprite firstTitle=UICreate.createUISprite(gameObject,"titleBg7",40,-34);
		firstTitle.SetDimensions(211,32);
		// Scaling x by 0.75 draws the 211-wide title about 158 wide.
		firstTitle.transform.localScale=new Vector3(0.75f,1);
        firstTitle.depth=1;
        
        UISprite title2 = UICreate.createUISprite (gameObject, "titleBg2", 570, -34);
		title2.SetDimensions (768, 32);
		title2.depth = 0;
		
		divisionList=new DragList(gameObject,new UnityEngine.Vector4(0,-146,188,374),DragList.Horizontal,"dragList");
		divisionList.setCell<SLDivisionListCell>(60,194);
		divisionList.setLocation(40,-83);
		divisionList.isHorizontalPage=false;
		divisionList.setBarVisible(false);
		divisionList.depth=PopupUtil.getNewDepth();
		
		// Each comma-separated piece of the localized text becomes one division cell.
		List<object> list=LanUtil.getValue(112314).Split(',').ToList<object>();
		divisionList.setListData(list);
		
		rankingList=new DragList(gameObject,new UnityEngine.Vector4(318,-150,720,374),DragList.Horizontal,"dragList");
		rankingList.setCell<SLRankingListCell>(40,700,1,7,320);
		rankingList.setLocation(235,-83);		
		rankingList.isHorizontalPage=false;
		rankingList.setBarVisible(false);
		// With these two set, the list calls newDataCallBack when it needs the next page.
		rankingList.isNeedToLoadNextData=true;
		rankingList.autoRefreshNextPageCallBack=newDataCallBack;
		rankingList.depth=PopupUtil.getNewDepth();
	}
	
	private void newDataCallBack() {
		Hashtable ht=new Hashtable();
		ht["type"]=SpanLadderUtil.currType;
		// Advances the shared page before sending, so each call asks for the next page: after a
		// first-page reply resets it to 0, calls send 1, 2, 3.
		ht["page"]=SpanLadderUtil.currPage=SpanLadderUtil.currPage+1;
		AppFacade.getInstance().SendNotification("sSpanLadderRanking",ht);
	}

	private void showHistory(GameObject go) {
		SLHistoryWindow.getInstance().showWindow(historyMsg);
	}
	
	void ISetData.setData(object data)
	{
		if(data is Proto50102006) historyMsg=data as Proto50102006;
		else if(data is Proto50102001) {
			msg=data as Proto50102001;
			// The no-ranking notice shows only when the first page is empty; an empty later page
			// leaves it as it was.
			if(lblNoRanking!=null) lblNoRanking.gameObject.SetActive(msg.rank.Count==0&&msg.page==1);
			List<object> list=new List<object>();
			// At most the first 10 entries of a reply are used, and any beyond that are dropped.
			for(int i=0;i<msg.rank.Count&&i<10;i++) {
				list.Add(msg.rank[i]);
			}
			// Page 1 replaces the list, resets currPage and springs the scroll back to its start;
			// any other page is appended.
			if(msg.page==1) {
				SpanLadderUtil.currPage=0;
				rankingList.setListData(list);
				// SpringPanel animates the list's panel to local position zero with strength 25.
				SpringPanel.Begin(rankingList.uiPanel.gameObject,Vector3.zero,25);
			} else rankingList.addNewData(list);
			setLabel();
		} 
	}
	
	private void setLabel() {
		if(!isCreate||msg==null) return;
		lblSeason.text=string.Format(LanUtil.getValue(112315),msg.index);

		// Own rank, division, score, joins and win rate update only when has_data is 1; otherwise
		// those labels keep their earlier text.
		if(msg.has_data==1) {
			ProtoLadderRank rank=msg.self_rank;
			lblRanking.text=string.Format(LanUtil.getValue(112316),rank.rank);
			// The division text comes from SpanLadderUtil.getDivision, using the rank and
			// self_lvl_rank together.
			lblDivision.text=SpanLadderUtil.getDivision(rank,msg.self_lvl_rank);
			lblScore.text=LanUtil.getValue(112317)+rank.score;
			lblJoin.text=LanUtil.getValue(112318)+rank.join;
			lblWinRate.text=string.Format(LanUtil.getValue(112319),rank.win_rate);
		}
	}
	
	void OnDestroy ()
	{
		dispose();
	}
	public void dispose() {
		
	}
	public bool isCreated() {
		return isCreate;
	}
	
	public string getTitle() {
		return LanUtil.getValue(112329);
	}
	
	public string getEnglishTitle() {
		return "Ranking";
	}
}

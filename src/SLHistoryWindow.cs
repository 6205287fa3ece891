/*
 * Shows a popup that lists the history entries from a Proto50102006 message in a non-paged
 * DragList of SLHistoryListCell rows, or shows a no-data text when no message has been given.
 * getInstance creates one shared window under the window root the first time it is called. Callers
 * pass the message through showWindow, which stores it and refreshes the list. setData runs from
 * both OnStart and showWindow and does nothing until the list exists, so whichever of the two runs
 * last fills the list. destroy clears the static instance, so the next getInstance builds a fresh
 * window.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;

public class SLHistoryWindow : Window{
	private static SLHistoryWindow instance;
	private UILabel lblTips;
	private UILabel lblNoData;
	
	protected override void OnStart(){
		base.OnStart();
		setBGStyle("cellbg1");
		setSize(630,381);
		
		UILabel title = UICreate.createLabel(content,LanUtil.getValue(112350),280,22,100,30,20);
		title.depth = 3;
		title.effectStyle = UILabel.Effect.Shadow;
		
		lblNoData = UICreate.createLabel(content,"",240,-143,100,30,20);
		lblNoData.effectStyle = UILabel.Effect.None;
		lblNoData.fontSize = 30;
		
		UISprite titleBg = UICreate.createUISprite(content,"titleBg2",320, 22,null,null);
		titleBg.SetDimensions(295,34);
		
		titleBg = UICreate.createUISprite(content,"titleBg2",315, -16,null,null);
		titleBg.SetDimensions(595,34);
		
		UISprite defaultBaseboard6 = UICreate.createUISprite(content,"defaultBaseboard6",315, -153,null,null);
		defaultBaseboard6.SetDimensions(608,314);
		
		lblTips = UICreate.createLabel(content,LanUtil.getValue(112351),40,-16,100,30,20);
		lblTips.depth = 1;

		// The list is built before the setData call below, because setData returns early while
		// rankingList is null.
		rankingList = new DragList(gameObject,new Vector4(265,-118,606,276),DragList.Horizontal,"dragList");
		rankingList.setCell<SLHistoryListCell>(40,600,1,7,270);
		rankingList.setLocation(46,-105,0);
		rankingList.isHorizontalPage = false;
		rankingList.setBarVisible(false);
		rankingList.depth = PopupUtil.getNewDepth();
		setData();
	}
	
	private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
	
	public override void destroy(){
		for(int i = 0;i < cleanList.Count;i++){
			if(cleanList[i] != null){
				cleanList[i].Clean();
			}
			cleanList[i] = null;
		}
		cleanList.Clear();
		instance = null;
		base.destroy();
	}

	private Proto50102006 data;
	internal void showWindow(Proto50102006 msg){
		data = msg;
		show();
		setData();
	}
	
	private DragList rankingList;
	private void setData(){
		if(rankingList == null)
			return;
		// Only a missing message shows the no-data text. A message with a null or empty history
		// still reaches setListData, with an empty list.
		if(data == null){
			lblNoData.text = LanUtil.getValue(112354);
		}else{
			List<object> list = new List<object>();
			if(data != null && data.history != null){
				for (int i = 0; i < data.history.Count; i++){
					list.Add(data.history[i]);
				}
			}else{
				
			}
			rankingList.setListData(list);
		}
	}
	
	public static SLHistoryWindow getInstance(){
		if (instance == null){
			instance = UICreate.create<SLHistoryWindow>(DataUtils.getWindowUIGo,0,0,0);
			instance.name = "SLHistoryWindow";
		}
		return instance;
	}
}

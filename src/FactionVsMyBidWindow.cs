/*
 * Builds a window listing the player's bids, one row per record. OnStart lays out the UI and sends
 * sFactionMyBidInfo, then registers FactionVsMyBidMediator, which delivers the reply to setData.
 * destroy unregisters the mediator by name.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;
using Proto;

public class FactionVsMyBidWindow : Window
{
	DragList lstRound;
	FactionVsMyBidMediator mediator;

	protected override void OnStart(){
		initUI();
		mediator = new FactionVsMyBidMediator(this);
		AppFacade.getInstance ().RegisterMediator (mediator);

	}
	private void initUI()
	{
		setSize(615, 298);
		bgSprite.depth = -1; 
		setBGStyle("defaultBaseboard7");
		UICreate.createUISprite(content, "defaultBaseboard2", 307, -126).SetDimensions(585,215);
		UICreate.createUISprite(content, "defaultBaseboard6", 307, -144).SetDimensions(563,161);
		UICreate.createUISprite(content, "titleBg2", 307,-41).SetDimensions(578,33);
		UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("factionVS","title_bg","uiatlas"), 307, 14).SetDimensions(402,33);
		UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("factionVS","my_bid","uiatlas"), 305, 16).depth = 2;
		UICreate.createNormalLabel(content, "场次", 85, -33, 100, 30,20 );
		UICreate.createNormalLabel(content, "下注详情", 345, -33, 100, 30,20 );
		lstRound = new DragList(this.gameObject, new Vector4(0,-78,562, 160), DragList.Horizontal, "dragList");
		lstRound.setCell<MyBidListCell2>(32, 562, 1,1, 0);
		lstRound.setLocation(308, -119, 0);
		lstRound.depth = PopupUtil.z+1;
		AppFacade.getInstance().SendNotification("sFactionMyBidInfo");
	}

	/// <summary>
	/// The DragList takes untyped rows, so the records are copied into a List&lt;object&gt;. Each
	/// call replaces the list contents, and a null list throws on Count.
	/// </summary>
	public void setData(List<ProtoTravelPeakBet> data)
	{
		List<object> lt = new List<object>();
		for( int i=0; i<data.Count; i++ )
			lt.Add( data[i] );
		
		lstRound.setListData(lt);
	}
	
	public override void destroy ()
	{
		base.destroy ();
		AppFacade.getInstance().RemoveMediator(FactionVsMyBidMediator.NAME);
	}
}

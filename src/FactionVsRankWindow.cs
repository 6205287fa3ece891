/*
 * Shows the guild worth ranking in a paged drag list. initUI requests the first page for
 * FactionVSData.areaId, and OnStart then registers FactionVsRankMediator. Each reply reaches
 * setData, which fills the empty list or appends to it. When the list reaches its auto-refresh
 * point, refreshCallBack asks for another page.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;
using Proto;

public class FactionVsRankWindow : Window
{
	DragList lstRank;
	FactionVsRankMediator mediator;

	protected override void OnStart(){
		initUI();
		mediator = new FactionVsRankMediator(this);
		AppFacade.getInstance ().RegisterMediator (mediator);

	}
	private void initUI()
	{
		setSize(615, 455);
		bgSprite.depth = -1; 
		setBGStyle("defaultBaseboard7");
		UICreate.createUISprite(content, "defaultBaseboard2", 307, -206).SetDimensions(581,373);
		UICreate.createUISprite(content, "defaultBaseboard6", 307, -224).SetDimensions(563,322);
		UICreate.createUISprite(content, "titleBg2", 307, -41).SetDimensions(578,33);
		UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("factionVS","title_bg","uiatlas"), 307, 14,433,33);
		UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("factionVS","rank","uiatlas"), 312, 16).depth = 2;
		UICreate.createNormalLabel(content, "身价名次", 65, -33, 100, 30,20 );
		UICreate.createNormalLabel(content, "仙盟", 220, -33, 100, 30,20 );
		UICreate.createNormalLabel(content, "总战斗力", 332, -33, 100, 30,20 );
		UICreate.createNormalLabel(content, "身价", 496, -33, 100, 30,20 );
		lstRank = new DragList(this.gameObject, new Vector4(0,-141,565, 321), DragList.Horizontal, "dragList");
		lstRank.setCell<FactionRankListCell>(32, 562, 1,1, 0);
		lstRank.setLocation(308, -134, 0);
		lstRank.isNeedToLoadNextData = true;
		lstRank.autoRefreshNextPageCallBack = refreshCallBack;
		lstRank.setAutoRefreshPos(211,-421);
		lstRank.depth = PopupUtil.z+1;
		AppFacade.getInstance().SendNotification("sFactionWorthRank",FactionVSData.areaId);
	}

    public void setData(Proto50401708 data)
    {
		List<object> lt = new List<object>();
		for (int i = 0; i < data.rank_list.Count; i++)
			lt.Add(data.rank_list[i]);

		// The first page replaces the list contents; later pages are appended, so rows build up
		// across requests.
		if (lstRank.list.items.Count == 0) lstRank.setListData(lt);
		else lstRank.addNewData(lt);
        // Dragging is enabled only past nine rows, counting every page loaded.
        lstRank.dragable(lstRank.list.items.Count > 9);
	}

	public void refreshCallBack()
	{
		// Without an area id: the next page of the same area.
		AppFacade.getInstance().SendNotification("sFactionWorthRank");
	}
	
	/// <summary>
	/// Removing the mediator by its constant name stops later rank replies from reaching this
	/// destroyed window.
	/// </summary>
	public override void destroy ()
	{
		base.destroy ();
		AppFacade.getInstance().RemoveMediator(FactionVsRankMediator.NAME);
	}
}

/*
 * Shows the score ranking with rank, player, guild, power, kills and score columns, plus the
 * player's own rank below. OnStart registers FactionVsRankMediator2 before building the UI, so the
 * sFactionScoreRank request sent at the end of InitUI already has its reply handler. setData
 * replaces the rows and fills in the self-rank text.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;
using Proto;

public class FactionVsRankWindow2 : Window
{
    DragList lstFaction;
    UILabel lblRank;
    Proto50401707 data;
    FactionVsRankMediator2 mediator;

    protected override void OnStart()
    {
        base.OnStart();
        mediator = new FactionVsRankMediator2(this);
        AppFacade.getInstance().RegisterMediator(mediator);
        this.setSize(792, 564);
        setBGStyle("defaultBaseboard7");

        this.InitUI();
    }

    private void InitUI()
    {
        UICreate.createUISprite(content, "titleBg2", 396, 20).SetDimensions(528, 40);
        UICreate.createLabel(content, "雄霸天下排行榜", 287, 17, 200, 50, 30);

        UICreate.createUISprite(content, "defaultBaseboard2", 396, -240).SetDimensions(758, 474);
        UICreate.createUISprite(content, "titleBg2", 396, -27).SetDimensions(755, 35);
        UICreate.createUISprite(content, "defaultBaseboard6", 396, -260).SetDimensions(738, 422);

        this.creaeLabel("排名", 81, -30);
        this.creaeLabel("玩家名", 200, -30);
        this.creaeLabel("仙盟名", 336, -30);
        this.creaeLabel("战斗力", 468, -30);
        this.creaeLabel("击杀人数", 600, -30);
        this.creaeLabel("积分", 705, -30);

        this.lstFaction = new DragList(this.content, new Vector4(179, -192, 730, 408), DragList.Horizontal, "dragList");
        this.lstFaction.setCell<TopWarRankCell>(40, 725, 1, 1, 170);
        this.lstFaction.setLocation(215, -70);
        this.lstFaction.setBarVisible(false);
        this.lstFaction.depth = PopupUtil.getNewDepth();

        // Formats the localized text with an empty argument until setData supplies self_rank.
        this.lblRank = UICreate.createLabel(content, String.Format(LanUtil.getValue(107260),""), 30, -493);
        this.lblRank.fontSize = 22;
        this.lblRank.effectStyle = UILabel.Effect.None;


        AppFacade.getInstance().SendNotification("sFactionScoreRank");
    }

    public void setData(Proto50401707 data)
    {
        lblRank.text = String.Format(LanUtil.getValue(107260), data.self_rank);
        List<object> ls = new List<object>();
        for (int i = 0; i < data.rank_list.Count; i++)
            ls.Add(data.rank_list[i]);

        // Each reply replaces every row, unlike the paged worth ranking.
        this.lstFaction.setListData(ls);
    }


    /// <summary>
    /// Places a centred header label; the pivot is set before the position so the label centres on
    /// x,y.
    /// </summary>
    private void creaeLabel(String title, int x, int y)
	{
		UILabel lbl = UICreate.createLabel(content, title, 0, 0);
        lbl.fontSize = 22;
		lbl.effectStyle = UILabel.Effect.None;
		lbl.pivot = UIWidget.Pivot.Center;
		lbl.transform.localPosition = new Vector3(x, y, 0);
	}

    public override void destroy()
    {
        base.destroy();

        // this.mediator is assigned in OnStart, so this removal relies on OnStart having run.
        AppFacade.getInstance().RemoveMediator(this.mediator.MediatorName);

    }

}

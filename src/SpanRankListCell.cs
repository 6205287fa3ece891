/*
 * Renders one rank row: position, name, a value column and two scrolling award lists chosen by the
 * row's rank. Start builds the labels, the lists and an item image. setData then fills them from a
 * rank entry and the activity's award tiers, where every tier whose begin..end range holds the
 * rank adds its items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class SpanRankListCell : MonoBehaviour
{
    /// <summary>
    /// Shared by every row: the first row to start takes a new popup depth, and later rows reuse it
    /// so all award lists draw at the same depth.
    /// </summary>
    public static int dragListDepth = -1;

    private Dictionary<String, object> config;
    private UILabel lblRanking;
    private UILabel lblName;
    private UILabel lblRecharge;
    private DragList finalAwards;
    private DragList dailyAwards;
    private ToolImage itemImage;
    List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();

    void Start()
    {
        if (dragListDepth == -1)
        {
            dragListDepth = PopupUtil.getNewDepth();
        }
        lblRanking = UICreate.createLabel(gameObject, "", 0, 0);
        lblRanking.effectStyle = UILabel.Effect.None;
        lblRanking.name = "lblRanking";

        lblName = UICreate.createLabel(gameObject, "", 120 - 80, 0);
        lblName.effectStyle = UILabel.Effect.None;
        lblName.name = "lblName";
        lblName.SetDimensions(150, 30);
        lblName.alignment = NGUIText.Alignment.Center;
        lblName.overflowMethod = UILabel.Overflow.ShrinkContent;

        lblRecharge = UICreate.createLabel(gameObject, "", 327 - 120, 0);
        lblRecharge.effectStyle = UILabel.Effect.None;
        lblRecharge.name = "lblRecharge";

        // Both award lists use the same 75 by 85 cells and differ only in clip area and placement.
        finalAwards = new DragList(gameObject, new Vector4(411 - 180, 0, 710 - 240, 84), DragList.Vertical, "dragList");
        finalAwards.setCell<SpanRankListItem>(75, 85, 1, 1, 38f, 0);
        finalAwards.setLocation(492 - 160, -5, 0);
        finalAwards.isHorizontalPage = false;
        finalAwards.setBarVisible(false);
        finalAwards.depth = dragListDepth;
        finalAwards.autoShowAndHideEffect(50, 40, 0);

        dailyAwards = new DragList(gameObject, new Vector4(827 - 760, 1, 902 - 760, 82), DragList.Vertical, "dragList");
        dailyAwards.setCell<SpanRankListItem>(75, 85, 1, 1, 38f, 0);
        dailyAwards.setLocation(988 - 160, -5, 0);
        dailyAwards.isHorizontalPage = false;
        dailyAwards.setBarVisible(false);
        dailyAwards.depth = dragListDepth;
        dailyAwards.autoShowAndHideEffect(50, 40, 0);

        itemImage = UICreate.create<ToolImage>(gameObject);
        itemImage.name = "itemImage";
        itemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        itemImage.setLocation(0, 0, 0);
        itemImage.ShowSingleGrid = false;
        itemImage.showItemCount = false;
        itemImage.cellType = 12;
        itemImage.setPackImageDepth(2);
    }

    void OnDestroy()
    {

    }
    //更新列表数据
    internal void setData(ProtoTravelClientRank data, ProtoTravelAct info)
    {
        lblRanking.text = data.rank.ToString();
        lblName.text = data.name;
        // A value of 0 leaves the column blank instead of printing 0.
        lblRecharge.text = data.value == 0 ? "" : data.value.ToString();
        // setItemImage fills the daily list and setDragList fills the final list, each from the
        // tiers that match this rank.
        setItemImage(info, data.rank);
        setDragList(info, data.rank);
    }

    //设置每日奖励
    private void setItemImage(ProtoTravelAct info, int ranking)
    {
        List<object> dailyArr = new List<object>();

        foreach (ProtoTravelAward award in info.awards_info)
        {
            // Bounds are inclusive: rank 5 matches both a 1–5 tier and a 5–10 tier, and items from
            // every matching tier are appended in order.
            if (ranking >= award.begin && ranking <= award.end)
            {
                foreach (ProtoItem item in award.daily_award)
                {
                    ToolVO tooldto = new ToolVO();
                    tooldto.id = item.id.ToString();
                    // PackVo builds the item object from the id string; the award's index, amount
                    // and bind then overwrite its fields.
                    tooldto = (ToolVO)MoreUtil.PackVo(tooldto.id);
                    tooldto.index = item.index;
                    tooldto.counts = item.amount;
                    tooldto.bind = item.bind;
                    dailyArr.Add(tooldto);
                }
            }
        }
        dailyAwards.setListData(dailyArr);
        // The drag panel is enabled only for more than 2 daily items; with 2 or fewer the list
        // stays fixed.
        dailyAwards.uiDPanel.enabled = dailyArr.Count > 2;
    }

    //设置终极奖励
    private void setDragList(ProtoTravelAct info, int ranking)
    {
        List<object> finalArr = new List<object>();

        foreach (ProtoTravelAward award in info.awards_info)
        {
            if (ranking >= award.begin && ranking <= award.end)
            {
                foreach (ProtoItem item in award.final_award)
                {
                    ToolVO tooldto = new ToolVO();
                    tooldto.id = item.id.ToString();
                    tooldto = MoreUtil.PackVo(tooldto.id);
                    tooldto.index = item.index;
                    tooldto.counts = item.amount;
                    tooldto.bind = item.bind;
                    finalArr.Add(tooldto);
                }
            }
        }
        finalAwards.setListData(finalArr);
        // Same rule for the final list, with a threshold of 5 items.
        finalAwards.uiDPanel.enabled = finalArr.Count > 5;
    }
}

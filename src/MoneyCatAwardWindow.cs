/*
 * Reward pop-up for the money cat, with a background, a title, a single-item list and a claim
 * button. getInstance creates the window on a new GameObject on first use. showWindow stores the
 * reward count before calling show, and initUI passes that stored count to setData. The button
 * sends MoneyCatInitTweenNum and then closes the window.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

public class MoneyCatAwardWindow: Window
{
    public static MoneyCatAwardWindow instance;
    private UIAtlasSimpleBg awardBg;
    private UISprite btnDrawAward;
    private DragList finalAwards;
    /// <summary>
    /// Set by showWindow and read by initUI, so it has to be set before the window starts or the
    /// list shows the default 0.
    /// </summary>
    private int count;

    protected override void OnStart()
    {
        initUI();
        setSize(974, 535);
        // The inherited background is hidden after initUI has set its depth to -2.
        bgSprite.gameObject.SetActive(false);
    }

    private void initUI()
    {
        closeBtn.gameObject.SetActive(false);

        bgSprite.depth = -2;

        //图标
        awardBg = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("moneyCat", "getBg", "uiatlas"), 500, -250 - 55, 1, 1, 0);
        awardBg.name = "awardBg";

        //标题
        UIAtlasSimpleBg title = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("moneyCat", "getTitle", "uiatlas"), 500 + 10, -185, 1, 1, 0);
        title.name = "title";

        //按钮
        btnDrawAward = UICreate.createUISprite(content, "btn_yellow_select", 0, 0, null, null, 0);
        btnDrawAward.name = "btnExchange";
        btnDrawAward.depth = 2;
        btnDrawAward.SetDimensions(136, 58);
        btnDrawAward.transform.localPosition = new Vector3(500, -250 - 230);
        UILabel drawAwardTitle = UICreate.createLabel(btnDrawAward.gameObject, LanUtil.getValue("11"), -25, 0, 100, 30, 20);
        drawAwardTitle.depth = 3;
        drawAwardTitle.fontSize = 22;

        BoxCollider btnHalex = btnDrawAward.gameObject.AddComponent<BoxCollider>();
        btnHalex.size = new Vector3(125, 60, 0);
        UIEventListener.Get(btnHalex.gameObject).onClick = onBtnClick;

        // A one-row vertical list with 90 by 90 cells holds the reward item, and its depth comes
        // fresh from PopupUtil.getNewDepth.
        finalAwards = new DragList(gameObject, new Vector4(200, 0, 410, 84), DragList.Vertical, "dragList");
        finalAwards.setCell<SpanRankListItem>(90, 90, 1, 1, 38, 0);
        finalAwards.setLocation(470, -250 - 87, 0);
        finalAwards.isHorizontalPage = false;
        finalAwards.setBarVisible(false);
        finalAwards.depth = PopupUtil.getNewDepth();
        finalAwards.autoShowAndHideEffect(50, 40, 0);

        setData(count);
    }

    private void onBtnClick(GameObject go)
    {
        AppFacade.getInstance().SendNotification("MoneyCatInitTweenNum");
        destroy();
    }

    internal void setData(int count)
    {
        List<object> listdata = new List<object>();
        ToolVO td = new ToolVO();
        // The reward is always the same item id. PackVo replaces the ToolVO, and counts is set on
        // the returned object afterward.
        td.id = "205910005";
        td = MoreUtil.PackVo(td.id);
        td.counts = count;
        listdata.Add(td);
        finalAwards.setListData(listdata);
    }

    public static MoneyCatAwardWindow getInstance()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject();
            instance = obj.AddComponent<MoneyCatAwardWindow>();
            obj.name = "MoneyCatAwardWindow";
        }

        return instance;
    }

    public void showWindow(int _count)
    {
        count = _count;
        show();
    }

    public override void destroy()
    {
        base.destroy();
        // awardBg is cleaned after base.destroy and the field is cleared, so a second destroy
        // skips it.
        if (awardBg != null)
        {
            awardBg.Clean();
            awardBg = null;
        }
    }
}

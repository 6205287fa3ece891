/*
 * Base spin window. OnStart hides the default background and close button, builds the wheel panel,
 * log panel, title bar, tab buttons and its own close button, then asks the server for the wheel's
 * data. The proxy's replies come back through SetInitData, SetLotteryData and SetLog, which hand
 * each field to the child component that shows it. Subclasses choose the variant by overriding
 * GetWindow. LuckySpinConfig.openList must already be filled, since the tab list reads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

using Proto;

public class LuckySpinWindow : Window
{
    private LuckySpinPanel luckSpinPanel;
    private LuckySpinLog luckSpinLog;
    private LuckSpinTitle luckSpinTitle;
    private UISprite base_bg;
    private UIAtlasSimpleBg sp_title;
    private CustomInlayButton closeBtn;
    private ButtonList buttonList;

    protected override void OnStart()
    {
        base.OnStart();
        bgSprite.gameObject.SetActive(false);
        setSize(974, 583);

        LuckySpinConfig.canClick = true;

        GameObject go = UICreate.createGameObject(content, 0, 0);
        luckSpinPanel = go.AddComponent<LuckySpinPanel>();
        luckSpinPanel.SetWindow(GetWindow());

        base_bg = UICreate.createUISprite(content, "defaultBaseboard_vip", 492, -340);
        base_bg.name = "base_bg";
        base_bg.SetDimensions(938, 360);
        base_bg.depth = -1;

        sp_title = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("LuckySpin", "title", "uiatlas"), 492, -83, 148, 44);
        sp_title.name = "sp_title";
        sp_title.depth = 0;

        go = UICreate.createGameObject(content, 0, 0);
        luckSpinLog = go.AddComponent<LuckySpinLog>();

        go = UICreate.createGameObject(content, 0, 0);
        luckSpinTitle = go.AddComponent<LuckSpinTitle>();
        luckSpinTitle.SetWindow(GetWindow());

        GameObject go1 = new GameObject("ButtonList");
        buttonList = go1.AddComponent<ButtonList>();
        go1.layer = content.layer;
        go1.transform.parent = content.transform;
        buttonList.gameObject.transform.localPosition = new Vector3(-127f, -17f, 0);
        buttonList.setType((int)LuckySpinConfig.GetButtonList(), GetWindow());
        buttonList.SetStyleName("ButtonRedSwitch");
        buttonList.onCreateCompletely = ButtonComplete;

        SimpleBg bg = UICreate.createSimpleBg(this.gameObject, UrlManager.GetImagesPath("vip/vip_board.png"), 500, -330, 1028, 646);
        bg.depth = -2;

        base.closeBtn.gameObject.SetActive(false);

        closeBtn = UICreate.createCustomInlayButton(content, "closeBtn", "closebtn_up", "closebtn_press", "", 962, -36, OnCloseClick);
        closeBtn.setDepth(10);

        // Requests data with type 0 for the purchase variant and 1 otherwise, matching how
        // LuckySpinProxy.GetWindow routes the reply.
        AppFacade.getInstance().SendNotification("sGetSpinInfo", (GetWindow() == LuckySpinConfig.PurchaseSpin ? 0 : 1));
    }

    /// <summary>
    /// Runs once the tab buttons exist. A button whose name matches neither variant keeps open at
    /// 0, so it is grayed and disabled like a closed variant.
    /// </summary>
    private void ButtonComplete()
    {
        ArrayList pageArr = buttonList.pageArr;
        for (int i = 0; i < pageArr.Count; i++)
        {
            int open = 0;
            Button btn = pageArr[i] as Button;
            switch (btn.name)
            {
                case "SpinPurchase":
                    open = LuckySpinConfig.openList[0];
                    break;
                case "SpinRecharge":
                    open = LuckySpinConfig.openList[1];
                    break;
            }
            btn.SetBtnGray(open != 1);
            btn.enable = open == 1;
        }
    }

    private void OnCloseClick(GameObject go)
    {
        base.destroy();
    }

    protected override void OnLaterStart()
    {
        base.OnLaterStart();
        setLocation(-444, 336, -10);
    }

    private IEnumerator SetWindowLocation(Vector3 loc)
    {
        yield return 1;

        gameObject.transform.parent.transform.localPosition = loc;
    }

    /// <summary>
    /// The remaining spins go to the log panel, the event ticks to the title bar, and the prize
    /// list, cost and baseline to the wheel panel.
    /// </summary>
    public void SetInitData(Proto50101801 msg)
    {
        luckSpinLog.SetData(msg.left_time);
        luckSpinTitle.SetData(msg.start_tick, msg.end_tick, msg.left_tick);
        luckSpinPanel.SetData(msg.item_list, msg.cost, msg.baseline);
    }

    public void SetLotteryData(Proto50101802 msg)
    {
        luckSpinLog.SetData(msg.left_time);
        luckSpinPanel.SetLotteryData(msg.item_index_list);
    }

    public void SetLog(Proto81400911 msg)
    {
        luckSpinLog.SetLog(msg.record_list);
    }

    /// <summary>
    /// The base returns an empty string, which OnStart treats as the recharge variant (type 1);
    /// SpinPurchase and SpinRecharge override it.
    /// </summary>
    protected virtual string GetWindow()
    {
        return "";
    }
}

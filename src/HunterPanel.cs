/*
 * Shows the player's own hunter event panel: three tab buttons (score, items, unreturned items), a
 * list filled from HunterPanelData, a row with the player's name and value, and an event
 * countdown. The selected tab lives in type, and every click goes through ClickBtn, which changes
 * type, resizes the list, then refreshes the list, the self row and the button alpha. SetSelfData
 * with a new time restarts CountDown on FrameTimerManager, which counts down once per tick and
 * stops at 0. Outside code can also refresh the panel through SetData and SetSelfData while
 * instance is set.
 */
using Net;
using Proto;
using System.Collections.Generic;
using System;
using Torbedex.Util;
using UnityEngine;
using Data;
using AssemblyCSharp;
/// <summary>
/// 猎人助手（玩家自己查看）
/// </summary>
public class HunterPanel : MonoBehaviour
{
    private UISprite myBg;
    private UILabel lblLeftTime;
    private UILabel lblSelfText;
    private UILabel lblStone;
    private UILabel lblNickName;
    /// <summary>
    /// Set in Start rather than in a constructor, so it stays null until Start has run.
    /// </summary>
    public static HunterPanel instance;
    /// <summary>
    /// Selected tab: 1 score, 0 items, 2 unreturned items; also the key into HunterPanelData.dic.
    /// </summary>
    public int type = 1;
    /// <summary>
    /// Remaining event time counted down by CountDown; cast to int for display.
    /// </summary>
    private long time = 0;
    private UILabel lblBig;
    private UISprite titleBg;
    private UISprite line;
    private CustomInlayButton btnScore;
    private CustomInlayButton btnTool;
    private CustomInlayButton btnBackTool;
    private DragList dragList;

    private void Start()
    {
        instance = this;
        gameObject.AddComponent<UIPanel>().depth = 4;
        line = UICreate.createUISprite(gameObject, "cutoffRule2", 126, -207);
        line.SetDimensions(281, 4);
        line.type = UISprite.Type.Sliced;
        titleBg = UICreate.createUISprite(gameObject, "titleBg2", 115, 17);
        titleBg.SetDimensions(281, 31, 1);
        titleBg.type = UISprite.Type.Sliced;
        myBg = UICreate.createUISprite(gameObject, "task_bg", 0, 0);
        myBg.pivot = UIWidget.Pivot.TopLeft;
        myBg.SetDimensions(248, 305);
        myBg.transform.localPosition = new Vector3(0, 43);
        
        lblLeftTime = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30);
        lblLeftTime.pivot = UIWidget.Pivot.Center;
        lblLeftTime.transform.localPosition = new Vector3(115, 15);
        lblLeftTime.name = "lblLeftTime";
        lblLeftTime.fontSize = 20;

        lblSelfText = UICreate.createLabel(gameObject, "", 183, -241, 100, 30);
        lblSelfText.name = "lblSelfText";
        lblSelfText.pivot = UIWidget.Pivot.Left;
        lblSelfText.transform.localPosition = new Vector3(151, -234);

        lblNickName = UICreate.createLabel(gameObject, "", 68, -241, 100, 30);
        lblNickName.name = "lblNickName";
        lblNickName.pivot = UIWidget.Pivot.Left;
        lblNickName.transform.localPosition = new Vector3(22, -234);
        lblNickName.text = PlayerData.getInstance().data.nickname;

        // All three buttons share ClickBtn, which tells them apart by GameObject name, so the
        // names set below must match its cases.
        btnScore = UICreate.createCustomInlayButton(gameObject, "btnAward", "button", "click_Mask", "", 32, -21, new UIEventListener.VoidDelegate(ClickBtn), "pet", true);
        btnScore.needBold = false;
        btnScore.setTextlabelColor(Color.white);
        btnScore.setTextlabelPosition(Vector3.zero);
        btnScore.setText("积分", false);
        btnScore.setDepth(1);
        btnScore.setSize(57, 42);
        btnScore.name = "btnScore";
        btnScore.setTextEffect(UILabel.Effect.None);
        // Full alpha because the default type 1 is the score tab.
        btnScore.SetAlpha(1);

        btnTool = UICreate.createCustomInlayButton(gameObject, "btnAward", "button", "click_Mask", "", 92, -21, new UIEventListener.VoidDelegate(ClickBtn), "pet", true);
        btnTool.needBold = false;
        btnTool.setTextlabelColor(Color.white);
        btnTool.setTextlabelPosition(Vector3.zero);
        btnTool.setText("道具", false);
        btnTool.setDepth(1);
        btnTool.setSize(57, 42);
        btnTool.name = "btnTool";
        btnTool.setTextEffect(UILabel.Effect.None);
        btnTool.SetAlpha(0.5f);

        btnBackTool = UICreate.createCustomInlayButton(gameObject, "btnAward", "button", "click_Mask", "", 178, -21, new UIEventListener.VoidDelegate(ClickBtn), "pet", true);
        btnBackTool.needBold = false;
        btnBackTool.setTextlabelColor(Color.white);
        btnBackTool.setTextlabelPosition(Vector3.zero);
        btnBackTool.setText("未回收道具", false);
        btnBackTool.setDepth(1);
        btnBackTool.setSize(112, 42);
        btnBackTool.name = "btnBackTool";
        btnBackTool.setTextEffect(UILabel.Effect.None);
        btnBackTool.SetAlpha(0.5f);

        // Starts in the small, non-draggable layout that SetType(false) also uses.
        dragList = new DragList(gameObject, new Vector4(0, -64, 244, 148), DragList.Horizontal, "dragList");
        dragList.setCell<HunterPanelItem>(30, 240, 1, 1, 0);
        dragList.setLocation(114, -64);
        dragList.isHorizontalPage = false;
        dragList.depth = 10;
        dragList.refresh();
        dragList.dragable(false);

        SetData();
        // Starts the countdown from the event time stored in HunterPanelData.
        SetSelfData(HunterPanelData.time);
        SetBtnAlpha();
    }
    /// <summary>
    /// 切换列表大小
    /// </summary>
    /// <param name="isBig"></param>
    private void SetType(bool isBig)
    {
        // Springs the list back to the origin before the clip changes, so it isn't left scrolled.
        SpringPanel.Begin(dragList.myDragScrollList.gameObject, Vector3.zero, 15);
        if (isBig)
        {
            // Both clip rects keep the top edge at y 10: -64 + 148 / 2 = 10 and -93 + 206 / 2 =
            // 10, so the big one only reaches further down.
            dragList.updateClipRange(new Vector4(0, -93, 244, 206));
            // Only the tall unreturned-items list can be dragged.
            dragList.dragable(true);
        }
        else
        {
            dragList.updateClipRange(new Vector4(0, -64, 244, 148));
            dragList.dragable(false);
        }
    }
    /// <summary>
    /// 巨额财富大字体
    /// </summary>
    public void ShowBigLabel()
    {
        // Placed on the shared top-middle anchor of MainPanel, not on this panel.
        lblBig = UICreate.createLabel(MainPanel.topMiddle, "label", 0, -200, 100, 30, 20);
        lblBig.fontSize = 30;
        lblBig.pivot = UIWidget.Pivot.Center;
        lblBig.text = "你对宝物的饥渴，使你造成的伤害增加30%！";
        lblBig.color = Color.yellow;
        // Removes the label component after 10 seconds.
        GameObject.Destroy(lblBig, 10);
    }

    /// <summary>
    /// 点击buttons
    /// </summary>
    /// <param name="go"></param>
    private void ClickBtn(GameObject go)
    {
        switch (go.name)
        {
            case "btnScore":
                type = 1;
                SetType(false);
                break;
            case "btnTool":
                type = 0;
                SetType(false);
                break;
            case "btnBackTool":
                type = 2;
                SetType(true);
                break;
        }
        // Runs for any click; an unknown name leaves type as it was and only refreshes.
        SetData();
        // Passing false refreshes the self row without touching time or restarting the countdown.
        SetSelfData(0, false);
        SetBtnAlpha();
    }
    /// <summary>
    /// 改变数据
    /// </summary>
    public void SetData()
    {
        List<object> temp;
        // When dic has no list for this type, the list keeps what it showed before.
        if (HunterPanelData.dic.TryGetValue(type, out temp))
        {
            dragList.setListData(temp);
        }
    }
    /// <summary>
    /// 显示隐藏个人排行版
    /// </summary>
    /// <param name="isShow"></param>
    private void ShowLabel(bool isShow)
    {
        line.gameObject.SetActive(isShow);
        lblSelfText.gameObject.SetActive(isShow);
        lblNickName.gameObject.SetActive(isShow);
    }
    /// <summary>
    /// 改变alpha值
    /// </summary>
    private void SetBtnAlpha()
    {
        // Dims all three, then restores full alpha on the tab for the current type; any other type
        // leaves all three dimmed.
        btnScore.SetAlpha(0.5f);
        btnTool.SetAlpha(0.5f);
        btnBackTool.SetAlpha(0.5f);
        switch (type)
        {
            case 0:
                btnTool.SetAlpha(1f);
                break;
            case 1:
                btnScore.SetAlpha(1f);
                break;
            case 2:
                btnBackTool.SetAlpha(1f);
                break;
        }
    }
    /// <summary>
    /// 改变个人分数
    /// </summary>
    /// <param name="tempTime"></param>
    public void SetSelfData(long tempTime, bool isUpateTime = true)
    {
        // Each call with isUpateTime restarts the CountDown timer.
        if (isUpateTime) time = tempTime;
        switch (type)
        {
            case 1:
                lblSelfText.text = HunterPanelData.score + "";
                ShowLabel(true);
                break;
            case 0:
                lblSelfText.text = HunterPanelData.count + "";
                ShowLabel(true);
                break;
            case 2:
                // The unreturned-items tab hides the line, the value and the nickname.
                ShowLabel(false);
                break;
        }
        if (isUpateTime) { FrameTimerManager.getTimer().remove(CountDown); FrameTimerManager.getTimer().add(1, 0, CountDown,null); }
    }

    private void CountDown()
    {
        // Lowers then shows, so the last text is 0: with time 2 the ticks show 1, then 0, and the
        // third tick removes the timer.
        if (time > 0)
        {
            time--;
            lblLeftTime.text = string.Format("活动剩余时间:{0}", TimeTransform.getInstance().transSeconds6((int)time));
        }else{
            FrameTimerManager.getTimer().remove(CountDown);
        }
    }

    private void OnDestroy()
    {
        instance = null;
        // Unregisters CountDown so the timer no longer calls into a destroyed panel.
        FrameTimerManager.getTimer().remove(CountDown);
    }
}

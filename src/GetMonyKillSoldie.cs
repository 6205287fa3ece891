/*
 * Builds the bounty hunter guide panel: a scene title, delivered orb counts in four colors, a
 * remaining-time label, a rules button and an underlined link that auto-routes to an NPC. Server
 * data is held in the static data field; if it arrives before the atlas loads, initUI applies it
 * at the end, and otherwise SetData is called directly. SetData restarts a FrameTimerManager
 * countdown that SetTime shows each tick. OnDestroy stops the timer and clears instance and data.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Net;
using Proto;
using System;
using AssemblyCSharp;

/*******新手引导 赏金猎人界面**************/
public class GetMonyKillSoldie : MonoBehaviour
{
    /// <summary>
    /// Latest server message; read by initUI and cleared in OnDestroy so a new panel doesn't start
    /// with old counts.
    /// </summary>
    public static Proto80401411 data;
    public static int haveThingId = 0;
    public static GetMonyKillSoldie instance;
    private UIAtlas atlas;
    private UILabel lblName;
    private UILabel lblBallTitle;
    private UILabel lblBall;
    private UILabel lblTime;
    private string strHp = LanUtil.getValue("102368");
    private int myTime = 100;
    private UISprite titleBg;
    private UISprite bg;
    private CustomInlayButton btnChoose;
    private Dictionary<int, int> dic = new Dictionary<int, int>();
    private UILabel lblGiveBall;

    public GetMonyKillSoldie() { instance = this; }
    private void Start()
    {
        gameObject.name = "GetMonyKillSoldie";
		LoadManager.getInstance().LoadModuleResource(UrlManager.ModuleAtlasPath("fubenAtlas").Replace("?", ""), initUI);
    }

    private void initUI(LoadParam param)
    {
        atlas = param.uiatlas;
        initBg();
        int sceneId = PlayerData.getInstance().data.sceneId;
        lblName = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        lblName.pivot = UIWidget.Pivot.Center;
        lblName.transform.localPosition = new Vector3(0, 158, 0);
        // The title comes from the scene config entry "<sceneId>.name".
        lblName.text = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("scene"), PlayerData.getInstance().data.sceneId + ".name");

        lblBallTitle = UICreate.createLabel(gameObject, "", -93, 88, 100, 30, 20);
        lblBallTitle.color = Color.yellow;
        lblBallTitle.text = "已交付宝珠：";

        lblBall = UICreate.createLabel(gameObject, "", -71, 73, 100, 30, 20);
        lblBall.pivot = UIWidget.Pivot.TopLeft;
        lblBall.spacingY = 2;

        lblTime = UICreate.createLabel(gameObject, "", -93, -58, 100, 30, 20);
        lblTime.color = Color.red;

        // The rules button opens TipsPanel with title text 110814 and body text 110815.
        btnChoose = UICreate.createCustomInlayButton(gameObject, "batchAdd", "batchAdd", "click_Mask", "", -6, -91, (go) =>
            {
                string title = LanUtil.getValue(110814);  //title
                string content = LanUtil.getValue(110815);  //内容
                TipsPanel.getInstance().ShowWindow(content, title, 425, 300, 20, 0, 0, true);
            }, "mall");
        btnChoose.setText("规则", true);
        btnChoose.setSize(75, 35);
        btnChoose.setTextlabelPosition(Vector3.zero);
        btnChoose.setTextlabelColor(Color.white);
        btnChoose.setDepth(5);
        btnChoose.SetBoxSize(new Vector3(75, 35, 1));

        // Applies data that was received before the UI existed.
        if (data != null) SetData(data);
    }
    private void initBg()
    {
        bg = UICreate.createUISprite(gameObject, "fuben_titile_bg", -6, 34, null, atlas, 0);
        bg.SetDimensions(200, 304, 1);
        bg.depth = -1;

        titleBg = UICreate.createUISprite(gameObject, "titleBg2", -1, 158);
        titleBg.SetDimensions(216, 31, 1);
        titleBg.type = UISprite.Type.Sliced;

        lblGiveBall = UICreate.createLabel(gameObject, "[u]赏金猎人[/u]", 0, 0);
        lblGiveBall.color = Color.green;
        lblGiveBall.transform.localPosition = new Vector3(-45, -31);
        // The label gets a collider sized to its text so it can take clicks; the center sits half
        // a width to the right of the label origin.
        BoxCollider coll = lblGiveBall.gameObject.AddComponent<BoxCollider>();
        coll.size = new Vector3(lblGiveBall.width, lblGiveBall.height);
        coll.center = new Vector3(lblGiveBall.width / 2, 0, 0);
        UIEventListener.Get(lblGiveBall.gameObject).onClick = (go) =>
            {
                // Sets a route to talk to a fixed NPC in the current scene at fixed map
                // coordinates, then starts moving there.
                WorldMapUtil.endPoint = new AutoRouteVO
                {
                    action = RolePlayer.NPC_TALK,
                    thingId = 804000701,
                    sceneId = PlayerData.getInstance().data.sceneId,
                    absolute = new Vector2(4606f, 1210f)
                };
                WorldMapUtil.moveTo(WorldMapUtil.endPoint);
            };
    }
    /// <summary>
    /// 赋予设置的值
    /// </summary>
    /// <param name="msg"></param>
    public void SetData(Proto80401411 msg)
    {
        // Fills the orb text only when exactly four colors are present; index i of hand is the
        // delivered count and index i of max is the target.
        if (msg.hand != null && msg.hand.Count == 4 && lblBall != null)
        {
            lblBall.text = string.Format("[ffffff]白色宝珠：{0}/{1}[-]\n[00ff00]绿色宝珠：{2}/{3}[-]\n[0000ff]蓝色宝珠：{4}/{5}[-]\n[ff00ff]紫色宝珠：{6}/{7}[-]", msg.hand[0].obj_value, msg.max[0].obj_value, msg.hand[1].obj_value, msg.max[1].obj_value, msg.hand[2].obj_value, msg.max[2].obj_value, msg.hand[3].obj_value, msg.max[3].obj_value);
            lblBall.transform.localPosition = new Vector3(-71, 73);
        }
        // The timer part still runs when the counts are skipped.
        if (msg != null && lblTime != null)
        {
            myTime = msg.left_time;
            // Removing first keeps a single registration when SetData runs more than once.
            FrameTimerManager.getTimer().remove(SetTime);
            FrameTimerManager.getTimer().add(1, 0, SetTime, null);
        }
    }
    private void SetTime()
    {
        // Shows the value before lowering it, so the last text shown is 0: with myTime 1, the
        // first tick shows 1, and the next shows 0 and removes the timer.
        if (myTime <= 0)
        {
            FrameTimerManager.getTimer().remove(SetTime);
        }
        lblTime.text = string.Format("剩余时间:{0}", TimeTransform.getInstance().transSeconds5(myTime));
        myTime--;
    }
    public void Sort(List<ProtoPairObj> handList)
    {
        // Logs the keys of dic ordered by value, largest first: entries 1, 3, 2 log 3, 2, 1.
        dic.Add(1, 1);
        dic.Add(3, 3);
        dic.Add(2, 2);
        var dicSort = from objDic in dic orderby objDic.Value descending select objDic;
        foreach (KeyValuePair<int, int> kvp in dicSort)
        {
            Debug.Log("key:" + kvp.Key);
        }
    }

    private void Update()
    {

    }
    private void OnDestroy()
    {
        FrameTimerManager.getTimer().remove(SetTime);
        instance = null;
        data = null;
    }
}

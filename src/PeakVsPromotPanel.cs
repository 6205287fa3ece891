/*
 * Drives the promotion-round side panel: a top-right icon that opens the peakVS module, the
 * current round, the round the player's team missed, and a countdown. setData stores the reply and
 * writes labels only after Start has created them, and Start replays any stored reply. Start
 * schedules check every second without conditions. It ticks the countdown, shows the icon in one
 * scene and destroys the panel and its icon once FuBenUtil.isPeakPromot is false.
 */
using UnityEngine;
using PureMVC.Patterns;
using Proto;
using AssemblyCSharp;

public class PeakVsPromotPanel : MonoBehaviour
{
    public static PeakVsPromotPanel instance;

    private UILabel lblName;
    private UILabel lblTips1;
    private UILabel lblTips2;
    private UILabel lblLeft;
    private UILabel lblExp;
    private UILabel lblAlert;
    private CustomInlayButton iconBtn;

    private Proto80101507 data;

    public PeakVsPromotPanel()
    {
        instance = this;
    }

    void Start()
    {
        iconBtn = MainWinUtil.getInlayIcon(MainPanel.topRight, "100000045", "icon_100000045", "click_Mask", "", 75, 75, -228, -50);
        iconBtn.depth = 5;
        iconBtn.setText("晋级赛", true);
        iconBtn.onClick = open;


        UISprite title_bg = UICreate.createUISprite(this.gameObject, "task_bg", -6, 48);
        title_bg.SetDimensions(200, 276, 1);
        title_bg.depth = -1;
        UICreate.createUISprite(this.gameObject, "titleBg2", -1, 158).SetDimensions(216, 31);

        lblName = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
        lblName.pivot = UIWidget.Pivot.Center;
        lblName.transform.localPosition = new Vector3(0, 158);
        lblName.text = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("scene"), PlayerData.getInstance().data.sceneId + ".name");

        lblTips1 = UICreate.createNormalLabel(this.gameObject, "", -80, 88, 200, 30, 20, 1);
        lblTips1.color = Color.green;
        lblTips2 = UICreate.createNormalLabel(this.gameObject, "", -80, 57, 200, 30, 20, 1);
        lblTips2.color = Color.yellow;
        lblLeft = UICreate.createNormalLabel(this.gameObject, "", -80, 26, 200, 30, 20, 1);
        lblLeft.color = Color.red;

        title_bg = UICreate.createUISprite(this.gameObject, "chatInput", -12, -56, onRecord);
        title_bg.SetDimensions(100, 35);
        UICreate.createNormalLabel(title_bg.gameObject, "我的战绩", -40, 9, 100, 30, 20, 1);

        if (data != null)
        {
            setData(data);
        }
        InvokeRepeating("check", 1, 1);
    }


    public void setData(Proto80101507 data)
    {
        this.data = data;
        // lblTips1 is null until Start has run; the data is then kept for Start to apply.
        if (lblTips1 != null)
        {
            // Text comes from the turn counts and is then overridden: 0 blanks the line and 2
            // switches to the final-round wording. For example, promot_turns 8 gives the top-8
            // text, 2 the final text and 0 an empty line.
            lblTips1.text = string.Format("正在进行{0}强比赛", data.promot_turns);
            lblTips2.text = string.Format("您的战队未进入{0}强", data.stop_turns);

            if (data.promot_turns == 0) lblTips1.text = "";
            if (data.stop_turns == 0) lblTips2.text = "";

            if (data.promot_turns == 2) lblTips1.text = "正在进行冠军赛";
            if (data.stop_turns == 2) lblTips2.text = "未能进入冠军赛";

        
        }

    }

    private void check()
    {
        if (data != null)
        {
            // Decrements before display and clamps the shown value at 0, so left_tick keeps going
            // negative while the label stays at zero. is_start 1 selects the remaining-time
            // wording, and any other value the next-match countdown.
            data.left_tick--;
            if (data.is_start == 1)
            {
                lblLeft.text = "剩余时间:" + TimeTransform.getInstance().transSeconds5(Mathf.Max(data.left_tick, 0));

            }
            else
            {
                lblLeft.text = "下局比赛倒计时:" + TimeTransform.getInstance().transSeconds5(Mathf.Max(data.left_tick, 0));
            }
        }
        iconBtn.gameObject.SetActive(PlayerData.getInstance().data.sceneId == 70201);
        if (!FuBenUtil.isPeakPromot())
        {
            // Once promotion mode ends, the panel destroys itself and sends chatOpenClose with 0;
            // OnDestroy then removes the icon.
            iconBtn.gameObject.SetActive(false);
            Destroy(this.gameObject);
            AppFacade.getInstance().SendNotification("chatOpenClose", 0);
        }
    }

    private void open(GameObject g)
    {
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("peakVS"));
    }

    private void onRecord(GameObject g)
    {
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("peakVsRecord"));
    }

    void OnDestroy()
    {
        iconBtn.gameObject.SetActive(false);
        Destroy(iconBtn.gameObject);
        instance = null;
    }

	 
}

/*
 * Drives the knockout-round side panel: a top-right icon that opens the peakVS module, plus labels
 * for the loss limit, losses so far, remaining teams, a status alert and the next-match countdown.
 * setData may arrive before Start; it stores the reply and writes labels only once they exist, and
 * Start replays it. For enrolled players check runs every second to tick the countdown, show the
 * icon by scene and tear the panel down when FuBenUtil.isPeakEliminate turns false. The static
 * instance is set on construction and cleared in OnDestroy.
 */
using UnityEngine;
using PureMVC.Patterns;
using Proto;
using AssemblyCSharp;

public class PeakVsEliminatePanel : MonoBehaviour
{
    public static PeakVsEliminatePanel instance;

    private UILabel lblName;
    private UILabel lblTips;
    private UILabel lblLeft;
    private UILabel lblExp;
    private UILabel lblAlert;
    private UILabel lblLeftTime;
    private UILabel lblLeftSet;

    private CustomInlayButton iconBtn;

    private Proto80101506 data;

    public PeakVsEliminatePanel()
    {
        instance = this;
    }

    void Start()
    {
        // The icon is parented to MainPanel.topRight rather than to this object, so OnDestroy has
        // to hide and destroy it separately.
        iconBtn = MainWinUtil.getInlayIcon(MainPanel.topRight, "100000044", "icon_100000044", "click_Mask", "", 75, 75, -228, -50);
        iconBtn.depth = 5;
        iconBtn.setText("淘汰赛", true);
        iconBtn.onClick = open;


        UISprite title_bg = UICreate.createUISprite(this.gameObject, "task_bg", -6, 48);
        title_bg.SetDimensions(200, 276, 1);
        title_bg.depth = -1;
        UICreate.createUISprite(this.gameObject, "titleBg2", -1, 158).SetDimensions(216, 31);

        lblName = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
        lblName.name = "lblName";
        lblName.pivot = UIWidget.Pivot.Center;
        lblName.transform.localPosition = new Vector3(0, 158);
        lblName.text = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("scene"), PlayerData.getInstance().data.sceneId + ".name");

        lblTips = UICreate.createNormalLabel(this.gameObject, "", -80, 88 , 200, 30, 20, 1);
        lblTips.name = "lblTips";
        lblTips.color = Color.yellow;
        lblLeft = UICreate.createNormalLabel(this.gameObject, "", -80, 57, 200, 30, 20, 1);
        lblLeft.name = "lblLeft";
        lblLeft.color = Color.green;
        // lblAlert and lblLeftTime share one position. setData and check keep lblLeftTime hidden
        // whenever lblAlert is active.
        lblAlert = UICreate.createNormalLabel(this.gameObject, "您的战队已被淘汰", -80, 26, 200, 30, 20, 1);
        lblAlert.name = "lblAlert";
        lblAlert.color = Color.red;
        lblAlert.gameObject.SetActive(false);
        lblLeftTime = UICreate.createNormalLabel(this.gameObject, "", -80, 26, 200, 30, 20, 1);
        lblLeftTime.name = "lblLeftTime";
        lblLeftTime.color = Color.red;
        lblLeftSet = UICreate.createNormalLabel(this.gameObject, "", -80, -4, 200, 30, 20, 1);
        lblLeftSet.name = "lblLeftSet";
        lblLeftSet.color = Color.red;
        lblLeftSet.gameObject.SetActive(PeakVSData.isEnroll);

        title_bg = UICreate.createUISprite(this.gameObject, "chatInput", -12, -56, onRecord);
        title_bg.SetDimensions(100, 35);
        UICreate.createNormalLabel(title_bg.gameObject, "我的战绩", -40, 9, 100, 30, 20, 1);

        // Replays a reply that came in before Start, when the labels did not exist yet.
        if (data != null)
        {
            setData(data);
        }
        if (PeakVSData.isEnroll)
        {
            InvokeRepeating("check", 1, 1);
        }
        else
        {
            // No check loop is scheduled for unenrolled players. This text replaces the eliminated
            // message, and setData keeps the alert visible for them.
            lblAlert.text = "您的战队未报名";
        }
    }


    public void setData(Proto80101506 data)
    {
        this.data = data;
        // lblTips is null until Start has run; in that case only the data is kept.
        if (lblTips != null)
        {
            lblTips.text = string.Format("输{0}场即被淘汰", data.knock_max_loss);
            lblLeft.text = string.Format("已输场次{0}/{1}", data.knock_loss_times, data.knock_max_loss);
            lblLeftSet.text = "剩余战队:" + data.left_knock_team;
            // The alert shows when losses equal the limit exactly (3 of 3, say) or when the team
            // is not enrolled.
            lblAlert.gameObject.SetActive(data.knock_loss_times == data.knock_max_loss || !PeakVSData.isEnroll);
            lblLeftTime.gameObject.SetActive(!lblAlert.gameObject.activeSelf && data.left_tick != 0);
        }
        
    }

    private void check()
    {
        // The text is set before the decrement, and updates stop once left_tick reaches -1. With 2
        // the label shows 2 and 1, then gets the text for 0 while hidden, then stops changing.
        if (data != null && data.left_tick > -1)
        {
            lblLeftTime.text = "下轮匹配倒计时:" + TimeTransform.getInstance().transSeconds5(data.left_tick);
            lblLeftTime.gameObject.SetActive(data.left_tick > 0 && !lblAlert.gameObject.activeSelf);
            data.left_tick--;
        }
        // The icon is visible only in one scene id. Once the knockout mode ends, the panel
        // destroys itself and sends chatOpenClose with 0.
        iconBtn.gameObject.SetActive(PlayerData.getInstance().data.sceneId == 70101);
        if (!FuBenUtil.isPeakEliminate())
        {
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

/*
 * Shows the rebate activity window, with its time span, its description, the value still needed, a
 * multiplier built from digit sprites, and a charge button. OnStart registers RebateMediator
 * before sending "sEnterRebateInfo", so the reply is delivered to SetEnterRebateInfo. That method
 * formats the start and stop ticks, fills the labels from the first reward entry's cond values,
 * and draws the multiplier digits. destroy releases the custom close button and unregisters the
 * mediator by name.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// 感谢土豪的窗口
/// </summary>
public class RebateWindow : Window
{
    private UILabel activityDateLabel;
    private UILabel desLabel;
    private UILabel refreshDateLabel;
    private SimpleBg rebateBg;
    /// <summary>
    /// This field hides the base window's closeBtn; initUI hides the base one and creates this one.
    /// </summary>
    private CustomInlayButton closeBtn;
    private Button chargebutton;
    private UISprite multiple1;
    /// <summary>
    /// X of the right edge that the multiplier digits are laid out leftward from.
    /// </summary>
    private int mulPosX = 855;
    private Proto.PActTypeItem data;

    protected override void OnStart()
    {
        AppFacade.getInstance().RegisterMediator(new RebateMediator(this));
        this.setSize(974, 535);
        this.initUI();
        AppFacade.getInstance().SendNotification("sEnterRebateInfo");
    }

    public override void destroy()
    {
        if (this.rebateBg != null)
        {
            this.rebateBg = null;
        }
        if (this.closeBtn != null)
        {
            this.closeBtn.dispose();
            this.closeBtn = null;
        }
        if (multiple1 != null)
        {
            multiple1 = null;
        }

        this.activityDateLabel = null;
        this.desLabel = null;
        this.refreshDateLabel = null;
        AppFacade.getInstance().RemoveMediator("RebateMediator");
        base.destroy();
    }

    private void initUI()
    {
        // The base background and the base close button are hidden and replaced by this window's
        // own image and button.
        bgSprite.gameObject.SetActive(false);
        rebateBg = UICreate.createSimpleBg(gameObject, UrlManager.GetImagesPath("Rebate/bg_rebate.png"), 514, -313);
        rebateBg.depth = 0;
        rebateBg.name = "rebateBg";

        base.closeBtn.gameObject.SetActive(false);

        this.closeBtn = UICreate.createCustomInlayButton(content, "closeBtn", "close_up", "close_press", "", 930, -160,
          new UIEventListener.VoidDelegate(this.OnCloseClick), "MyUISettings");
        this.closeBtn.setDepth(2);

        this.chargebutton = UICreate.createButton(this.content, LanUtil.getValue(110426), 802, -378, 152, 58, 24);
        this.chargebutton.effectStyle(UILabel.Effect.None, Color.white);
        this.chargebutton.name = "chargebutton";
        this.chargebutton.onClick = onChargeClick;
        this.chargebutton.setDepth(1);
        this.chargebutton.styleName = "Button_yellow";

        this.activityDateLabel = UICreate.createLabel(this.content, "", 0, 0, 100, 30, 20);
        this.activityDateLabel.fontSize = 22;
        this.activityDateLabel.depth = 2;
        this.activityDateLabel.name = "activityDate";
        this.activityDateLabel.pivot = UIWidget.Pivot.Left;
        this.activityDateLabel.effectStyle = UILabel.Effect.Outline;
        this.activityDateLabel.effectColor = new Color32(41,17,64,255);
        this.activityDateLabel.transform.localPosition = new Vector3(445, -256, -100);


        this.desLabel = UICreate.createLabel(this.content, "", 0, 0, 100, 30, 20);
        this.desLabel.fontSize = 24;
        this.desLabel.depth = 2;
        this.desLabel.name = "des";
        this.desLabel.pivot = UIWidget.Pivot.Left;
        this.desLabel.overflowMethod = UILabel.Overflow.ClampContent;
        this.desLabel.effectStyle = UILabel.Effect.Outline;
        this.desLabel.effectColor = new Color32(41,17,64,255);
        this.desLabel.width = 466;
        this.desLabel.height = 70;
        this.desLabel.transform.localPosition = new Vector3(430, -304, -100);

        this.refreshDateLabel = UICreate.createLabel(this.content, "", 0, 0, 100, 30, 20);
        this.refreshDateLabel.color = Color.green;
        this.refreshDateLabel.fontSize = 22;
        this.refreshDateLabel.depth = 2;
        this.refreshDateLabel.name = "reflushDate";
        this.refreshDateLabel.pivot = UIWidget.Pivot.Right;
        this.refreshDateLabel.transform.localPosition = new Vector3(700, -378, -100);

        // Sprite named "rebate%" placed to the right of the digit sprites.
        multiple1 = UICreate.createUISprite(content, "rebate%", 867, -216, null, MyUISettings.number);
        multiple1.depth = 2;

    }

    private void OnCloseClick(GameObject go)
    {
        AudioUtil.playClickBtnSound();
        destroy();
    }

    private void onChargeClick(GameObject go)
    {
        AudioUtil.playClickBtnSound();
        // The window is destroyed before the charge check, so it closes in both branches.
        destroy();
        if (MainWinUtil.isOpenCharge)
        {
            // Sends "menuOpen" for PayWindow twice, first with 2 and then with 1, as its
            // ModuleParam arguments.
            AppFacade.getInstance().SendNotification("menuOpen",
                  new ModuleParam("PayWindow", 0, 2));
            AppFacade.getInstance().SendNotification("menuOpen",
                new ModuleParam("PayWindow", 0, 1));
        }
        else
        {
            OperateAlert.getInstance().show(LanUtil.getValue("105709"));
        }
    }

    public void SetEnterRebateInfo(Proto.PActTypeItem data)
    {
        this.data = data;
        // The language texts 24 and 25 are replaced by ":" and by nothing in both formatted times.
        string before = TimeTransform.getInstance().transSeconds8(data.start_tick).Replace(LanUtil.getValue(24), ":").Replace(LanUtil.getValue(25), "");
        string after = TimeTransform.getInstance().transSeconds10(data.stop_tick).Replace(LanUtil.getValue(24), ":").Replace(LanUtil.getValue(25), "");
        this.activityDateLabel.text = string.Format(LanUtil.getValue(111600), before, after);
        // The first value is cond[2] minus sub_value; for example, cond[2] 1000 and sub_value 300
        // give 700. cond[0] equal to 1 adds the text 111602, and any other value adds an empty
        // string.
        refreshDateLabel.text = string.Format(LanUtil.getValue(111601), data.reward_info[0].cond[2] - data.sub_value, data.reward_info[0].cond[0]== 1 ? LanUtil.getValue(111602) : "");
        desLabel.text = data.content;
        // The multiplier digits come from cond[1] of the first reward entry.
        setMuliple(data.reward_info[0].cond[1]);

        
    }
    private void setMuliple(long num)
    {
        // Peels digits off from the right. For num 25, count is 2: the loop draws "rebate5" at
        // 855-30=825, and then "rebate2" is drawn at 855-30*2=795.
        int count = num.ToString().Length;
        int result = (int)num;
        List<int> nums = new List<int>();
        for (int i = 1; i < count; i++)
        {
            int ys = result % 10;
            result = result / 10;
            nums.Add(ys);
            multiple1 = UICreate.createUISprite(content, "rebate" + ys, mulPosX - 30 * i, -216, null, MyUISettings.number);
            multiple1.depth = 2;
        }
        nums.Add(result);
        // A leading digit 1 uses a spacing of 28 instead of 30, so 15 places its "rebate1" at
        // 855-56=799.
        multiple1 = UICreate.createUISprite(content, "rebate" + result, mulPosX - (result == 1? 28:30) * count, -216, null, MyUISettings.number);
        multiple1.depth = 2;
    }
}

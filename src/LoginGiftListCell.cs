/*
 * Shows one day of the login gift list as a row with a day label, five item icons, a VIP
 * requirement label and a claim button. createChildren builds the widgets once. setData fills them
 * from a LoginGiftListVO and sets the button's text and state from PlayerData and
 * LoginGiftDataCenter, calling Took when the day is fully claimed. Clicking the button sends
 * "sGetLoginGift" with the row's day.
 */
using UnityEngine;
using PureMVC.Interfaces;
using AssemblyCSharp;

public class LoginGiftListCell : DragListCell
{
    /// <summary>
    /// setData reads this many giftsData entries, so each gift list needs at least five.
    /// </summary>
    public const int THING_NUM = 5;

    public override void clean()
    {
        if (tool != null)
        {
            for (int i = 0; i < THING_NUM; i++)
            {
                tool[i].Clean();
                tool[i] = null;
            }
            tool = null;
        }
    }

    private LoginGiftListVO vo;
    private UILabel lblDay;
    private UILabel lblVipType;
    private Button btnGet;
    private ToolImage[] tool;
    /// <summary>
    /// Kept so setData can reattach the click handler after Took has cleared it.
    /// </summary>
    private UIEventListener.VoidDelegate onGet;
    private UIEffect[] effects;

    protected override void createChildren()
    {
        lblDay = UICreate.createLabel(this.gameObject, "", 16, 0, 100, 30, 20);
        lblDay.fontSize = 25;
        lblDay.applyGradient = true;
        lblDay.gradientBottom = new Color(253 / 255f, 220 / 255f, 80 / 255f);
        lblDay.effectStyle = UILabel.Effect.Outline;
        lblDay.spacingX = 5;
        lblVipType = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
        lblVipType.pivot = UIWidget.Pivot.Center;
        lblVipType.transform.localPosition = new Vector3(800, 27);
        btnGet = UICreate.createButton(this.gameObject, LanUtil.getValue("101187"), 800, -10, 155, 55, 24);
        btnGet.styleName = "Button_yellow";
        btnGet.setDepth(5);
        btnGet.gameObject.AddComponent<UIDragPanelContents>();
        btnGet.onClick = onGet = delegate(GameObject go)
        {
            AudioUtil.playClickBtnSound();
            AppFacade.getInstance().SendNotification("sGetLoginGift", vo.day);
        };
        // Slots start at x 170 and step 90, with a 180 step after the fourth slot, giving x = 170,
        // 260, 350, 440, 620, so the fifth item sits apart.
        int posX = 170;
        tool = new ToolImage[THING_NUM];
        effects = new UIEffect[THING_NUM];
        for (int i = 0; i < THING_NUM; i++)
        {
            tool[i] = UICreate.create<ToolImage>(this.gameObject, posX, 0, 0);
            tool[i].name = i.ToString();
            tool[i].setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            tool[i].gameObject.AddComponent<UIDragPanelContents>();
            tool[i].setPackImageDepth(5);
            posX += i == 3 ? 180 : 90;
        }
        base.createChildren();
    }   

    private void ActiveCollider()
    {
        this.bgCollider.enabled = true;
    }

    /// <summary>
    /// Reset to 100 on each setData, then taken from the fifth gift entry; the label shows it minus
    /// 99, so a vip_type of 102 reads as 3.
    /// </summary>
    int vipType = 100;
    protected override void setData(object data)
    {
        vo = data as LoginGiftListVO;
        lblDay.text = string.Format(LanUtil.getValue(14), vo.day);
        vipType = 100;
        // Undoes an earlier Took on this cell before the row's state is worked out again.
        btnGet.enable = true;
        btnGet.onClick = onGet;
        for (int i = 0; i < THING_NUM; i++)
        {
            Proto.TipsItem itemData = vo.giftsData[i];
            ToolVO tvo;

            // Ids below 4 get an icon from the toolIcon atlas with color 4 instead of a pack
            // lookup; other ids use MoreUtil.PackVo and cell type 12.
            if (itemData.id < 4)
            {
                tvo = new ToolVO();
                tvo.url = UrlManager.ModuleAtlasPath("toolIcon", itemData.id.ToString(), "uiatlas");
                tvo.color = 4;
            }
            else
            {
                tvo = MoreUtil.PackVo(itemData.id.ToString());
                tool[i].cellType = 12;
            }
            tvo.type = JsonUtil.getInt(PackConfig.getConfig(), itemData.id + ".type");
            tvo.counts = itemData.amount;
            tvo.bind = itemData.extra_1;
            tool[i].Value = tvo;
            if (itemData.is_special == 1)
                effects[i] = UICreate.createEffect(tool[i].gameObject, UrlManager.ModelPath("GUI_qianghua_gold", "effects/equipEffect"), 0, 0, 0);
            // Only the last slot carries the VIP requirement; the label turns red when the
            // player's vipType is below it and green otherwise.
            if (i == 4)
            {
                vipType = vo.giftsData[i].vip_type;
                string vipStr = string.Format(LanUtil.getValue("101186"), vipType - 99);
                lblVipType.text = HtmlUtil.Color(vipStr, PlayerData.getInstance().data.vipType < vipType ? "ff0000" : "00ff00");
            }
        }

        if (PlayerData.getInstance().data.vipType < vipType)
            btnGet.setText(LanUtil.getValue(101187));
        else
            btnGet.setText(LanUtil.getValue(101188));
        // A day not yet reached stays disabled. A reached day found in both drawDays and drawVips
        // is fully claimed, so Took runs and the method ends. One found only in drawDays is
        // disabled when the player is below the VIP requirement. One in neither keeps the default
        // text and stays enabled.
        if (LoginGiftDataCenter.loginDays >= vo.day)
        {
            int count = LoginGiftDataCenter.drawDays.Count;
            for (int i = 0; i < count; i++)
            {
                if (LoginGiftDataCenter.drawDays[i] == vo.day)
                {
                    for (int j = 0; j < LoginGiftDataCenter.drawVips.Count; j++)
                    {
                        if (LoginGiftDataCenter.drawVips[j] == vo.day)
                        {
                            Took();
                            return;
                        }
                    }
                    btnGet.setText(LanUtil.getValue(101188));
                    if (PlayerData.getInstance().data.vipType < vipType)
                    {
                        btnGet.enable = false;
                    }
                    break;
                }
            }
        }
        else
        {
            btnGet.enable = false;
        }
    }

    public void Took()
    {
        if (PlayerData.getInstance().data.vipType < vipType)
            btnGet.setText(LanUtil.getValue(101188));
        else
            btnGet.setText(LanUtil.getValue("15"));
        btnGet.enable = false;
        btnGet.onClick = null;
    }

    public bool CanGet()
    {
        return btnGet.enable;
    }

    /// <summary>
    /// Toggles only the effects made for special items, and does nothing before createChildren
    /// allocates the array.
    /// </summary>
    public override void showEffect(bool show)
    {
        if (effects == null)
            return;

        for (int i = 0; i < THING_NUM; i++)
        {
            if (effects[i] != null)
            {
                effects[i].gameObject.SetActive(show);
            }
        }
    }
}

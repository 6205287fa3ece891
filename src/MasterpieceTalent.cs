/*
 * Builds the pop-up panel for using talent drugs on the current masterpiece. It draws its own
 * frame, title, attribute text, cost, usage counter and buttons, and fills the text from the
 * masterpiece config and from the static MasterpieceWindow.data and currAct. The Use button sends
 * sUseTalentDrug. The static instance lets MasterpieceWindow.refreshTalentDrug call refreshLabel
 * when the used count changes. Closing sends a menuOpen notification, and destroy asks the
 * still-open MasterpieceWindow to show its model again.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;
using UnitySceneUtils;

public class MasterpieceTalent : Window
{
    /// <summary>
    /// Set in OnStart so MasterpieceWindow.refreshTalentDrug can reach the open panel; it is null
    /// until this panel has started.
    /// </summary>
    public static MasterpieceTalent instance;
    private string titleStr;

    private UILabel lblTitle;
    private UILabel lblPorperty;
    private UILabel lblSate;
    private UILabel lblCost;
    private UISprite bg;
    private UISprite bg0;
    private UISprite titleBg;
    private UISprite fillBg;
    private BoxCollider bc;
    private Button btnUse;
    private Button btnClose;
    private List<ToolImage> imageList = new List<ToolImage>();
    private List<string> propStringList = new List<string>()
    {
        "attack",
        "health",
        "defence",
        "crit",
        "hit",
        "dodge",
        "toughness",
    };

    protected override void OnStart()
    {
        instance = this;
        initUI();
    }

    protected override void OnLaterStart()
    {
        setLocation(-54, 61, -10);
    }

    private void initUI()
    {
        // The inherited background sprite and close button are hidden and replaced by this panel's
        // own layered widgets. Depths run bg -1, bg0 0, titleBg 1, and labels and close button 2,
        // so text draws above the frames.
        bgSprite.gameObject.SetActive(false);
        bg = UICreate.createUISprite(gameObject, "defaultBaseboard7", 0, 0);
        bg.depth = -1;
        bg.name = "Background";
        bg.pivot = UIWidget.Pivot.Top;
        bg.transform.localPosition = new Vector3(0, 100);
        bg.SetDimensions(397, 356);

        bg0 = UICreate.createUISprite(gameObject, "defaultBaseboard2", 0, 0);
        bg0.depth = bg.depth + 1;
        bg0.name = "bg0";
        bg0.transform.localPosition = new Vector3(0, -75);
        bg0.SetDimensions(370, 330);

        lblTitle = UICreate.createLabel(gameObject, "资质丹", -23, 66, 100, 30, 20);
        lblTitle.name = "lblTitle";
        lblTitle.effectStyle = UILabel.Effect.None;
        lblTitle.depth = 2;

        lblPorperty = UICreate.createLabel(gameObject, "", -130, 31, 100, 30, 20);
        lblPorperty.name = "lblPorperty";
        lblPorperty.effectStyle = UILabel.Effect.None;
        // The top-left pivot anchors the multi-line attribute text at (-130, 31), so extra lines
        // grow downward.
        lblPorperty.pivot = UIWidget.Pivot.TopLeft;
        lblPorperty.transform.localPosition = new Vector3(-130, 31);
        lblPorperty.alignment = NGUIText.Alignment.Center;
        lblPorperty.spacingY = 10;
        lblPorperty.depth = 2;

        lblCost = UICreate.createLabel(gameObject, "", -90, -101, 100, 30, 20);
        lblCost.effectStyle = UILabel.Effect.None;
        lblCost.depth = 2;
        // The collider makes the cost text clickable and opens the item detail in ClickDetail;
        // refreshLabel sets its offset and size after each text change.
        bc = lblCost.gameObject.AddComponent<BoxCollider>();
        UIEventListener.Get(bc.gameObject).onClick = ClickDetail;

        lblSate = UICreate.createLabel(gameObject, "", -108, -141, 100, 30, 20);
        lblSate.name = "lblSate";
        lblSate.effectStyle = UILabel.Effect.None;
        lblSate.spacingY = 5;
        lblSate.depth = 2;

        titleBg = UICreate.createUISprite(gameObject, "titleBg2", 0, 66);
        titleBg.SetDimensions(300, 33);
        titleBg.depth = 1;

        fillBg = UICreate.createUISprite(gameObject, "defaultBaseboard3", 0, -63);
        fillBg.SetDimensions(340, 222);

        btnUse = UICreate.createButton(gameObject, "使用", -3, -207, 125, 60, 24);
        btnUse.setSize(110, 55);
        btnUse.onClick = useTalentDrug;

        closeBtn.gameObject.SetActive(false);

        btnClose = UICreate.createButton(gameObject, "", 204, 66, 125, 60, 24);
        btnClose.name = "closeButton";
        btnClose.setSize(84, 128);
        btnClose.isClickSound = false;
        btnClose.styleName = "closeButton";
        btnClose.setDepth(2);
        // Closing uses the same menuOpen notification that MasterpieceWindow uses to open this
        // panel; only the third ModuleParam argument differs, 2 here and 1 there.
        UIEventListener.Get(btnClose.gameObject).onClick = (GameObject go) =>
        {
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("MasterpieceTalent", 0, 2));
        };

        // Runs last, after every label and the cost collider exist, because refreshLabel writes to
        // them.
        refreshLabel();
    }

    private void useTalentDrug(GameObject go)
    {
        AppFacade.getInstance().SendNotification("sUseTalentDrug");
    }

    private void ClickDetail(GameObject go)
    {
        ToolVO toolVo = new ToolVO();
        toolVo = MoreUtil.PackVo("201300018");
        toolVo.packType = 4;
        // Shows details for the same fixed material id that refreshLabel uses for the cost, with
        // packType 4.
        ItemDetailUtil.openDetail(12, toolVo);
    }

    public void refreshLabel()
    {
        // drug_used rows are indexed by tier relative to drug_begin. Below MAX_LVL the tier is
        // lvl/10 + 1; at the cap it is lvl/10. For example, lvl 37 with drug_begin 2 gives 3 + 1 -
        // 2 = 2, so the cost comes from drug_used.2.2 and the usage cap from drug_used.2.3.
        int drug_begin = JsonUtil.getInt(MasterpieceUtil.getConfig(), "drug_begin");
        if (lblCost != null) {
            int cost = 0;
            if (MasterpieceWindow.currAct.lvl < MasterpiecePanel.MAX_LVL)
                cost = JsonUtil.getInt(MasterpieceUtil.getConfig(), "drug_used." + (MasterpieceWindow.currAct.lvl / 10 + 1 - drug_begin) + ".2");
            else
                cost = JsonUtil.getInt(MasterpieceUtil.getConfig(), "drug_used." + (MasterpieceWindow.currAct.lvl / 10 - drug_begin) + ".2");
            lblCost.text = LanUtil.StringProfile(LanUtil.getValue(110391), ToolUtil.makeMaterialString("201300018", cost, lblCost));

            // Shifts the collider 100 units right of the label origin to cover the material text,
            // with a 130 by 30 clickable area.
            bc.center = new Vector3(100, 0.0f);
            bc.size = new Vector3(130, 30);
        }

        if (lblTitle != null)
        {
            int oldCost = 0;
            if (MasterpieceWindow.currAct.lvl < MasterpiecePanel.MAX_LVL)
                oldCost = JsonUtil.getInt(MasterpieceUtil.getConfig(), "drug_used." + (MasterpieceWindow.currAct.lvl / 10 + 1 - drug_begin) + ".3");
            else
                oldCost = JsonUtil.getInt(MasterpieceUtil.getConfig(), "drug_used." + (MasterpieceWindow.currAct.lvl / 10 - drug_begin) + ".3");
            // Shows drug_used against the current tier's cap. The next tier's cap, at index one
            // higher, is appended only while lvl + 10 is below MAX_LVL, so the final tier shows no
            // second line.
            lblSate.text = string.Format("[252922](当前已使用个数:{0}/{1})", MasterpieceWindow.data.drug_used, oldCost);
            if (MasterpieceWindow.currAct.lvl + 10 < MasterpiecePanel.MAX_LVL)
            {
                int nextCost = JsonUtil.getInt(MasterpieceUtil.getConfig(), "drug_used." + (MasterpieceWindow.currAct.lvl / 10 + 2 - drug_begin) + ".3");
                lblSate.text += string.Format("\n下一等阶可使用个数:{0}[-]", nextCost);
            }
        }

        if (lblPorperty != null)
            lblPorperty.text = getPropText();
    }

    private string getPropText()
    {
        string result = "每颗资质丹永久增加仙器属性:\n";
        bool isNeed = true;
        // If drug_attr is not a Dictionary<string, object>, the as-cast yields null and the
        // indexing below throws; a missing health, attack or defence key also throws. Each line
        // pairs a propText label with its value.
        var drug_attr = JsonUtil.getMiniObject(MasterpieceUtil.getConfig(), "drug_attr") as Dictionary<string, object>;
        result = LanUtil.StringProfile(
            result, "   ", propText(2, isNeed), "+", drug_attr["health"].ToString(), "\n",
            propText(3, isNeed), "+", drug_attr["attack"].ToString(), "\n",
            propText(4, isNeed), "+", drug_attr["defence"].ToString());
        result += "[-]";

        return result;
    }

    /**
     * 1提修为
     * 2加生命
     * 3加攻击
     * 4加防御
     * 5加暴击
     * 6加命中
     * 7加闪避
     * 8加抗暴
     */
    private string propText(int index, bool need)
    {
        // Builds the language key by appending index to 10490, so index 2 reads key 104902; when
        // need is false it returns a plain plus sign instead.
        return need ? LanUtil.getValue("10490" + index) : "+";
    }

    public override void destroy()
    {
        // Runs after base.destroy so that, if MasterpieceWindow is still open, the model it hid
        // before opening this panel is shown again.
        base.destroy();
        if (MasterpieceWindow.instance != null)
            MasterpieceWindow.instance.showModel();
    }
}

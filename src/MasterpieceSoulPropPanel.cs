/*
 * Builds and runs the right-hand panel that upgrades one soul skill of a masterpiece. Start lays
 * out the labels, the cost display, the progress bar, the upgrade button and the auto-buy
 * checkbox, and loads the shared maximum level. setData must run before any click or refresh,
 * because it stores the ProtoFairyAct that the cost, attribute and force helpers all read.
 * Attribute values are read from the masterpiece config for each level and turned into display
 * text and a force score. The upgrade button either sends an upgrade notification at once, or
 * first offers a no-more-tips popup that can switch on auto-buy for whatever is missing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class MasterpieceSoulPropPanel : MonoBehaviour
{

    /// <summary>
    /// OnDestroy cleans only what is added to this list; Start adds the two section backgrounds.
    /// </summary>
    private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
    private Dictionary<string, object> config;
    private UILabel lblForce;//战力
    private UILabel lblProp;
    private UILabel lblNextProp;
    private UILabel lblCost;
    private UILabel lblLvl;
    private UILabel lblSkillTips;
    private UILabel lblFullLevel;
    private UILabel lblContinuousClick;
    private MoneyLabel moneyLabel;
    private MoneyLabel moneyLabel2;
    private UIAtlasSimpleBg skillName;
    private Button btnUpgrade;
    private ProgressBar bar;
    private List<UISprite> upArrowList = new List<UISprite>();
    /// <summary>
    /// Shared by every panel and read by MasterpieceSoulSkill.ShowTips. It stays 0 until some
    /// panel's Start loads it from the config, and while it is 0 no level counts as below the
    /// maximum.
    /// </summary>
    public static int MAX_LVL = 0;
    //自动购买按钮
    private CheckBox autoUseBox;
    private ProtoFairyAct act;
    private BoxCollider bc;
    /// <summary>
    /// These keys are used to read the per-level config values and also as the keys of the
    /// dictionaries built from them. getForce and getPropText index those dictionaries directly, so
    /// every key here must stay in the list.
    /// </summary>
    private List<string> propStringList = new List<string>() { "attack", "health", "defence", "crit", "hit", "dodge", "toughness" };
    private int lastLvl = 0;


    // Use this for initialization
    void Start()
    {
        skillName = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("masterpiece", "syzh_name", "uiatlas"), 5, -37 );
        skillName.depth = 1;

        var propBg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("artifact", "prop", "uiatlas"), 2, -74);
        propBg.depth = 2;
        cleanList.Add(propBg);

        var titleBg = UICreate.createUISprite(propBg.gameObject, "titleBg2", 0, 0);
        titleBg.depth = 1;
        titleBg.SetDimensions(210, 34);

        var skillTipsBg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("masterpiece", "fbjn", "uiatlas"), 2, -172);
        skillTipsBg.depth = 2;
        cleanList.Add(skillTipsBg);

        titleBg = UICreate.createUISprite(skillTipsBg.gameObject, "titleBg2", 0, 0);
        titleBg.depth = 1;
        titleBg.SetDimensions(210, 34);

        var sep = UICreate.createUISprite(gameObject, "cutoffRule2", 2, -286 );
        sep.SetDimensions(280, 3);
        sep.depth = 2;

        lblLvl = UICreate.createLabel(gameObject, "LV:0", 83, -45 , 100, 30);
        lblLvl.name = "lblLvl";
        lblLvl.color = new Color32(0, 210, 254, 255);
        lblLvl.effectStyle = UILabel.Effect.None;
        lblLvl.depth = 1;

        lblCost = UICreate.createLabel(gameObject, "", -90, -332, 100, 30);
        lblCost.name = "lblCost";
        lblCost.effectStyle = UILabel.Effect.None;
        lblCost.depth = 2;

        // The collider makes the cost label clickable. setData sizes and offsets it to sit over
        // the material text, and a click opens the item detail.
        bc = lblCost.gameObject.AddComponent<BoxCollider>();
        UIEventListener.Get(bc.gameObject).onClick = ClickDetail;

        moneyLabel = UICreate.createMoneyLabel(gameObject, 0, -74, -358, -0.01f);
        moneyLabel.setDepth(2);

        moneyLabel2 = UICreate.createMoneyLabel(gameObject, 3, -62, -475, -0.01f);
        moneyLabel2.setDepth(2);
        // Hidden until auto-buy is ticked; onBoxChange switches it on and off.
        moneyLabel2.gameObject.SetActive(false);

        lblFullLevel = UICreate.createLabel(gameObject, LanUtil.getValue(110957), -114, -468, 100, 30);
        lblFullLevel.effectStyle = UILabel.Effect.None;
        lblFullLevel.depth = 2;

        lblForce = UICreate.createLabel(gameObject, "", -667, -51, 100, 30);
        lblForce.fontSize = 28;
        lblForce.spacingX = 2;

        lblForce.applyGradient = true;
        lblForce.gradientTop = new Color32(240, 232, 85, 255);
        lblForce.gradientBottom = new Color32(218, 141, 30, 255);


        lblForce.name = "lblForce";
        lblForce.depth = 2;

        lblProp = UICreate.createLabel(gameObject, "", 0, 0, 100, 30);
        lblProp.effectStyle = UILabel.Effect.None;
        lblProp.alignment = NGUIText.Alignment.Left;
        lblProp.depth = 2;
        lblProp.name = "lblProp";
        lblProp.pivot = UIWidget.Pivot.TopRight;

        lblContinuousClick = UICreate.createLabel(gameObject, LanUtil.getValue(110957), -114, -476, 100, 30);
        lblContinuousClick.depth = 2;

        lblNextProp = UICreate.createLabel(gameObject, "", 45, -197, 100, 30);
        lblNextProp.effectStyle = UILabel.Effect.None;
        lblNextProp.depth = 2;
        lblNextProp.name = "lblNextProp";
        lblNextProp.pivot = UIWidget.Pivot.TopLeft;

        bar = UICreate.createProgressBar(gameObject);
        bar.setDepth(2);
        bar.setSize(250, 25);
        bar.setLocation(-123, -305);
        bar.styleName = "ProgressBarGreen";
        bar.showLeftRight = 0;
        bar.setText("");

        btnUpgrade = UICreate.createButton(gameObject, LanUtil.getValue("108406"), 8, -408, 105, 55, 24);
        btnUpgrade.name = "btnUpgrade";
        btnUpgrade.setDepth(2);
        btnUpgrade.onClick = upgrade;
        // Continuous clicking lets a held button send repeated upgrades; setData stops it once the
        // maximum level is reached.
        btnUpgrade.isCanContinueClick = true;

        autoUseBox = UICreate.createCheckBox(gameObject, LanUtil.getValue("100575"), -100, -449);
        autoUseBox.name = "autoUseBox";
        autoUseBox.onStateChange = onBoxChange;

        lblSkillTips = UICreate.createLabel(gameObject, "", -148, -193, 100, 30);
        lblSkillTips.effectStyle = UILabel.Effect.None;
        lblSkillTips.depth = 2;
        lblSkillTips.fontSize = 18;
        lblSkillTips.spacingY = 5;
        lblSkillTips.pivot = UIWidget.Pivot.TopLeft;
        lblSkillTips.transform.localPosition = new Vector3(-148, -193);
        lblSkillTips.overflowMethod = UILabel.Overflow.ClampContent;
        lblSkillTips.SetDimensions(302, 140);

        // Three arrows, stacked about 20 units apart beside the attribute lines; setArrowsVisible
        // decides how many of them show.
        for (int i = 0; i < 3; i++)
        {
            var upArrow = UICreate.createUISprite(gameObject, "up_arrow", 22, -107f - i * 20.33f);
            upArrow.depth = 3;
            upArrow.gameObject.SetActive(false);
            upArrow.SetDimensions(18, 18);
            upArrowList.Add(upArrow);
        }

        // setData uses both the widgets above and MAX_LVL, so it depends on Start having run
        // first.
        MAX_LVL = JsonUtil.getInt(MasterpieceUtil.getConfig(), "max_skill_lvl");


    }

    /// <summary>
    /// With auto-buy on, the gold amount that will be spent takes the place of the continuous-click
    /// hint.
    /// </summary>
    private void onBoxChange(bool state)
    {
        moneyLabel2.gameObject.SetActive(state);
        lblContinuousClick.gameObject.SetActive(!state);
    }
    private void upgrade(GameObject go)
    {
        // The key indexes the skill_id table by the last digit of the skill id minus one. For
        // example, id 2003 gives "skill_id.2.0", which is the entry MasterpieceSoulWindow reads as
        // that slot's unlock level.
        int cost = JsonUtil.getInt(MasterpieceUtil.getConfig(), "skill_id." + (act.id % 10 - 1) + ".0");

        // The confirm popup is only offered when materials or coins are short, auto-buy is off,
        // and "do not show again" has not been ticked for this key; ticked, it takes the popup's
        // answer, auto-buy.
        if (getLackByGold() > 0 && !autoUseBox.Selected
            && MasterpieceWindow.currAct.lvl >= cost)
        {
            bool noMoreShow;
            // A missing entry in tipsDic2 counts as not suppressed, so the popup can appear before
            // the player has ever answered it.
            if (!NoMoreTipsWindow.tipsDic2.TryGetValue("materpieceSoul", out noMoreShow) || !noMoreShow)
            {
                NoMoreTipsWindow.boxShow = true;
                NoMoreTipsWindow.showPopup("materpieceSoul", string.Format(LanUtil.getValue(110958), getLackByGold()), autoAndUpgrade, null, LanUtil.getValue(107426), LanUtil.getValue(107427));
                return;
            }
            autoAndUpgrade();
            return;
        }

        // Upgrade is sent here only when the popup did not open; when it opened, confirming it
        // sends the request with auto-buy on.
        Upgrade();
    }

    /// <summary>
    /// Auto-buy is set before sending, so the request carries autoBuy true. The checkbox then stays
    /// ticked for later clicks, because setData with isUpgrade true leaves it alone.
    /// </summary>
    private void autoAndUpgrade()
    {
        autoUseBox.Selected = true;
        Upgrade();
    }

    /// <summary>
    /// Sends only the skill id and the auto-buy flag. Nothing on the panel changes here; it updates
    /// only when setData is called again.
    /// </summary>
    private void Upgrade()
    {
        Hashtable data = new Hashtable();
        data["id"] = act.id;
        data["autoBuy"] = autoUseBox.Selected;
        AppFacade.getInstance().SendNotification("sMasterpieceSoul", data);
    }

    /// <summary>
    /// Opens the item detail for the upgrade material that the cost label shows.
    /// </summary>
    public void ClickDetail(GameObject go)
    {
        ToolVO vo = new ToolVO();
        vo = MoreUtil.PackVo("201300020");
        vo.packType = PackType.MATERPIECE;
        ItemDetailUtil.openDetail(12, vo);
    }

    void OnDestroy()
    {
        foreach (var item in cleanList)
        {
            item.Clean();
        }
        cleanList.Clear();
    }

    /// <summary>
    /// Turns what is missing for the next upgrade into gold. It adds the missing material count
    /// times the material's gold price to the missing copper at 1000 copper per gold, rounded up.
    /// For example, needing 5 materials with 3 in the bag at price 10 gives 20; needing 2500 copper
    /// with 1000 on hand gives 1500/1000 = 1.5, which rounds to 2; the total is 22. The result is 0
    /// when nothing is short.
    /// </summary>
    private int getLackByGold()
    {
        //need count
        Dictionary<string, object> _config = MasterpieceUtil.getConfig();
        // Cost entries are indexed by lvl - 1, so level 1 reads index 0. Item 0 holds the material
        // count and item 1 the copper amount.
        int needCount = JsonUtil.getInt(_config, "skill." + act.id + ".cost." + (act.lvl - 1) + ".0");
        //have count
        int haveCount = PackListUtil.getInstance().getVoInBag("201300020").counts;
        //lack count
        int lackCount = needCount > haveCount ? needCount - haveCount : 0;

        //need copper
        int needCopper = JsonUtil.getInt(_config, "skill." + act.id + ".cost." + (act.lvl - 1) + ".1");
        // Bound and unbound copper both count toward the amount on hand.
        long haveCopper = PlayerData.getInstance().data.moneyData.bind_coppper + PlayerData.getInstance().data.moneyData.copper;
        long lackCopper = needCopper > haveCopper ? needCopper - haveCopper : 0;

        return lackCount * (int)MoreUtil.PackVo("201300020").goldPrice + Mathf.CeilToInt(lackCopper / 1000f);
    }

    /// <summary>
    /// isUpgrade is false when a skill is newly selected, which resets auto-buy and shows the
    /// continuous-click hint. It is true after an upgrade result, which leaves the auto-buy state
    /// as the player set it.
    /// </summary>
    internal void setData(ProtoFairyAct act, bool isUpgrade = false)
    {
        this.act = act;
        if (act.lvl < MAX_LVL)
        {
            #region 消耗
            Dictionary<string, object> _config = MasterpieceUtil.getConfig();
            //1能量石分解
            int int0 = JsonUtil.getInt(_config, "skill." + act.id + ".cost." + (act.lvl - 1) + ".0");
            // The material count is written into lblCost's text, and the collider is then resized
            // to sit over it.
            lblCost.text = LanUtil.StringProfile(LanUtil.getValue(110391), ToolUtil.makeMaterialString("201300020", int0, lblCost, 2, true));
            bc.size = new Vector3(80, 30, 0);
            bc.center = new Vector3(80, 0, 0);
            //2银币克夫
            int int1 = JsonUtil.getInt(_config, "skill." + act.id + ".cost." + (act.lvl - 1) + ".1");
            moneyLabel.setText(MoneyConfig.makeMoneyString(int1, 4));
            // Recomputed on each setData call, so the gold shown for auto-buy follows the current
            // bag and money.
            moneyLabel2.setText(MoneyConfig.makeMoneyString(getLackByGold(), 3));
            #endregion
            //进度条
            bar.setMax((uint)1000);
            // Progress is measured against a fixed 1000; for example, process 350 shows as
            // 350/1000.
            bar.setValue(act.process);
            bar.setText(act.process + "/" + 1000);

            moneyLabel.gameObject.SetActive(true);
            lblCost.gameObject.SetActive(true);
            btnUpgrade.gameObject.SetActive(true);
            autoUseBox.gameObject.SetActive(true);

            lblFullLevel.gameObject.SetActive(false);
            if (!isUpgrade)
            {
                lblContinuousClick.gameObject.SetActive(true);
                autoUseBox.Selected = false;
            }


        }
        else
        {
            // At or above MAX_LVL every upgrade control is hidden and the bar is drawn full.
            moneyLabel.gameObject.SetActive(false);
            moneyLabel2.gameObject.SetActive(false);
            lblCost.gameObject.SetActive(false);
            btnUpgrade.gameObject.SetActive(false);
            // Stopping continuous click means a button still held down stops sending upgrades once
            // the skill is maxed.
            btnUpgrade.StopContinueClick();
            autoUseBox.gameObject.SetActive(false);
            lblContinuousClick.gameObject.SetActive(false);

            lblFullLevel.text = LanUtil.getValue(110959);
            lblFullLevel.fontSize = 30;
            lblFullLevel.gameObject.SetActive(true);
            lblFullLevel.transform.localPosition = new Vector3(-70, -445);


            bar.setMax((uint)1000);
            bar.setValue((uint)1000);
            bar.setText(1000 + "/" + 1000);
        }


        // Below the maximum, the current attributes sit to the left of a green column of per-level
        // gains. At the maximum only the current column remains, moved to the right.
        if (act.lvl < MAX_LVL)
        {
            lblProp.text = getPropText(getPropDic(act.lvl));
            lblProp.transform.localPosition = new Vector3(6, -97);
            lblNextProp.text = getPropText(getUpgradeProp(), false);
            lblNextProp.transform.localPosition = new Vector3(33, -97);
        }
        else
        {
            lblProp.text = getPropText(getPropDic(act.lvl));
            lblProp.transform.localPosition = new Vector3(44, -97);
            lblNextProp.text = "";
        }
        lblLvl.text = "LV:" + act.lvl;


        // The current effect is always shown; the next effect is added only below the maximum.
        lblSkillTips.text = "当前等阶效果：" + MasterpieceUtil.getSkillDesc(act, true);
        if (act.lvl < MAX_LVL)
        {
            lblSkillTips.text += "\n下一等阶效果：" + MasterpieceUtil.getSkillDesc(act, false);
        }

        // The skill's cname picks both the title image here and the slot icon in
        // MasterpieceSoulSkill.
        string cname = JsonUtil.getString(MasterpieceUtil.getConfig(), "skill." + act.id + ".cname");
        skillName.Url = UrlManager.ModuleAtlasPath("masterpiece", cname + "_name", "uiatlas");

        setArrowsVisible(act.lvl < MAX_LVL);
        lblForce.text = getForce(getPropDic(act.lvl)) + "";
    }

    /// <summary>
    /// Redraws only the current attribute text and the force from the stored act, leaving cost and
    /// buttons untouched; it depends on setData having set act.
    /// </summary>
    internal void refreshProp()
    {
        lblProp.text = getPropText(getPropDic(act.lvl));
        lblForce.text = getForce(getPropDic(act.lvl)) + "";
    }

    private void disableStar()
    {

    }

    /// <summary>
    /// Shows one arrow per nonzero current attribute, up to the three arrows that exist. For
    /// example, two nonzero attributes show arrows 0 and 1, while five show all three. With visible
    /// false, every arrow is hidden.
    /// </summary>
    private void setArrowsVisible(bool visible)
    {
        if (visible)
        {
            //计算哪些显示，哪些不显示
            int visibleCount = 0;
            foreach (var item in getPropDic(act.lvl).Values)
            {
                if (item != 0)
                    visibleCount++;
            }
            for (int i = 0; i < upArrowList.Count; i++)
            {
                if (i < visibleCount)
                    upArrowList[i].gameObject.SetActive(true);
                else
                    upArrowList[i].gameObject.SetActive(false);
            }
        }
        else
        {
            foreach (var item in upArrowList)
            {
                item.gameObject.SetActive(visible);
            }
        }
    }

    /// <summary>
    /// The force score is attack + defence + health/50 + 2·hit + 2·dodge + crit + toughness, plus
    /// attack scaled by the player's damage factor and 2·defence scaled by the reduction factor.
    /// The whole sum is doubled and truncated. For example, attack 100, defence 50 and health 1000,
    /// with everything else and both factors at 0, gives 100 + 50 + 20 = 170, and ×2 = 340.
    /// </summary>
    private int getForce(Dictionary<string, int> proDic)
    {
        double force = 0;
        force += proDic["attack"]
        + proDic["defence"]
        + proDic["health"] / 50.0f
        + proDic["hit"] * 2
        + proDic["dodge"] * 2
        + proDic["crit"]
        + proDic["toughness"]
        + proDic["attack"] * PlayerData.getInstance().data.damage
        + proDic["defence"] * 2 * PlayerData.getInstance().data.reduction;
        force *= 2;
        return (int)force;
    }

    /// <summary>
    /// Gives the gain per attribute from this level to the next; for example, attack 120 at the
    /// next level against 100 now gives 20. setData calls it only below MAX_LVL.
    /// </summary>
    private Dictionary<string, int> getUpgradeProp()
    {
        Dictionary<string, int> dic = new Dictionary<string, int>();
        foreach (var item in propStringList)
        {
            dic.Add(item, getPropDic((act.lvl + 1))[item] - getPropDic(act.lvl)[item]);
        }


        return dic;
    }

    /// <summary>
    /// Reads all seven attributes of this skill at the given level from
    /// "skill.{id}.attr.{lvl-1}.{name}", so level 1 reads index 0.
    /// </summary>
    private Dictionary<string, int> getPropDic(int lvl)
    {
        Dictionary<string, int> dic = new Dictionary<string, int>();
        foreach (var _prop in propStringList)
        {
            Dictionary<string, object> _config = MasterpieceUtil.getConfig();
            int int0 = JsonUtil.getInt(_config, "skill." + act.id + ".attr." + (lvl - 1) + "." + _prop);
            dic.Add(_prop, int0);
        }
        return dic;
    }
    /// <summary>
    /// 属性列表
    /// </summary>
    private string getPropText(Dictionary<string, int> propList, bool need = true)
    {
        string str = "";

        str += need ? "" : "[00ff00]";

        str += propList["health"] != 0 ? (propText(2, need) + propList["health"] + "\n") : "";
        str += propList["attack"] != 0 ? (propText(3, need) + propList["attack"] + "\n") : "";
        str += propList["defence"] != 0 ? (propText(4, need) + propList["defence"] + "\n") : "";
        str += propList["crit"] != 0 ? (propText(5, need) + propList["crit"] + "\n") : "";
        str += propList["toughness"] != 0 ? (propText(6, need) + propList["toughness"] + "\n") : "";
        str += propList["hit"] != 0 ? (propText(7, need) + propList["hit"] + "\n") : "";
        str += propList["dodge"] != 0 ? (propText(8, need) + propList["dodge"]) : "";

        str += "[-]";

        return str;
    }
    /// <summary>
    /// Builds the localization key by appending an index from 2 to 8 to "10490", one key per
    /// attribute line.
    /// </summary>
    private string propText(int index, bool need)
    {
        return need ? LanUtil.getValue("10490" + index) : "+";
    }
}

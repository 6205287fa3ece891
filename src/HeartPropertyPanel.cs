//---------------------------------------------------------------
//    版本：Version 0.1
//    模块：3.1.7心法
//    描述：心法属性面板
//---------------------------------------------------------------
using AssemblyCSharp;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

/// <summary>
/// Builds the heart property panel in Start and refreshes it through setData: stat totals and
/// combat power, ten level stars with an upgrade animation, a progress bar, item and copper costs,
/// and an upgrade button that sends the "sUpgradeHeart" notification. Start must run before
/// setData, because every widget and MAX_LVL are created or read there.
/// </summary>
public class HeartPropertyPanel : MonoBehaviour
{
    /// <summary>
    /// Atlas backgrounds created in Start; OnDestroy calls Clean on each of them.
    /// </summary>
    private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
    private Dictionary<string, System.Object> config;
    private UILabel lblForce;
    private UILabel lblProp, lblNextProp, lblCost, lblContinuousClick;
    private MoneyLabel moneyLabel, moneyLabel2;
    private Button btnUpgrade;
    private ProgressBar bar;
    private List<UISprite> starList = new List<UISprite>();
    private UISprite upArrow;
    private CheckBox autoUseBox;
    /// <summary>
    /// Last message passed to setData; getLackByGold and setUpArrowPosition read its level from
    /// here.
    /// </summary>
    private Proto.Proto51403101 data;
    private BoxCollider bc;
    /// <summary>
    /// Read from the heart config key "max_level" in Start; setData compares data.level against it
    /// to choose between the normal layout and the max-level layout.
    /// </summary>
    public static int MAX_LVL;
    /// <summary>
    /// Level from the previous setData call, starting at 0; it decides whether the star animation
    /// plays and which config position the star flies to.
    /// </summary>
    private int lastLvl;
    private UIEffect starEffect;
    /// <summary>
    /// The order must match the rows built by getPropText (health, attack, defence, crit,
    /// toughness, hit, dodge), because setUpArrowPosition turns a stat's index here into a row
    /// offset. getPropDic also seeds every key from this list.
    /// </summary>
    private List<string> propStringList = new List<string> { "health", "attack", "defence", "crit", "toughness", "hit", "dodge" };
    void Start()
    {
        UIAtlasSimpleBg alsb = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("artifact", "force", "uiatlas"), -53, -44, 1, 1);
        alsb.depth = 2;
        cleanList.Add(alsb);

        UISprite sp = UICreate.createUISprite(gameObject, "titleBg2", -1, -85, null, null, 0);
        sp.SetDimensions(176, 34);
        sp.depth = 1;
        UIAtlasSimpleBg prop = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("artifact", "prop", "uiatlas"), 2, -84, 1, 1);
        prop.depth = 2;
        cleanList.Add(prop);

        lblContinuousClick = UICreate.createLabel(gameObject, LanUtil.getValue(110957), -114, -468, 100, 30, 20);
        lblContinuousClick.effectStyle = UILabel.Effect.None;
        lblContinuousClick.depth = 2;

        lblCost = UICreate.createLabel(gameObject, "", -90, -325, 100, 30, 20);
        lblCost.effectStyle = UILabel.Effect.None;
        lblCost.depth = 2;

        // The collider makes the cost label clickable so it opens the detail of item 201300014;
        // setData sizes it after the label text is set.
        bc = lblCost.gameObject.AddComponent<BoxCollider>();
        UIEventListener.Get(bc.gameObject).onClick = ClickDetail;

        moneyLabel = UICreate.createMoneyLabel(gameObject, 0, -75, -349, -0.01f);
        moneyLabel.setDepth(2);
        // Second money label for the gold shortfall; it stays hidden until the auto-use box is
        // ticked.
        moneyLabel2 = UICreate.createMoneyLabel(gameObject, 3, -62, -468, -0.01f);
        moneyLabel2.setDepth(2);
        moneyLabel2.gameObject.SetActive(false);

        lblForce = UICreate.createLabel(gameObject, "", -17, -46, 100, 30, 20);
        lblForce.fontSize = 28;
        lblForce.spacingX = 2;
        lblForce.applyGradient = true;
        lblForce.gradientTop = new Color32(240, 232, 85, 255);
        lblForce.gradientBottom = new Color32(218, 141, 30, 255);
        lblForce.name = "lblForce";
        lblForce.depth = 2;

        lblProp = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        lblProp.effectStyle = UILabel.Effect.None;
        lblProp.alignment = NGUIText.Alignment.Left;
        lblProp.pivot = UIWidget.Pivot.Left;
        lblProp.depth = 2;
        lblProp.name = "lblProp";

        upArrow = UICreate.createUISprite(gameObject, "up_arrow", 22, -115);
        upArrow.depth = 3;
        upArrow.gameObject.SetActive(false);
        upArrow.SetDimensions(18, 18);
        lblNextProp = UICreate.createLabel(upArrow.gameObject, "", 9, -1, 100, 30, 20);
        lblNextProp.effectStyle = UILabel.Effect.None;
        lblNextProp.depth = 2;
        lblNextProp.name = "lblNextProp";

        bar = UICreate.createProgressBar(gameObject);
        bar.setDepth(2);
        bar.setSize(233, 25);
        bar.setLocation(-117,-264);
        bar.styleName = "ProgressBarGreen";
        bar.showLeftRight = 0;
        bar.setText("");

        btnUpgrade = UICreate.createButton(gameObject, LanUtil.getValue("108406"), 5, -393, 125, 60, 24);
        btnUpgrade.name = "btnUpgrade";
        btnUpgrade.setDepth(2);
        btnUpgrade.onClick = upgrade;
        btnUpgrade.isCanContinueClick = true;

        autoUseBox = UICreate.createCheckBox(gameObject, LanUtil.getValue("100575"), -100, -441);
        autoUseBox.name = "autoUseBox";
        autoUseBox.onStateChange = onBoxChange;

        // Ten stars, one for each level within a block of ten; x = -123 + i*27, so star 0 sits at
        // -123 and star 9 at 120.
        for (int i = 0; i < 10; i++)
        {
            UISprite star = UICreate.createUISprite(gameObject, "petSoulStar0", 0, 0);
            star.transform.localPosition = new Vector3(-123 + i * 27, -297, 0);
            star.SetDimensions(28, 28);
            star.depth = 3;
            star.name = "star" + i;
            starList.Add(star);
        }
        MAX_LVL = JsonUtil.getInt(HeartUtil.getConfig(), "max_level");

        starEffect = UICreate.createEffect(gameObject, UrlManager.ModelPath("GUI_starMove", "effects/talismanEffect"), 0, 0, 0);
        starEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the shortfall label and hides the continuous-click hint while the box is ticked, and
    /// does the reverse when it is cleared.
    /// </summary>
    void onBoxChange(bool state)
    {
        moneyLabel2.gameObject.SetActive(state);
        lblContinuousClick.gameObject.SetActive(!state);
    }

    //获取差值
    private int getLackByGold()
    {
        if (data.is_max_level == 1)
        {
            return 0;
        }
        // Per-level costs come from "cost.<level>.0" (count of item 201300014) and
        // "cost.<level>.1" (copper); only the part above what the player holds counts.
        int needFruit = JsonUtil.getInt(HeartUtil.getConfig(), "cost." + data.level + ".0");
        int hasFruit = PackListUtil.getInstance().getVoInBag("201300014").counts;
        int lackFruit = needFruit > hasFruit ? needFruit - hasFruit : 0;
        int needCopper = JsonUtil.getInt(HeartUtil.getConfig(), "cost." + data.level + ".1");
        // Bound and unbound copper are added together as one pool.
        long hasCopper = PlayerData.getInstance().data.moneyData.bind_coppper + PlayerData.getInstance().data.moneyData.copper;
        long lackCopper = needCopper > hasCopper ? needCopper - hasCopper : 0;
        // Converts the shortfall to gold: each missing item costs its goldPrice, and missing
        // copper costs one gold per 1000, rounded up. For example, 2 missing items at price 10
        // plus 2500 missing copper gives 20 + 3 = 23.
        return lackFruit * MoreUtil.PackVo("201300014").goldPrice + Mathf.CeilToInt(lackCopper / 1000f);
    }

    /// <summary>
    /// With a shortfall and the auto-use box not ticked, the player is asked first. Otherwise the
    /// request is sent at once with the current box state.
    /// </summary>
    void upgrade(GameObject go)
    {
        if (getLackByGold() > 0 && autoUseBox.Selected == false)
        {
            bool noMore = false;
            // When the player has ticked "don't ask again" for this popup, the confirmed action
            // (auto-buy and upgrade) is taken directly.
            if (NoMoreTipsWindow.tipsDic2.TryGetValue("masterpiece", out noMore) == true && noMore == true)
            {
                autoAndUpgrade();
            }
            else
            {
                NoMoreTipsWindow.boxShow = true;
                // The message shows the gold shortfall; confirming runs autoAndUpgrade, and there
                // is no cancel callback.
                NoMoreTipsWindow.showPopup("masterpiece", string.Format(LanUtil.getValue(110958), getLackByGold()), autoAndUpgrade, null, LanUtil.getValue(107426), LanUtil.getValue(107427));
            }
        }
        else
        {
            upgrade();
        }
    }

    /// <summary>
    /// Ticks the box before sending, so the notification carries true as its auto flag.
    /// </summary>
    void autoAndUpgrade()
    {
        autoUseBox.Selected = true;
        upgrade();
    }

    void upgrade()
    {
        // The bool payload matches the auto parameter of HeartProxy.sUpgradeHeart, which sends it
        // as auto_buy 1 or 0.
        AppFacade.getInstance().SendNotification("sUpgradeHeart", autoUseBox.Selected);
    }

    /// <summary>
    /// 点击材料详细
    /// </summary>
    public void ClickDetail(GameObject go)
    {
        // Opens the detail view for item 201300014 with packType 4.
        ToolVO t = new ToolVO();
        t = MoreUtil.PackVo("201300014");
        t.packType = 4;
        ItemDetailUtil.openDetail(12, t);
    }

    void OnDestroy()
    {
        foreach(UIAtlasSimpleBg t in cleanList)
        {
            t.Clean();
        }
        cleanList.Clear();
    }


    /// <summary>
    /// 更新一切UI
    /// </summary>
    internal void setData(Proto.Proto51403101 data, bool isUpgrade)
    {
        // The message is stored first because getLackByGold (used for moneyLabel2 below) and
        // setUpArrowPosition read this.data.
        this.data = data;
        // Below max level, costs come from the current level's config row and progress is shown
        // against a fixed 1000.
        if (data.level < MAX_LVL)
        {
            int gold = JsonUtil.getInt(HeartUtil.getConfig(), "cost." + data.level + ".0");
            lblCost.text = LanUtil.StringProfile(new string[] {
            LanUtil.getValue(110391), ToolUtil.makeMaterialString("201300014", gold, lblCost, 2, true)});
            // Collider box 80 wide, shifted 80 to the right of the label's pivot.
            bc.size = new Vector3(80, 30, 0);
            bc.center = new Vector3(80, 0, 0);

            int money = JsonUtil.getInt(HeartUtil.getConfig(), "cost." + data.level + ".1");
            moneyLabel.setText(MoneyConfig.makeMoneyString(money, 4, true));
            moneyLabel2.setText(MoneyConfig.makeMoneyString(getLackByGold(), 3, true));
            bar.setMax(1000);
            bar.setValue(data.progress);
            bar.setText(data.progress + "/" + 1000);
        }
        else
        {
            // At max level the cost, shortfall, upgrade button and auto box are hidden. The
            // continuous-click label is reused for the max-level text, and the bar is shown full
            // at 1000/1000.
            moneyLabel.gameObject.SetActive(false);
            moneyLabel2.gameObject.SetActive(false);
            lblCost.gameObject.SetActive(false);
            lblContinuousClick.text = LanUtil.getValue(110959);
            lblContinuousClick.fontSize = 30;
            lblContinuousClick.gameObject.SetActive(true);
            lblContinuousClick.transform.localPosition = new Vector3(-70, -398, 0);
            btnUpgrade.gameObject.SetActive(false);
            autoUseBox.gameObject.SetActive(false);
            bar.setMax(1000);
            bar.setValue(1000);
            bar.setText(1000 + "/" + 1000);
        }

        // Stars lit within the current block of ten: level 23 lights 3 stars, and level 30 (below
        // max) lights none because a new block starts.
        int mod = data.level % 10;
        //星星处理
        for (int i = 0; i < starList.Count; i++)
        {
            if (data.level < MAX_LVL)
            {
                if (i < mod)
                    starList[i].spriteName = "petSoulStar3";
                else
                    starList[i].spriteName = "petSoulStar0";
            }
            else
            {
                // At max level all ten stars are lit whatever the remainder is.
                starList[i].spriteName = "petSoulStar3";
            }
        }
        // The animation only plays on an upgrade response that raised the level; the first call
        // compares against lastLvl = 0.
        if (isUpgrade && data.level > lastLvl)  //升级动效
        {
            // A remainder of 0 means a block was just completed (or max was reached), so the
            // effect starts from the tenth star, starList[9].
            if (data.level == MAX_LVL || mod == 0)
            {
                mod = 10;
            }
            starEffect.transform.localPosition = starList[mod - 1].transform.localPosition;
            starEffect.gameObject.SetActive(true);
            // Target comes from config key "<lastLvl/10+1>.position.<lastLvl%10>"; for lastLvl 23
            // that is "3.position.3". The JSON numbers are cast to long and shifted by -820 and
            // +25 into local space.
            List<System.Object> list = JsonUtil.getMiniObject(HeartUtil.getConfig(), (lastLvl / 10 + 1) + ".position." + (lastLvl % 10)) as List<System.Object>;
            Vector3 target = new Vector3((long)list[0] - 820, (long)list[1] + 25);
            iTween.MoveTo(starEffect.gameObject, iTween.Hash("position", target, "time", 0.4f, "islocal", true));
            // Hides the effect 0.5 s later, just after the 0.4 s tween ends.
            Invoke("disableStar", 0.5f);
        }
        // Updated only after the animation check, so the next call compares against this level.
        lastLvl = data.level;
        //属性处理
        if (data.level < MAX_LVL)
        {
            // lblProp shows totals over levels 0..level-1. lblNextProp shows the next gain from
            // "attr.<level>.2" beside the row named by "attr.<level>.1".
            lblProp.text = getPropText(getPropDic(data.level));
            lblProp.transform.localPosition = new Vector3(6, -176);
            lblNextProp.text = "[00ff00]+" + JsonUtil.getInt(HeartUtil.getConfig(), "attr." + data.level + ".2");
            setUpArrowPosition();
        }
        else
        {
            lblProp.text = getPropText(getPropDic(data.level));
            // With no next-gain arrow, the text is shifted right to x 44.
            lblProp.transform.localPosition = new Vector3(44, -176);
            lblNextProp.text = "";
            upArrow.gameObject.SetActive(false);
        }
        upArrow.gameObject.SetActive(data.level < MAX_LVL);
        // Power is computed from the same totals the label shows.
        lblForce.text = getForce(getPropDic(data.level)) + "";
    }

    private void setUpArrowPosition()
    {
        string type = JsonUtil.getString(HeartUtil.getConfig(), "attr." + data.level + ".1");
        for (int i = 0; i < propStringList.Count; i++)
        {
            if (type == propStringList[i])
            {
                // Rows are 20.33 apart: "defence" at index 2 puts the arrow at y = -115 - 40.66 =
                // -155.66.
                upArrow.transform.localPosition = new Vector3(22, -115 - i * 20.33f);
                upArrow.gameObject.SetActive(true);
            }
        }
    }

    private void disableStar()
    {
        starEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sums the stats with weights (health/50, hit and dodge doubled), plus attack times the
    /// player's damage and defence times 2 times reduction, then doubles the sum and truncates it.
    /// With attack 100, defence 50, health 1000, hit 10 and the rest 0 (damage and reduction 0):
    /// 100+50+20+20 = 190, times 2 gives 380.
    /// </summary>
    private int getForce(Dictionary<string, int> proDic)
    {
        double force = 0;
        force += proDic["attack"] + proDic["defence"] + proDic["health"] / 50f + proDic["hit"] * 2 + proDic["dodge"] * 2
            + proDic["crit"] + proDic["toughness"] + proDic["attack"] * PlayerData.getInstance().data.damage + proDic["defence"] * 2 * PlayerData.getInstance().data.reduction;
        force *= 2;
        return (int)force;
    }


    //获得一个含当前等级属性的字典
    private Dictionary<string, int> getPropDic(int lvl)
    {
        // All seven keys start at 0, so getForce and getPropText can index any stat; lvl 0 gives
        // all zeros.
        Dictionary<string, int> dic = new Dictionary<string, int>();
        foreach (string type in propStringList)
        {
            dic[type] = 0;
        }
        for (int i = 0; i < lvl; i++)
        {
            // Each config row names one stat and an amount. The name must be one of the seven
            // seeded keys, because += reads the entry first and throws KeyNotFoundException on an
            // unknown key.
            string type = JsonUtil.getString(HeartUtil.getConfig(), "attr." + i + ".1");
            int value = JsonUtil.getInt(HeartUtil.getConfig(), "attr." + i + ".2");
            dic[type] += value;
        }
        return dic;
    }


    private string getPropText(Dictionary<string, int> propList, bool need = true)
    {
        // Seven "label value" lines joined by StringProfile. need = false swaps the labels for "+"
        // and opens a green color tag; the closing "[-]" is always appended.
        return LanUtil.StringProfile(new string[]{
                    need?"":"[00ff00]", propText(2, need), propList["health"].ToString(), "\n",
                    propText(3, need), propList["attack"].ToString(), "\n",
                    propText(4, need), propList["defence"].ToString(), "\n",
                    propText(5, need), propList["crit"].ToString(), "\n",
                    propText(6, need), propList["toughness"].ToString(), "\n",
                    propText(7, need), propList["hit"].ToString(), "\n",
                    propText(8, need), propList["dodge"].ToString(), "[-]"});

    }

    private string propText(int index, bool need)
    {
        // Label keys are "10490" + index as text, so index 2 gives "104902" through 8 giving
        // "104908".
        return need ? LanUtil.getValue("10490" + index) : "+";
    }

    internal void rUpgrade()
    {
    }
}

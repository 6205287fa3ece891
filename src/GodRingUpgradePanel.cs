/*
 * Builds an upgrade panel for a ring at runtime in Start, then redraws it each time setData
 * receives a GodRingData. Start must run before setData, because setData uses the widgets and
 * MAX_LVL that Start creates. Costs are read from the godRing config using the selected type name
 * and the current level, then scaled by the multiple of the selected check box. Choosing a box or
 * pressing the upgrade button sends a notification through AppFacade carrying the data's id and
 * select. The current-level and next-level attribute dictionaries feed both the property labels
 * and the computed force value.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

public class GodRingUpgradePanel : MonoBehaviour
{
    /// <summary>
    /// Atlas backgrounds created in Start; OnDestroy calls Clean on each one, so any new
    /// UIAtlasSimpleBg must be added here to be released.
    /// </summary>
    private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();

    private Dictionary<string, object> config;

    private UILabel lblForce;

    private UILabel lblProp;

    private UILabel lblNextProp;

    private UILabel lblCost;

    private UILabel lblContinuousClick;

    private UILabel lblLvl;

    private UILabel lblMaxLvl;

    private MoneyLabel moneyLabel;

    private MoneyLabel moneyLabel2;

    private Button btnUpgrade;

    private ProgressBar bar;

    private List<UISprite> upArrowList = new List<UISprite>();

    private List<CheckBox> boxList = new List<CheckBox>();

    private CheckBox autoUseBox;

    private GodRingData data;

    private BoxCollider bc;

    /// <summary>
    /// Fixed attribute order used for config lookups and display order; propOrderDic derives each
    /// key's text index from this position.
    /// </summary>
    private List<string> propStringList = new List<string>() { "health", "attack", "defence", "crit", "toughness", "hit", "dodge" };

    /// <summary>
    /// Filled in Start as position plus 2, so health maps to 2 and dodge maps to 8; propText
    /// appends this value to 10490 to build a language key.
    /// </summary>
    private Dictionary<string, int> propOrderDic = new Dictionary<string, int>();

    private UIEffect starEffect;

    /// <summary>
    /// Static and set in Start from max_level, so every instance shares the value last read.
    /// </summary>
    public static int MAX_LVL;

    /// <summary>
    /// Indexed by the selected box, parallel to the three boxes built in Start and to types.
    /// </summary>
    private int[] multiples = { 1, 10, 50 };

    private int lastLvl = 0;

    /// <summary>
    /// Config key segment for each select value; data.select indexes it directly, so select must be
    /// 0, 1 or 2.
    /// </summary>
    private string[] types = { "one", "ten", "fifty" };

    private string itemId;

    /// <summary>
    /// Last max-level state; setData toggles widget visibility only when this flips, so a first
    /// non-max call leaves Start's default visibility unchanged.
    /// </summary>
    private bool lastState = false;

    private void Start()
    {
        UIAtlasSimpleBg bgItemCost = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("artifact", "force", "uiatlas"), -53f, -44f, 1, 1);
        bgItemCost.depth = 2;
        cleanList.Add(bgItemCost);

        UISprite bgItemPropertyCurr = UICreate.createUISprite(gameObject, "titleBg2", -1f, -85f);
        bgItemPropertyCurr.SetDimensions(176, 34);
        bgItemPropertyCurr.depth = 1;

        UIAtlasSimpleBg atlasBgItem = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("artifact", "prop", "uiatlas"), 2f, -84f, 1, 1);
        atlasBgItem.depth = 2;
        cleanList.Add(atlasBgItem);

        UIAtlasSimpleBg confBg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("masterpiece", "promoteBg", "uiatlas"), -10f, -251f, 322, 466);
        confBg.depth = 1;
        cleanList.Add(confBg);

        lblContinuousClick = UICreate.createLabel(gameObject, LanUtil.getValue(110957), -114, -468, 100, 30);
        lblContinuousClick.effectStyle = UILabel.Effect.None;
        lblContinuousClick.depth = 2;

        lblMaxLvl = UICreate.createLabel(gameObject, LanUtil.getValue(110959), -70, -350, 100, 30);
        lblMaxLvl.fontSize = 30;
        lblMaxLvl.gameObject.SetActive(false);
        lblMaxLvl.depth = 2;

        lblCost = UICreate.createLabel(gameObject, "", -90, -321, 100, 30);
        lblCost.effectStyle = UILabel.Effect.None;
        lblCost.depth = 2;
        // Collider makes the cost text clickable; setCost sets its size and centre each time the
        // text changes.
        bc = lblCost.gameObject.AddComponent<BoxCollider>();
        UIEventListener.Get(bc.gameObject).onClick = ClickDetail;

        moneyLabel = UICreate.createMoneyLabel(gameObject, 0, -75.0f, -348.0f);
        moneyLabel.setDepth(2);

        moneyLabel2 = UICreate.createMoneyLabel(gameObject, 3, -62.0f, -468.0f);
        moneyLabel2.setDepth(2);
        // Hidden until the auto-use box is selected (see onBoxChange).
        moneyLabel2.gameObject.SetActive(false);

        lblForce = UICreate.createLabel(gameObject, "", -17, -46, 100, 30);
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
        lblProp.pivot = UIWidget.Pivot.Right;
        lblProp.depth = 2;
        lblProp.name = "lblProp";

        lblNextProp = UICreate.createLabel(gameObject, "", 45, -197, 100, 30);
        lblNextProp.effectStyle = UILabel.Effect.None;
        lblNextProp.depth = 2;
        lblNextProp.name = "lblNextProp";

        lblLvl = UICreate.createLabel(gameObject, "", 0, -119, 100, 30);
        lblLvl.effectStyle = UILabel.Effect.None;
        lblLvl.alignment = NGUIText.Alignment.Left;
        lblLvl.pivot = UIWidget.Pivot.Center;
        lblLvl.depth = 2;
        lblLvl.name = "lblLvl";

        bar = UICreate.createProgressBar(gameObject);
        bar.setDepth(2);
        bar.setSize(280, 25);
        bar.setLocation(-142.0f, -256.0f);
        bar.styleName = "ProgressBarGreen";
        bar.showLeftRight = 0;
        bar.setText("");

        btnUpgrade = UICreate.createButton(gameObject, "神戒铸炼", 5, -393, 125, 60, 24);
        btnUpgrade.name = "btnUpgrade";
        btnUpgrade.setDepth(2);
        btnUpgrade.onClick = upgrade;
        btnUpgrade.isCanContinueClick = true;

        autoUseBox = UICreate.createCheckBox(gameObject, LanUtil.getValue("100575"), -100, -441);
        autoUseBox.name = "autoUseBox";
        autoUseBox.onStateChange = onBoxChange;

        string[] types = { "铸炼1次", "铸炼10次", "铸炼50次" };
        for (int i = 0; i < types.Length; i++)
        {
            // Boxes are named box0 to box2, and setSelect parses the index from this name, so
            // renaming them breaks selection.
            CheckBox box = UICreate.createCheckBox(gameObject, types[i], -145 + i * 103, -289);
            box.name = "box" + i;
            box.fontSize = 17;
            box.onClick = setSelect;
            boxList.Add(box);
        }

        // Five arrows spaced 20.33 units downward from -124, all shown or hidden together by
        // setArrowsVisible.
        for (int i = 0; i < 5; i++)
        {
            UISprite arrow = UICreate.createUISprite(gameObject, "up_arrow", 22, -124f - (i + 1) * 20.33f);
            arrow.depth = 3;
            arrow.gameObject.SetActive(false);
            arrow.SetDimensions(18, 18);
            upArrowList.Add(arrow);
        }

        // Must be read here before any setData call compares levels against it.
        MAX_LVL = JsonUtil.getInt(GodRingUtil.getConfig(), "max_level");

        itemId = JsonUtil.getInt(GodRingUtil.getConfig(), "levelUp.cost_item").ToString();

        starEffect = UICreate.createEffect(gameObject, UrlManager.ModelPath("GUI_starMove", "effects/talismanEffect"), 0, 0, 0);
        starEffect.gameObject.SetActive(false);

        for (int i = 0; i < propStringList.Count; i++)
        {
            propOrderDic.Add(propStringList[i], i + 2);
        }
    }

    /// <summary>
    /// Takes the first selected box's index; with no box selected the index stays 0, so the
    /// multiple is 1. Selecting box 2 gives 50.
    /// </summary>
    int multiple
    {
        get
        {
            int index = 0;
            for (int i = 0; i < boxList.Count; i++)
            {
                if (boxList[i].Selected)
                {
                    index = i;
                    break;
                }
            }
            if (index >= 3) index = 0;
            return multiples[index];
        }
    }

    private void setSelect(GameObject go)
    {
        // "box1" becomes 1.
        data.select = int.Parse(go.name.Replace("box", ""));
        GodRingWindow.getInstance().setSelect(data);
        // The boxes are made exclusive by hand here, clearing every box except the clicked one.
        foreach (CheckBox box in boxList)
        {
            if (box.name != go.name) box.Selected = false;
            else box.Selected = true;
        }
        // Must follow the Selected updates, because multiple reads those flags.
        setCost();

        Hashtable parData = new Hashtable();
        parData["id"] = data.id;
        parData["select"] = data.select;
        AppFacade.getInstance().SendNotification("selectUpgradeGodRingWay", parData);
    }

    /// <summary>
    /// With auto-use on, the shortfall label replaces the continuous-click hint.
    /// </summary>
    private void onBoxChange(bool state)
    {
        moneyLabel2.gameObject.SetActive(state);
        lblContinuousClick.gameObject.SetActive(!state);
    }

    private void upgrade(GameObject go)
    {

        // If the premium currency cost is above zero and auto-use is off, a confirm popup is
        // offered unless the player chose not to see it again for "GodRing", which takes the
        // popup's answer, auto-use. When the popup is shown, the request waits for the
        // player's confirmation.
        if (getLackByGold() > 0 && !autoUseBox.Selected)
        {
            bool dontShow = false;
            if (!NoMoreTipsWindow.tipsDic2.TryGetValue("GodRing", out dontShow)
                || dontShow == false)
            {
                NoMoreTipsWindow.boxShow = true;
                NoMoreTipsWindow.showPopup("GodRing", string.Format(LanUtil.getValue(110958), getLackByGold()), autoAndUpgrade, null, LanUtil.getValue(107426), LanUtil.getValue(107427));
                return;
            }
            autoAndUpgrade();
            return;
        }

        // Reached when there is no shortfall or auto-use is already on, so the request goes out at
        // once.
        Upgrade();
    }

    /// <summary>
    /// Popup confirm path: auto-use is selected before sending, so the request carries auto = 1.
    /// </summary>
    private void autoAndUpgrade()
    {
        autoUseBox.Selected = true;
        Upgrade();
    }

    private void Upgrade()
    {
        // Resets the window's static crit counter before each request.
        GodRingWindow.critCount = 0;
        Hashtable parData = new Hashtable();
        parData["id"] = data.id;
        parData["select"] = data.select;
        parData["auto"] = autoUseBox.Selected ? 1 : 0;
        AppFacade.getInstance().SendNotification("sUpgradeGodRing", parData);
    }

    public void ClickDetail(GameObject go)
    {
        ToolVO vo = new ToolVO();
        vo = MoreUtil.PackVo("201300011");
        vo.packType = 4;
        ItemDetailUtil.openDetail(12, vo);
    }

    void OnDestroy()
    {
        foreach (UIAtlasSimpleBg bg in cleanList)
        {
            bg.Clean();
        }
        cleanList.Clear();
    }

    /// <summary>
    /// Adds the item shortfall priced at the item's goldPrice to the copper shortfall per 1000,
    /// rounded up. Example: multiple 10 with 3 items per use needs 30; owning 25 leaves 5 missing.
    /// Needing 5000 copper with 3200 owned leaves 1800 missing, which gives ceil(1.8) = 2. The
    /// result is 5 × price + 2.
    /// </summary>
    int getLackByGold()
    {
        int multiple = this.multiple;
        // Item count lives at levelUp.<type>.cost.<level>.0 and copper at the .1 entry of the same
        // list.
        int gold1 = this.multiple * JsonUtil.getInt(GodRingUtil.getConfig(), "levelUp." + types[data.select] + ".cost." + data.level + ".0");
        int item1 = PackListUtil.getInstance().getVoInBag(itemId).counts;
        int lack1 = gold1 > item1 ? gold1 - item1 : 0;

        int multiple2 = this.multiple;
        int gCoppper = this.multiple * JsonUtil.getInt(GodRingUtil.getConfig(), "levelUp." + types[data.select] + ".cost." + data.level + ".1");
        // Bound and unbound copper both count toward the copper cost.
        long haveCopper = PlayerData.getInstance().data.moneyData.bind_coppper + PlayerData.getInstance().data.moneyData.copper;
        long lackCopper = gCoppper > haveCopper ? gCoppper - haveCopper : 0;
        // Division by 1000f keeps the fraction, so any partial thousand costs one more unit.
        return lack1 * MoreUtil.PackVo(itemId).goldPrice + Mathf.CeilToInt(lackCopper / 1000f);
    }

    /// <summary>
    /// Refreshes the item cost, copper cost and shortfall labels from data, so data must already be
    /// set.
    /// </summary>
    void setCost()
    {
        int gold = this.multiple * JsonUtil.getInt(GodRingUtil.getConfig(), "levelUp." + types[data.select] + ".cost." + data.level + ".0");
        lblCost.text = LanUtil.StringProfile(LanUtil.getValue(110391), ToolUtil.makeMaterialString(itemId, gold, lblCost, 2, true));
        // An 80 by 30 hit area shifted 80 units to the right of the label's origin.
        bc.size = new Vector3(80, 30, 0);
        bc.center = new Vector3(80, 0, 0);

        int copper = this.multiple * JsonUtil.getInt(GodRingUtil.getConfig(), "levelUp." + types[data.select] + ".cost." + data.level + ".1");
        moneyLabel.setText(MoneyConfig.makeMoneyString(copper, 4, true));
        moneyLabel2.setText(MoneyConfig.makeMoneyString(getLackByGold(), 3, true));
    }

    /// <summary>
    /// Box selection is applied first, so multiple matches data.select when setCost runs below.
    /// </summary>
    internal void setData(GodRingData data, bool isUpgrade = false)
    {
        for (int i = 0; i < boxList.Count; i++)
        {
            boxList[i].Selected = i == data.select;
        }
        this.lastLvl = data.level;
        this.data = data;
        bool isMax = data.level >= MAX_LVL;

        if (lastState != isMax)
        {
            lblMaxLvl.gameObject.SetActive(isMax);
            moneyLabel.gameObject.SetActive(!isMax);
            lblCost.gameObject.SetActive(!isMax);
            lblContinuousClick.gameObject.SetActive(!isMax);
            btnUpgrade.gameObject.SetActive(!isMax);
            autoUseBox.gameObject.SetActive(!isMax);
            bar.gameObject.SetActive(!isMax);
            setArrowsVisible(!isMax);
            foreach (CheckBox box in boxList)
            {
                box.gameObject.SetActive(!isMax);
            }
        }

        lastState = isMax;

        // Progress is on a fixed scale of 1000 and is shown as value/1000.
        bar.setMax(1000);
        if (!isMax)
        {
            setCost();

            bar.setValue(data.process);
            bar.setText(data.process + "/" + 1000);
            // Shows current-level attributes; the next label shows only the gain from this level
            // to the next.
            lblProp.text = getPropText(getPropDic(data.level));
            lblProp.transform.localPosition = new Vector3(6, -185);
            lblNextProp.text = getPropText(getUpgradeProp(), false);
            lblNextProp.transform.localPosition = new Vector3(33, -185);

            // Reapplies auto-use visibility, because the state-change block above may have
            // re-enabled the continuous-click hint.
            onBoxChange(autoUseBox.Selected);
        }
        else
        {
            bar.setValue(1000);
            bar.setText(1000 + "/" + 1000);
            lblProp.text = getPropText(getPropDic(data.level));
            lblProp.transform.localPosition = new Vector3(44, -185);
            lblNextProp.text = "";

            // Stops the held-button repeat once max level is reached.
            btnUpgrade.StopContinueClick();
            moneyLabel2.gameObject.SetActive(false);
        }

        // Force is computed from current-level attributes in both the max and non-max cases.
        lblForce.text = getForce(getPropDic(data.level)) + "";

        lblLvl.text = "神戒等级：[ffcc00]" + data.level;
    }

    private void disableStar()
    {
        starEffect.gameObject.SetActive(false);
    }

    private void setArrowsVisible(bool visible)
    {
        foreach (UISprite sprite in upArrowList)
        {
            sprite.gameObject.SetActive(visible);
        }
    }

    /// <summary>
    /// Needs all seven keys, which getPropDic always supplies. Example: attack 100, defence 50,
    /// health 1000, others 0, with damage and reduction 0, gives 100 + 50 + 20 = 170, which doubles
    /// to 340.
    /// </summary>
    int getForce(Dictionary<string, int> proDic)
    {
        double sum = 0;
        sum += proDic["attack"] + proDic["defence"] + proDic["health"] / 50f + proDic["hit"] * 2
		                + proDic["dodge"] * 2 + proDic["crit"] + proDic["toughness"] + proDic["attack"] * PlayerData.getInstance().data.damage
		                + proDic["defence"] * 2 * PlayerData.getInstance().data.reduction;
        sum *= 2;
        return (int)sum;
    }

    /// <summary>
    /// Per-key difference between the next and current level; getPropDic is called twice for each
    /// key.
    /// </summary>
    Dictionary<string, int> getUpgradeProp()
    {
        Dictionary<string, int> dic = new Dictionary<string, int>();
        foreach (string key in propStringList)
        {
            dic.Add(key, getPropDic(data.level + 1)[key] - getPropDic(data.level)[key]);
        }
        return dic;
    }

    /// <summary>
    /// Reads &lt;ringType&gt;.attr.&lt;lvl&gt;.&lt;key&gt; for each attribute, with ring type taken
    /// from the ring id.
    /// </summary>
    Dictionary<string, int> getPropDic(int lvl)
    {
        Dictionary<string, int> dic = new Dictionary<string, int>();
        int value;
        foreach (string key in propStringList)
        {
            value = JsonUtil.getInt(GodRingUtil.getConfig(), GodRingUtil.getGodRingType(data.id) + ".attr." + lvl + "." + key);
            dic.Add(key, value);
        }
        return dic;
    }

    /// <summary>
    /// Skips keys whose value is zero and puts a newline before every entry after the first. With
    /// need false it opens green and uses "+" instead of names; a closing "[-]" is always appended.
    /// </summary>
    string getPropText(Dictionary<string, int> propList, bool need = true)
    {
        bool one = false;
        string value = need ? "" : "[00ff00]";
        for (int i = 0; i < propStringList.Count; i++)
        {
            if (propList.ContainsKey(propStringList[i]) && propList[propStringList[i]] != 0)
            {
                value = LanUtil.StringProfile(value, one ? "\n" : "", propText(propOrderDic[propStringList[i]], need), propList[propStringList[i]].ToString());
                one = true;
            }
        }
        value += "[-]";
        return value;
    }

    string propText(int index, bool need)
    {
        // With need set, the language key is 10490 followed by the order index, for example
        // "104902" for health.
        return need ? LanUtil.getValue(10490 + "" + index) : "+";
    }
}

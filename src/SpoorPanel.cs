/*
 * Shows the spoor upgrade panel: current and next-level attributes, a combat power value, a
 * progress bar, ten level stars, material and money costs, and an upgrade button with an
 * auto-use-gold checkbox. Start builds the widgets and reads MAX_LVL from config. setData fills
 * them from the SpoorUtil config keyed by spoor_lv, and stores the message and lastLvl for later
 * calls. upgrade uses getLackByGold, which reads the stored message, so setData must have run
 * before any upgrade click. At MAX_LVL the cost widgets and button are hidden and the bar is shown
 * full.
 */
using UnityEngine;
using System.Collections.Generic;
public class SpoorPanel : MonoBehaviour
{
    List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
    Dictionary<string,object> config;
    UILabel lblForce;
    UILabel lblProp;
    UILabel lblNextProp;
    UILabel lblCost;
    UILabel lblContinuousClick;
    MoneyLabel moneyLabel;
    MoneyLabel moneyLabel2;
    Button btnUpgrade;
    ProgressBar bar;
    List<UISprite> starList = new List<UISprite>();
    List<UISprite> upArrowList = new List<UISprite>();
    CheckBox autoUseBox;
    /// <summary>
    /// The last message from setData; getLackByGold and getUpgradeProp read its spoor_lv.
    /// </summary>
    Proto.Proto51403204 data;
    BoxCollider bc;

    void Start()
    {
        UIAtlasSimpleBg _force = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("artifact", "force", "uiatlas"), -53, -35);
        _force.depth = 2;
        cleanList.Add(_force);
        
        UISprite titleBg = UICreate.createUISprite(gameObject, "titleBg2", -1f, -70f);            
        titleBg.SetDimensions(176, 34);
        titleBg.depth = 1;

        UIAtlasSimpleBg _prop = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("artifact", "prop", "uiatlas"), 2, -70);
        _prop.depth = 2;
        cleanList.Add(_prop);

        lblContinuousClick = UICreate.createLabel(gameObject, LanUtil.getValue(110957), -114, -468);
        lblContinuousClick.effectStyle = UILabel.Effect.None;
        lblContinuousClick.depth = 2;    

        lblCost = UICreate.createLabel(gameObject, "",-90, -325);
        lblCost.effectStyle = UILabel.Effect.None;
        lblCost.depth = 2;

        // The collider on the cost label opens the item detail; setData sets its size and center
        // once the label text is known.
        bc = lblCost.gameObject.AddComponent<BoxCollider>();
        UIEventListener.Get(bc.gameObject).onClick = ClickDetail;

        // moneyLabel shows the money cost. moneyLabel2 shows the gold cost and is only visible
        // while the checkbox is selected (see onBoxChange).
        moneyLabel = UICreate.createMoneyLabel(gameObject, 0, -75f, -349f);
        moneyLabel.setDepth(2);

        moneyLabel2 = UICreate.createMoneyLabel(gameObject, 3, -62, -468);
        moneyLabel2.setDepth(2);
        moneyLabel2.gameObject.SetActive(false);

        lblForce = UICreate.createLabel(gameObject, "", -17, -36);
        lblForce.fontSize = 28;
        lblForce.spacingX = 2;
        lblForce.applyGradient = true;
        lblForce.gradientTop = new Color32(240, 232, 85, 255);
        lblForce.gradientBottom = new Color32(218, 141, 30, 255);
        lblForce.name = "lblForce";
        lblForce.depth = 2;

        lblProp = UICreate.createLabel(gameObject, "", 0, 0);
        lblProp.effectStyle = UILabel.Effect.None;
        lblProp.alignment = NGUIText.Alignment.Left;
        lblProp.pivot = UIWidget.Pivot.Left;
        lblProp.depth = 2;
        lblProp.name = "lblProp";

        lblNextProp = UICreate.createLabel(gameObject, "", 45, -197);
        lblNextProp.effectStyle = UILabel.Effect.None;
        lblNextProp.depth = 2;
        lblNextProp.name = "lblNextProp";

        bar = UICreate.createProgressBar(gameObject);
        bar.setDepth(2);
        bar.setSize(233, 25);
        bar.setLocation(-117f, -264f);
        bar.styleName = "ProgressBarGreen";
        bar.showLeftRight = 0;
        bar.setText("");

        btnUpgrade = UICreate.createButton(gameObject,LanUtil.getValue("108406"), 5, -393, 125, 60, 24);
        btnUpgrade.name = "btnUpgrade";
        btnUpgrade.setDepth(2);
        btnUpgrade.onClick = upgrade;
        btnUpgrade.isCanContinueClick = true;

        autoUseBox = UICreate.createCheckBox(gameObject, LanUtil.getValue("100575"), -100, -441);
        autoUseBox.name = "autoUseBox";
        autoUseBox.onStateChange = onBoxChange;

        // Ten stars placed 27 units apart; setData lights the first spoor_lv % 10 of them, or all
        // ten at MAX_LVL.
        for (int i = 0; i < 10; i++)
        {
            UISprite star = UICreate.createUISprite(gameObject, "petSoulStar0");
            star.transform.localPosition = new Vector3(-123 + i * 27, -297, 0);
            star.SetDimensions(28, 28);
            star.depth = 3;
            star.name = "star" + i;
            starList.Add(star);            
        }
        // Seven arrows, hidden at first; setArrowsVisible shows them only below MAX_LVL.
        for(int i=0;i<7;i++)
        {
            UISprite up_arrow = UICreate.createUISprite(gameObject, "up_arrow", 22, -109f-i*20.33f);            
            up_arrow.depth = 3;
            up_arrow.gameObject.SetActive(false);
            up_arrow.SetDimensions(18, 18);
            upArrowList.Add(up_arrow);
        }

        // MAX_LVL is static, and SpoorModel also reads it.
        MAX_LVL = JsonUtil.getInt(SpoorUtil.getConfig(),"max_lvl");

        // Stays hidden until setData plays an upgrade animation.
        starEffect = UICreate.createEffect(gameObject, UrlManager.ModelPath("GUI_starMove", "effects/talismanEffect"), 0, 0, 0);
        starEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the gold cost while gold is allowed, and shows the continuous-click label otherwise.
    /// </summary>
    private void onBoxChange(bool state)
    {
        moneyLabel2.gameObject.SetActive(state);
        lblContinuousClick.gameObject.SetActive(!state);
    }

    private void upgrade(GameObject go)
    {
        // When something is missing and gold is not allowed, a confirmation popup is offered
        // unless "spoor" was marked as not to ask again in tipsDic2, which takes its answer, gold.
        if (getLackByGold() > 0 && !autoUseBox.Selected)
        {
            bool noMoreShow = false;
            if (!NoMoreTipsWindow.tipsDic2.TryGetValue("spoor", out noMoreShow) || !noMoreShow)
            {
                NoMoreTipsWindow.boxShow = true;
                NoMoreTipsWindow.showPopup("spoor", string.Format(LanUtil.getValue(110958), getLackByGold()), autoAndUpgrade, null,
                    LanUtil.getValue(107426), LanUtil.getValue(107427));
                return;
            }
            autoAndUpgrade();
            return;
        }
        // When no popup is shown, the request is sent carrying the current checkbox state;
        // accepting the popup sends the request with gold allowed.
        Upgrade();
    }

    private void autoAndUpgrade()
    {
        // The checkbox stays selected afterwards, so later clicks with a shortfall skip the popup,
        // because the condition in upgrade requires it to be unselected.
        autoUseBox.Selected = true;
        Upgrade();
    }

    private void Upgrade()
    {
        // The checkbox state travels with the request as the flag for spending gold.
        AppFacade.getInstance().SendNotification("sUpgradeSpoor", autoUseBox.Selected);
    }

    public void ClickDetail(GameObject go)
    {

        ToolVO vo = new ToolVO();
        // The fresh ToolVO is replaced by the one PackVo returns; only packType is set on top of
        // it.
        vo = MoreUtil.PackVo("201300017");
        vo.packType = (int)Const.PackType.Cangku;
        ItemDetailUtil.openDetail((int)DetailAction.Context.PackItem, vo);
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
    /// The gold shortfall is the missing item count times the item's goldPrice, plus the missing
    /// money divided by 1000 and rounded up. Both costs are indexed by the current level, and money
    /// counts bind_coppper plus copper. Example: need 5 items, have 3, goldPrice 10 gives 20; need
    /// 12500 money, have 10000 gives 2.5, rounded to 3; the total is 23.
    /// </summary>
    private int getLackByGold()
    {
        int needItemCount = JsonUtil.getInt(SpoorUtil.getConfig(), "spoor_property.cost." + data.spoor_lv + ".item.1");
        int haveItemCount = PackListUtil.getInstance().getVoInBag("201300017").counts;
        int lackItem = needItemCount > haveItemCount ? needItemCount - haveItemCount : 0;
        int needMoney = JsonUtil.getInt(SpoorUtil.getConfig(), "spoor_property.cost." + data.spoor_lv + ".money.3");
        long hasMoney = PlayerData.getInstance().data.moneyData.bind_coppper + PlayerData.getInstance().data.moneyData.copper;
        long lackMoney = needMoney > hasMoney ? needMoney - hasMoney : 0;

        return lackItem * MoreUtil.PackVo("201300017").goldPrice + Mathf.CeilToInt(lackMoney / 1000f);
    }

    internal void setData(Proto.Proto51403204 msg,bool isUpgrade=false)
    {
        data = msg;
        if (msg.spoor_lv < MAX_LVL)
        {
            int needItemCount = JsonUtil.getInt(SpoorUtil.getConfig(), "spoor_property.cost." + msg.spoor_lv + ".item.1");
            lblCost.text = LanUtil.StringProfile(LanUtil.getValue(110391), ToolUtil.makeMaterialString("201300017", needItemCount, lblCost, 2,true));
            bc.size = new Vector3(80, 30);
            bc.center = new Vector3(80, 0);

            int needMoney = JsonUtil.getInt(SpoorUtil.getConfig(), "spoor_property.cost." + msg.spoor_lv + ".money.3");
            moneyLabel.setText(MoneyConfig.makeMoneyString(needMoney,4,true));

            // Recomputed on every message, so the gold cost follows the current bag and money.
            moneyLabel2.setText(MoneyConfig.makeMoneyString(getLackByGold(), 3, true));

            bar.setMax(msg.progress_upper);
            bar.setValue(msg.spoor_progress);
            // The format "0.##" shows up to two decimals of the progress.
            bar.setText(msg.spoor_progress.ToString("0.##") + "/" + msg.progress_upper);
        }
        else
        {
            // Clears the click handler and stops continuous clicking before hiding the button, so
            // nothing can send another upgrade at max level.
            btnUpgrade.onClick = null;
            btnUpgrade.StopContinueClick();
            moneyLabel.gameObject.SetActive(false);
            moneyLabel2.gameObject.SetActive(false);
            lblCost.gameObject.SetActive(false);

            lblContinuousClick.text = LanUtil.getValue(110959);
            lblContinuousClick.fontSize = 30;
            lblContinuousClick.gameObject.SetActive(true);
            lblContinuousClick.transform.localPosition = new Vector3(-70, -398);
            btnUpgrade.gameObject.SetActive(false);                        
            autoUseBox.gameObject.SetActive(false);

            // At max level the bar is shown full, from progress_upper alone.
            bar.setMax(msg.progress_upper);
            bar.setValue(msg.progress_upper);
            bar.setText(msg.progress_upper + "/" + msg.progress_upper);
        }

        //set star
        int count = msg.spoor_lv % 10;
        // Below max, the first count stars are lit, so spoor_lv 23 lights 3 and spoor_lv 30 lights
        // none. At max level all stars are lit.
        for (int i = 0; i < starList.Count; i++)
        {
            if (msg.spoor_lv < MAX_LVL)
            {
                if (i < count)
                    starList[i].spriteName = "petSoulStar3";
                else
                    starList[i].spriteName = "petSoulStar0";
            }
            else
            {
                starList[i].spriteName = "petSoulStar3";
            }
        }

        //set starmove
        if (isUpgrade && msg.spoor_lv > lastLvl)
        {
            // A count of 0 means a tier of ten was just completed, so the animation starts from
            // the tenth star. For example, spoor_lv 30 maps to starList[9]. The animation runs
            // only when isUpgrade is set and the level rose above lastLvl, which starts at 0.
            if (msg.spoor_lv == MAX_LVL || count == 0) count = 10;
            starEffect.transform.localPosition = starList[count - 1].transform.localPosition;
            starEffect.gameObject.SetActive(true);
            iTween.MoveTo(starEffect.gameObject, iTween.Hash("position", new Vector3(-675, -255, 0), "time", 0.4f, "islocal", true));
            // Hides the effect 0.5 s later, just after the 0.4 s tween ends.
            Invoke("disableStar", 0.5f);
        }
        lastLvl = msg.spoor_lv;

        //set prop
        if (msg.spoor_lv < MAX_LVL)
        {
            lblProp.text = getPropText(getPropDic(msg.spoor_lv));
            lblProp.transform.localPosition = new Vector3(6, -170);
            // The next-level text shows per-attribute differences, drawn in green with "+"
            // prefixes.
            lblNextProp.text = getPropText(getUpgradeProp(),false);
            lblNextProp.transform.localPosition = new Vector3(33, -170);
        }
        else
        {
            lblProp.text = getPropText(getPropDic(msg.spoor_lv));
            lblProp.transform.localPosition = new Vector3(44, -170);
            lblNextProp.text = "";
        }
        setArrowsVisible(msg.spoor_lv < MAX_LVL);

        //set force
        lblForce.text = getForce(getPropDic(msg.spoor_lv)).ToString();
    }

    UIEffect starEffect;
    private void disableStar()
    {
        starEffect.gameObject.SetActive(false);
    }

    public static int MAX_LVL;
    private int lastLvl;

    private void setArrowsVisible(bool visible)
    {
        foreach (var item in upArrowList)
        {
            item.gameObject.SetActive(visible);
        }
    }

    /// <summary>
    /// force = attack + defence + health/50 + 2·hit + 2·dodge + crit + toughness + attack·damage +
    /// 2·defence·reduction, then doubled and truncated. Example: attack 100, defence 50, health
    /// 1000, everything else and both player factors 0, gives 170, which becomes 340. Speed is not
    /// used.
    /// </summary>
    private int getForce(Dictionary<string, int> proDic)
    {
        double force = 0;
        force += proDic["attack"] + proDic["defence"] + proDic["health"] / 50f
            + proDic["hit"] * 2 + proDic["dodge"] * 2 + proDic["crit"] + proDic["toughness"]
            + proDic["attack"]*PlayerData.getInstance().data.damage
            + proDic["defence"]*2*PlayerData.getInstance().data.reduction;
        force *= 2;
        return (int)force;
    }

    /// <summary>
    /// getPropDic reads every key in this list; getPropText shows all of them except speed.
    /// </summary>
    List<string> propStringList = new List<string>() { "attack", "health", "defence", "crit", "hit", "dodge", "toughness","speed"};

    private Dictionary<string, int> getUpgradeProp()
    {
        Dictionary<string, int> dic = new Dictionary<string, int>();
        foreach (var item in propStringList)
        {
            // Each entry is the next level's value minus the current level's value, both read
            // through getPropDic.
            dic.Add(item, getPropDic(data.spoor_lv + 1)[item] - getPropDic(data.spoor_lv)[item]);
        }
        return dic;
    }

    private Dictionary<string, int> getPropDic(int lvl)
    {        
        Dictionary<string, int> dic = new Dictionary<string, int>();
        foreach (var item in propStringList)
        {
            // Reads "spoor_property.attr.<key>.<lvl>" for each key.
            int value = JsonUtil.getInt(SpoorUtil.getConfig(), "spoor_property.attr." + item + "." + lvl);
            dic.Add(item,value);
        }
        return dic;
    }

    private string getPropText(Dictionary<string, int> propList,bool need=true)
    {
        // With need true, each line gets its label from propText. With need false, the text opens
        // with the NGUI colour tag "[00ff00]", each value gets a "+" prefix, and "[-]" closes the
        // colour. The order is health, attack, defence, crit, toughness, hit, dodge.
        return LanUtil.StringProfile(need ?"":"[00ff00]", propText(2, need), propList["health"].ToString(), "\n", propText(3, need), propList["attack"].ToString(), "\n", propText(4, need),
            propList["defence"].ToString(), "\n", propText(5, need), propList["crit"].ToString(), "\n", propText(6, need), propList["toughness"].ToString(), "\n",
            propText(7,need), propList["hit"].ToString(),"\n", propText(8,need), propList["dodge"].ToString(),"[-]");
    }

    private string propText(int index,bool need)
    {
        // Indexes 2 to 8 produce the keys "104902" through "104908".
        return need ? LanUtil.getValue("10490" + index) : "+";
    }
}

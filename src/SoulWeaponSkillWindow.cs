/*
 * Popup for viewing and upgrading one soul-weapon skill, picked by index into
 * SoulWeaponSkillUtil.SkillIDList. showWindow stores index and active, which initUI and setData
 * read, then shows the window. initUI builds the static layout and sends "sSoulWeaponSkillInfo"
 * for the chosen skill. A Proto51403404 passed to setData fills levels, descriptions and cost,
 * while locked skills get a level-1 preview from setOriData. The upgrade button sends
 * "sSoulWeaponSkillUpgrade", and destroy cleans sprites, clears the singleton and sends
 * "sSoulWeaponInfo" and "sSoulWeaponShowModel".
 */
using Proto;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class SoulWeaponSkillWindow : Window {

    /// <summary>
    /// Atlas sprites made in setData for locked skills; destroy calls Clean on each.
    /// </summary>
    List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
    #region UI
    UILabel lblCurrLvl;
    UILabel lblNextLvl;
    UILabel lblCost;
    UILabel lblDesc;
    UILabel lblDesc1;
    UILabel lblDisable;
    Button btnUpgrade;
    UILabel skillName;
    UILabel skillName1;
    UIAtlasSimpleBg skillUnlockLevel;
    BoxCollider bc;
    #endregion
    bool isCreate = false;
    /// <summary>
    /// Whether the skill is unlocked; it decides whether the cost line and upgrade button show and
    /// whether the badge image is added.
    /// </summary>
    bool active = false;
    int index;
    protected override void OnStart() {
        initUI();
    }

    void initUI() {
        setSize(615, 350);
        setBGStyle("defaultBaseboard7");
        UISprite titleBg = UICreate.createUISprite(content, "titleBg2", 321, 26);
        titleBg.SetDimensions(314, 33);

        UISprite skillBoard = UICreate.createUISprite(content, "defaultBaseboard2", 306, -110);
        skillBoard.SetDimensions(586, 222);

        UILabel label = UICreate.createLabel(content, "技能升级", 252, 24, 100, 30);
        label.fontSize = 28;
        label.depth = 1;

        // Both name labels show the same skill name, one above each description box; setData sets
        // them again.
        skillName = UICreate.createLabel(content, SoulWeaponSkillUtil.getSkillName(SoulWeaponSkillUtil.SkillIDList[index]), 85, -27, 100, 30);
        skillName.fontSize = 20;
        skillName.depth = 2;
        skillName.name = "skillname";
        skillName.overflowMethod = UILabel.Overflow.ResizeFreely;

        skillName1 = UICreate.createLabel(content, SoulWeaponSkillUtil.getSkillName(SoulWeaponSkillUtil.SkillIDList[index]), 405, -27, 100, 30);
        skillName1.fontSize = 20;
        skillName1.depth = 2;
        skillName1.name = "skillname1";
        skillName1.overflowMethod = UILabel.Overflow.ResizeFreely;

        UISprite boardl = UICreate.createUISprite(content, "defaultBaseboard6", 137, -111);
        boardl.SetDimensions(227, 127);
        boardl.depth = 1;

        UISprite boardr = UICreate.createUISprite(content, "defaultBaseboard6", 475, -111);
        boardr.SetDimensions(227, 127);
        boardr.depth = 1;

        UISprite titleBg1 = UICreate.createUISprite(content, "titleBg2", 305, -25);
        titleBg1.SetDimensions(534, 33);
        titleBg1.depth = 1;

        UISprite arrow = UICreate.createUISprite(content, "rightArrow", 307, -110);
        arrow.depth = 1;
        arrow.SetDimensions(100, 57);

        {
            lblCurrLvl = UICreate.createLabel(content, "", 170, -27, 100, 30);
            lblCurrLvl.depth = 2;
            lblCurrLvl.name = "lblCurrLvl";
            lblCurrLvl.color = Color.green;
            lblCurrLvl.effectStyle = UILabel.Effect.None;

            lblNextLvl = UICreate.createLabel(content, "", 490, -27, 100, 30);
            lblNextLvl.depth = 2;
            lblNextLvl.name = "lblNextLvl";
            lblNextLvl.color = Color.green;
            lblNextLvl.effectStyle = UILabel.Effect.None;
        }

        btnUpgrade = UICreate.createButton(content, "提升", 307, -258, 125, 60, 24);
        btnUpgrade.setSize(125, 58);
        btnUpgrade.FontSize = 28;
        btnUpgrade.onClick = upgrade;

        lblCost = UICreate.createLabel(content, "", 164, -200, 100, 30);
        lblCost.depth = 2;
        lblCost.name = "lblCost";

        bc = lblCost.gameObject.AddComponent<BoxCollider>();
        UIEventListener.Get(bc.gameObject).onClick = ClickDetail;
        // Collider geometry is set half a second later; Invoke looks the method up by name, so
        // renaming setBoxCollider stops it without an error.
        Invoke("setBoxCollider", 0.5f);


        lblDesc = UICreate.createLabel(content, "", 26, -110, 100, 30);
        lblDesc.name = "lblDesc";
        lblDesc.depth = 3;
        lblDesc.overflowMethod = UILabel.Overflow.ClampContent;
        lblDesc.SetDimensions(227, 127);
        lblDesc.effectStyle = UILabel.Effect.None;
        lblDesc.spacingY = 5;

        lblDesc1 = UICreate.createLabel(content, "", 364, -110, 100, 30);
        lblDesc1.name = "lblDesc1";
        lblDesc1.depth = 3;
        lblDesc1.overflowMethod = UILabel.Overflow.ClampContent;
        lblDesc1.SetDimensions(227, 127);
        lblDesc1.effectStyle = UILabel.Effect.None;
        lblDesc1.spacingY = 5;

        AppFacade.getInstance().SendNotification("sSoulWeaponSkillInfo", SoulWeaponSkillUtil.SkillIDList[index]);

        // Locked skills get level-1 data after 0.1 s, so the preview fills without any reply;
        // Invoke again goes by method name.
        if (!active)
            Invoke("setOriData", 0.1f);
    }

    void setBoxCollider() {
        bc.center = new Vector3(100, 0);
        bc.size = new Vector3(120, 40);
    }

    void ClickDetail(GameObject go) {
        ToolVO vo = new ToolVO();
        // Opens detail for item 201300022, the same material whose cost lblCost shows.
        vo = MoreUtil.PackVo("201300022");
        vo.packType = 4;
        ItemDetailUtil.openDetail(12, vo);
    }

    //升级
    void upgrade(GameObject go) {
        AppFacade.getInstance().SendNotification("sSoulWeaponSkillUpgrade", SoulWeaponSkillUtil.SkillIDList[index]);
    }

    void setOriData() {
        // cost_item keeps its default, and is_max_level 0 makes setData show levels 1 and 2.
        Proto51403404 msg = new Proto51403404();
        msg.is_max_level = 0;
        msg.skill_level = 1;
        msg.is_max_level = 0;
        setData(msg);
    }


    //进入UI的时候从魂力面板中传来  星技能等级   心是否是满级  技能满级显示   需要消耗的消耗品  
    internal void setData(Proto51403404 msg) {
        // Description entries are zero-based, so level n reads detail n-1. Example: skill_level 3,
        // not max, shows Lv.3 to Lv.4 with detail 2 in yellow on the left and detail 3 in green on
        // the right; at max both sides show Lv.3 and detail 2.
        this.skillName.text = SoulWeaponSkillUtil.getSkillName(SoulWeaponSkillUtil.SkillIDList[index]);
        this.skillName1.text = SoulWeaponSkillUtil.getSkillName(SoulWeaponSkillUtil.SkillIDList[index]);
        this.lblCurrLvl.text = "Lv." + msg.skill_level;
        if (msg.is_max_level == 0) {
            this.lblNextLvl.text = "Lv." + (msg.skill_level + 1);
        }
        else {
            this.lblNextLvl.text = "Lv." + msg.skill_level;
        }
        this.lblDesc.text = SoulWeaponSkillUtil.getSkillDesc(SoulWeaponSkillUtil.SkillIDList[index], msg.skill_level - 1, true);
        if (msg.is_max_level == 0) {
            this.lblDesc1.text = SoulWeaponSkillUtil.getSkillDesc(SoulWeaponSkillUtil.SkillIDList[index], msg.skill_level, false);
        }
        else {
            this.lblDesc1.text = SoulWeaponSkillUtil.getSkillDesc(SoulWeaponSkillUtil.SkillIDList[index], msg.skill_level - 1, true);
        }

        int costProps = msg.cost_item;

        // At max level the cost text is replaced and moved lower, and its collider is disabled so
        // the label no longer opens item detail.
        if (msg.is_max_level == 0)
            this.lblCost.text = LanUtil.StringProfile(LanUtil.getValue(110391), ToolUtil.makeMaterialString("201300022", costProps, this.lblCost, 2, true));
        else {
            this.lblCost.text = "[00ff00]已达最高级[-]";
            this.lblCost.fontSize = 30;
            this.lblCost.transform.localPosition = new Vector3(233, -250);
            this.bc.enabled = false;
        }
        // Locked skills hide both cost and button; unlocked ones show the button only below max
        // level.
        lblCost.gameObject.SetActive(active);
        this.btnUpgrade.gameObject.SetActive(active && msg.is_max_level == 0);

        if (!active) {
            // This badge sits where the upgrade button would be and is kept in cleanList so that
            // destroy frees it.
            var headAB = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("soulweapon", "lbl" + (index + 1), "uiatlas"), 307, -250);
            headAB.depth = 2;
            cleanList.Add(headAB);
        }

    }

    /// <summary>
    /// Clearing instance lets the next getInstance build a fresh GameObject; "sSoulWeaponShowModel"
    /// true counters the false that Skill.openSkillPanel sends before opening this window.
    /// </summary>
    public override void destroy() {

        for (int i = 0; i < cleanList.Count; i++) {
            cleanList[i].Clean();
        }
        cleanList.Clear();


        base.destroy();
        instance = null;

        AppFacade.getInstance().SendNotification("sSoulWeaponInfo");
        AppFacade.getInstance().SendNotification("sSoulWeaponShowModel", true);

    }

    #region 公共部分
    public void showWindow(int index, bool active) {
        this.index = index;
        this.active = active;
        base.show();
    }
    static SoulWeaponSkillWindow instance;
    /// <summary>
    /// Created on first call as a new GameObject carrying this component.
    /// </summary>
    public static SoulWeaponSkillWindow getInstance() {
        if (instance == null) {
            GameObject go = new GameObject();
            instance = go.AddComponent<SoulWeaponSkillWindow>();
            go.name = "SoulWeaponSkillWindow";

        }
        return instance;
    }
    #endregion
}

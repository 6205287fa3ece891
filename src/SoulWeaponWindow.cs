/*
 * Main soul-weapon screen: a property panel, a weapon model view, background art and a bar of four
 * Skill icons, one per id in SoulWeaponSkillUtil.SkillIDList. On start it builds the layout, sends
 * "sSoulWeaponInfo" and registers a SoulWeaponMediator built over itself. A Proto51403401 passed
 * to setData is kept in the static data field and drives the panel, model, level text, icon
 * activation and tip badges. setSkillData forwards skill details to the SoulWeaponSkillWindow
 * singleton, and showCritTips queues staggered crit popups.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;

public class SoulWeaponWindow : Window {
    #region ui properties
    List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
    List<UIAtlasSimpleBg> skillActiveLblList = new List<UIAtlasSimpleBg>();
    SimpleBg bg;
    /// <summary>
    /// This is an instance field, not a static one; it points at this window only once OnStart has
    /// run.
    /// </summary>
    public SoulWeaponWindow instance;
    /// <summary>
    /// -1 means no message has arrived yet; setData compares against it to tell the property panel
    /// whether the level changed.
    /// </summary>
    private int lastLvl = -1;
    UIAtlasSimpleBg num1;
    UIAtlasSimpleBg num2;

    List<Skill> skillList = new List<Skill>();
    List<int> skillIdList;

    SoulWeaponPropertyPanel swProPanel;
    SoulWeaponModel swModel;
    #endregion

    /// <summary>
    /// Static, so the latest message outlives this window; setSkillState, setLevel and
    /// refreshHeartSkillTips read it.
    /// </summary>
    public static Proto51403401 data;
    protected override void OnStart() {
        instance = this;
        initUI();
        AppFacade.getInstance().SendNotification("sSoulWeaponInfo");
        AppFacade.getInstance().RegisterMediator(new SoulWeaponMediator(this));
        this.setSize(974, 535);
    }

    #region UI操作
    void initUI() {
        swProPanel = UICreate.create<SoulWeaponPropertyPanel>(this.content, 830, -25);
        swProPanel.name = "soulweaponPropertyPanel";

        swModel = UICreate.create<SoulWeaponModel>(this.content, 0, 0);
        swModel.name = "soulweaponModel";
        swModel.SetWindowInstance(this);

        bg = UICreate.createSimpleBg(imageContain, UrlManager.GetImagesPath("soulweapon/sw_bg.png"), 499, -325);


        UIAtlasSimpleBg boder = UICreate.createUIAtlasSimpleBg(bg.gameObject, UrlManager.ModuleAtlasPath("heart", "frame", "uiatlas"), 0, 0, 943, 471);
        boder.depth = 1;
        cleanList.Add(boder);

        UIAtlasSimpleBg promoteBg = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("masterpiece", "promoteBg", "uiatlas"), 828, -276, 278, 466);
        promoteBg.depth = 1;
        cleanList.Add(promoteBg);

        UIAtlasSimpleBg skillblb = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("heart", "skill_bb", "uiatlas"), 410, -455);
        skillblb.setSize(525, 102);
        skillblb.depth = 1;
        cleanList.Add(skillblb);

        UIAtlasSimpleBg linebg = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("masterpiece", "bb", "uiatlas"), 160, -263);
        linebg.depth = 1;
        linebg.setSize(36, 104);
        cleanList.Add(linebg);

        // Icons sit 120 apart at x -180, -60, 60 and 180; slot i gets SkillIDList[i] and starts
        // locked.
        for (int i = 0; i < 4; i++) {
            Skill skill = new Skill(skillblb.gameObject, -180 + i * 120, i, SoulWeaponSkillUtil.SkillIDList[i]);
            skill.setActive(false);
            skillList.Add(skill);
        }

    }
    void setArrowEnable() {
    }
    public override void destroy() {
        foreach (var item in cleanList)
            item.Clean();
        cleanList.Clear();

        foreach (var item in skillList)
            item.dispose();
        skillList.Clear();
        AppFacade.getInstance().RemoveMediator(SoulWeaponMediator.NAME);
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("masterpiece", "uiatlas"));
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("heart", "uiatlas"));
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("soulweapon", "uiatlas"));
        // critCount is static, and the pending showCrit coroutines stop with this object, so their
        // decrements never run; resetting here keeps the next window's crits from starting late.
        critCount = 0;
        base.destroy();
    }
    #endregion

    #region 写信息
    internal void setData(Proto51403401 msg) {
        data = msg;
        // True only when an earlier level exists and differs: a first message gives false, 5 then
        // 6 gives true, 6 then 6 gives false.
        bool isCreate = lastLvl != data.level && lastLvl != -1;
        swProPanel.setData(data, isCreate);
        this.lastLvl = data.level;

        swModel.loadModel(0);
        swModel.setText();
        setLevel();
        setArrowEnable();
        setSkillState();
        refreshHeartSkillTips();

        // skillList is indexed directly, so skill_level_list must hold at most four entries.
        for (int i = 0; i < data.skill_level_list.Count; i++) {
            skillList[i].setSkillLvl(data.skill_level_list[i]);
        }
    }

    /// <summary>
    /// Every icon is first reset to locked, then each id in skill_list unlocks the icon with that
    /// id; ids that match no icon are ignored and duplicates change nothing.
    /// </summary>
    void setSkillState() {
        //首先设置四个技能都为未激活
        for (int i = 0; i < skillList.Count; i++) {
            skillList[i].setActive(false);
        }
        //设置取得的技能为激活状态
        for (int i = 0; i < data.skill_list.Count; i++) {
            foreach (Skill item in skillList) {
                if (item.skillId == data.skill_list[i]) {
                    item.setActive(true);
                }
            }
        }
    }

    void setLevel() {
        this.swModel.lvLabel.text = SoulWeaponSkillUtil.getLvlString(data.level);
    }

    internal void setSkillData(Proto51403404 msg) {
        SoulWeaponSkillWindow.getInstance().setData(msg);

    }

    internal void setSoulWeaponModelActive(bool obj) {
        // Only a false value does anything, destroying the model's weapon object.
        if (!obj && swModel != null && swModel.souleweapon != null) {

            GameObject.Destroy(swModel.souleweapon.gameObject);

        }
    }
    #endregion

    #region 刷新提升后的信息
    internal void upgradeSkill() {
        swProPanel.rUpgrade();
    }

    /// <summary>
    /// Pairs skill_level_list[i] with skill_list[i] by position, so skill_list must be at least as
    /// long as the levels walked. A skill's tip is forced off when its level is 30 and the bag
    /// holds no item 201300022; level 30 with 2 items still lets the tip show.
    /// </summary>
    internal void refreshHeartSkillTips() {
        for (int i = 0; i < data.skill_level_list.Count && i < skillList.Count; i++) {
            int maxLvl = 30;
            int copy = PackListUtil.getInstance().getVoInBag("201300022").counts;
            for (int j = 0; j < skillList.Count; j++) {
                if (skillList[j].skillId == data.skill_list[i]) {
                    skillList[j].showTips(data.skill_level_list[i] == maxLvl && copy == 0);
                    break;
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Static count of crits still queued, so each new crit waits 0.2 s longer per queued one.
    /// </summary>
    public static int critCount = 0;
    /// <summary>
    /// The coroutine runs to its first yield before critCount is raised, so the wait uses the count
    /// before this crit: with earlier ones pending, the first crit waits 0 s, the second 0.2 s and
    /// the third 0.4 s.
    /// </summary>
    internal void showCritTips(Proto81400110 msg) {
        StartCoroutine(showCrit(msg));
        critCount++;
    }
    IEnumerator showCrit(Proto81400110 msg) {
        yield return new WaitForSeconds(0.2f * critCount);
        GodRingCrit go = UICreate.create<GodRingCrit>(content, 0, 0).GetComponent<GodRingCrit>();
        go.init(msg);
        // Keeps this crit counted for 0.2 s after it appears, so the next queued popup stays
        // spaced behind it.
        yield return new WaitForSeconds(0.2f);
        critCount--;
    }

    #region 技能图标类
    //技能图标类
    public class Skill {
        #region ui属性
        /// <summary>
        /// Each Skill owns one slot of the skill bar; its three atlas sprites are listed here for
        /// dispose.
        /// </summary>
        List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
        int index;
        public int skillId;
        UIAtlasSimpleBg skill;
        UIAtlasSimpleBg lbl;
        UILabel name;
        bool active;
        UISprite tipsSprite;
        UILabel lblSkillInfo;
        #endregion

        /// <summary>
        /// Builds the clickable grid frame, an icon whose image setActive fills in, a locked badge,
        /// a name label shown only when unlocked, and an info label.
        /// </summary>
        public Skill(GameObject p, int x, int index, int skillId) {
            this.index = index;
            this.skillId = skillId;
            UIAtlasSimpleBg ab = UICreate.createUIAtlasSimpleBg(p.gameObject, UrlManager.ModuleAtlasPath("heart", "skill_grid", "uiatlas"), x, 7);
            ab.depth = 2;
            cleanList.Add(ab);

            BoxCollider bc = ab.gameObject.AddComponent<BoxCollider>();
            bc.size = new Vector3(ab.width, ab.height);
            UIEventListener.Get(bc.gameObject).onClick = openSkillPanel;

            skill = UICreate.createUIAtlasSimpleBg(ab.gameObject, "", 0, 0);
            skill.depth = 3;
            cleanList.Add(skill);

            lbl = UICreate.createUIAtlasSimpleBg(ab.gameObject, UrlManager.ModuleAtlasPath("soulweapon", "lbl" + (index + 1), "uiatlas"), 0, -44);
            lbl.depth = 2;
            cleanList.Add(lbl);

            name = UICreate.createLabel(ab.gameObject, SoulWeaponSkillUtil.getSkillName(skillId), 0, 0, 100, 30);
            name.fontSize = 20;
            name.depth = 2;
            name.name = "skillname";
            name.pivot = UIWidget.Pivot.Center;
            name.overflowMethod = UILabel.Overflow.ResizeFreely;
            name.transform.localPosition = new Vector3(0, -45);
            name.gameObject.SetActive(false);

            lblSkillInfo = UICreate.createLabel(ab.gameObject, "", 0, 0, 100, 30);
            lblSkillInfo.name = "lblSkillInfo";
            lblSkillInfo.pivot = UIWidget.Pivot.Bottom;
            lblSkillInfo.transform.localPosition = new Vector3(0, -35);
            lblSkillInfo.fontSize = 18;
            lblSkillInfo.overflowMethod = UILabel.Overflow.ResizeHeight;
            lblSkillInfo.SetDimensions(200, 50);
        }

        public void setSkillLvl(int lvl) {
        }

        /// <summary>
        /// Hides the main model first; the skill window's destroy later sends
        /// "sSoulWeaponShowModel" true.
        /// </summary>
        private void openSkillPanel(GameObject go) {
            AppFacade.getInstance().SendNotification("sSoulWeaponShowModel", false);
            SoulWeaponSkillWindow.getInstance().showWindow(index, active);
        }

        public void dispose() {
            foreach (var item in cleanList)
                item.Clean();
            cleanList.Clear();

        }
        /// <summary>
        /// Slot index 1 gives "s2" when unlocked and "s2g" when locked; unlocked shows the name and
        /// hides the badge.
        /// </summary>
        public void setActive(bool active) {
            this.active = active;
            string skillStr = "s" + (index + 1) + (active ? "" : "g");

            skill.Url = UrlManager.ModuleAtlasPath("soulweapon", skillStr, "uiatlas");

            lbl.gameObject.SetActive(!active);
            name.gameObject.SetActive(active);
        }

        /// <summary>
        /// The tip id is 1067 plus the slot index, so 1067 to 1070. The badge sprite is created
        /// once, reused while the tip should show, and destroyed when it should not.
        /// </summary>
        internal void showTips(bool isMaxLvl) {
            int id = 1067 + index;
            bool b = TipsIconVo.tipsStatue[id] != 0 && !isMaxLvl;
            if (b) {
                if (tipsSprite == null) {
                    tipsSprite = UICreate.createUISprite(skill.gameObject, "tipsIcon", 21, 20);
                    tipsSprite.name = "tipsSprite";
                    tipsSprite.depth = 3;
                    tipsSprite.SetDimensions(15, 15);
                }
            }
            else {
                if (tipsSprite != null) {
                    UnityEngine.Object.Destroy(tipsSprite.gameObject);
                    tipsSprite = null;
                }
            }
        }
    }
    #endregion
}

/*
 * Singleton popup that shows one of four heart skills at its current and next level. showWindow
 * stores the skill index and active flag before show, so OnStart can build widgets and request
 * that skill's info with "sHeartSkillInfo"; when not active, placeholder level-1 data fills the
 * window 0.1 s later. setData fills labels from a skill message, upgrade requests a skill upgrade,
 * and destroy cleans atlases and asks for heart info again.
 */
using AssemblyCSharp;
using System.Collections.Generic;
using UnityEngine;

public class HeartSkillWindow : Window
{
    /// <summary>
    /// Created lazily by getInstance on a new GameObject named "HeartSkillWindow".
    /// </summary>
    private static HeartSkillWindow instance;
    private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
    private UILabel lblCurrLvl, lblNextLvl, lblCost, lblDesc, lblDesc1, lblDisable;
    private Button btnUpgrade;
    private UIAtlasSimpleBg skillName, skillName1, skillUnlockLevel;
    private BoxCollider bc;
    private bool isCreate = false;
    /// <summary>
    /// When false, setData hides the cost and upgrade button and adds a tip atlas in their place.
    /// </summary>
    private bool active = false;
    /// <summary>
    /// Zero-based index into skillIdList; setData also uses index+1 in sprite names such as
    /// "s1_name".
    /// </summary>
    private int index;
    private List<int> skillIdList = new List<int> { 420000021, 420000022, 420000023, 420000024 };

    protected override void OnStart()
    {
        initUI();
    }

    private void initUI()
    {
        setSize(615, 350);
        setBGStyle("defaultBaseboard7");
        UISprite title = UICreate.createUISprite(content, "titleBg2", 321, 26, null, null, 0);
        title.SetDimensions(314, 33);
        UISprite windowBg = UICreate.createUISprite(content, "defaultBaseboard2", 306, -110, null, null, 0);
        windowBg.SetDimensions(586, 222);

        UILabel titleLabel = UICreate.createLabel(content, "技能升级", 252, 24, 100, 30, 20);
        titleLabel.fontSize = 28;
        titleLabel.depth = 1;

        skillName = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("heart", "s1_name", "uiatlas"), 125, -25, 1, 1);
        skillName.depth = 3;
        cleanList.Add(skillName);
        skillName1 = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("heart", "s1_name", "uiatlas"), 445, -25, 1, 1);
        skillName1.depth = 3;
        cleanList.Add(skillName1);

        UISprite frame = UICreate.createUISprite(content, "defaultBaseboard6", 137, -111, null, null, 0);
        frame.SetDimensions(227, 127);
        frame.depth = 1;
        UISprite frame1 = UICreate.createUISprite(content, "defaultBaseboard6", 475, -111, null, null, 0);
        frame1.SetDimensions(227, 127);
        frame1.depth = 1;

        UISprite tab = UICreate.createUISprite(content, "titleBg2", 305, -25, null, null, 0);
        tab.SetDimensions(534, 33);
        tab.depth = 1;

        UISprite arrow = UICreate.createUISprite(content, "rightArrow", 307, -110);
        arrow.depth = 1;
        arrow.SetDimensions(100, 57);

        lblCurrLvl = UICreate.createLabel(content, "", 170, -27, 100, 30, 20);
        lblCurrLvl.depth = 2;
        lblCurrLvl.name = "lblCurrLvl";
        lblCurrLvl.color = Color.green;
        lblCurrLvl.effectStyle = UILabel.Effect.None;

        lblNextLvl = UICreate.createLabel(content, "", 490, -27, 100, 30, 20);
        lblNextLvl.depth = 2;
        lblNextLvl.name = "lblNextLvl";
        lblNextLvl.color = Color.green;
        lblNextLvl.effectStyle = UILabel.Effect.None;

        btnUpgrade = UICreate.createButton(content, "提升", 307, -258, 125, 60, 24);
        btnUpgrade.setSize(125, 58);
        btnUpgrade.FontSize = 28;
        btnUpgrade.onClick = upgrade;

        lblCost = UICreate.createLabel(content, "", 164, -200, 100, 30, 20);
        lblCost.depth = 2;
        lblCost.name = "lblCost";
        bc = lblCost.gameObject.AddComponent<BoxCollider>();
        UIEventListener.Get(bc.gameObject).onClick = ClickDetail;

        // Collider size and center are applied 0.5 s after creation rather than here.
        Invoke("setBoxCollider", 0.5f);

        lblDesc = UICreate.createLabel(content, "", 26, -110, 100, 30, 20);
        lblDesc.name = "lblDesc";
        lblDesc.depth = 3;
        lblDesc.overflowMethod = UILabel.Overflow.ResizeHeight;
        lblDesc.SetDimensions(227, 127);
        lblDesc.effectStyle = UILabel.Effect.None;
        lblDesc.spacingY = 5;

        lblDesc1 = UICreate.createLabel(content, "", 364, -110, 100, 30, 20);
        lblDesc1.name = "lblDesc1";
        lblDesc1.depth = 3;
        lblDesc1.overflowMethod = UILabel.Overflow.ResizeHeight;
        lblDesc1.SetDimensions(227, 127);
        lblDesc1.effectStyle = UILabel.Effect.None;
        lblDesc1.spacingY = 5;

        // Asks for info on the selected skill, so index must be set by showWindow before show.
        AppFacade.getInstance().SendNotification("sHeartSkillInfo", skillIdList[index]);
        // Without active, placeholder data (level 1, not max) is shown after 0.1 s.
        if (active == false)
            Invoke("setOriData", 0.1f);
    }

    private void setBoxCollider()
    {
        bc.center = new Vector3(100, 0, 0);
        bc.size = new Vector3(120, 40, 0);
    }

    private void ClickDetail(GameObject go)
    {
        ToolVO t = new ToolVO();
        t = MoreUtil.PackVo("201300015");
        t.packType = 4;
        ItemDetailUtil.openDetail(12, t);
    }

    private void upgrade(GameObject go)
    {
        // Sends the skill upgrade, then a heart info refresh.
        AppFacade.getInstance().SendNotification("sUpgradeHeartSkill", skillIdList[index]);
        AppFacade.getInstance().SendNotification("sHeartInfo");
    }

    private void setOriData()
    {
        Proto.Proto51403102 pro = new Proto.Proto51403102();
        pro.is_max_level = 0;
        pro.skill_level = 1;
        pro.is_max_level = 0;
        setData(pro);
    }

    internal void setData(Proto.Proto51403102 msg)
    {
        skillName.spriteName = "s" + (index + 1) + "_name";
        skillName1.spriteName = "s" + (index + 1) + "_name";
        lblCurrLvl.text = "Lv." + msg.skill_level;
        // At max level the next column repeats the current level and description.
        if (msg.is_max_level == 0)
            lblNextLvl.text = "Lv." + (msg.skill_level + 1);
        else
            lblNextLvl.text = "Lv." + (msg.skill_level);
        // Description levels are zero-based: skill_level 3 reads detail 2 for current and detail 3
        // for next.
        lblDesc.text = HeartUtil.getSkillDesc(skillIdList[index], msg.skill_level - 1, true);
        if (msg.is_max_level == 0)
            lblDesc1.text = HeartUtil.getSkillDesc(skillIdList[index], msg.skill_level, false);
        else
            lblDesc1.text = HeartUtil.getSkillDesc(skillIdList[index], msg.skill_level - 1, true);
        int gold = msg.cost_item;
        if (msg.is_max_level == 0)
            lblCost.text = LanUtil.StringProfile(new string[] {
            LanUtil.getValue(110391), ToolUtil.makeMaterialString("201300015", gold, lblCost, 2, true)});
        else
        {

            // At max level the cost label becomes a message, moves under the arrow and stops
            // taking clicks.
            lblCost.text = "[00ff00]已达最高级[-]";
            lblCost.fontSize = 30;
            lblCost.transform.localPosition = new Vector3(233, -250);
            bc.enabled = false;
        }
        lblCost.gameObject.SetActive(active);
        // The button shows only when active and not at max level.
        btnUpgrade.gameObject.SetActive(active && msg.is_max_level == 0);

        if (!active)
        {
            // Tip atlas "lbl<index+1>" is created on each inactive setData call and registered for
            // cleanup.
            UIAtlasSimpleBg tipLabel = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("heart", "lbl" + (index + 1), "uiatlas"), 307, -250, 1, 1);
            tipLabel.depth = 2;
            cleanList.Add(tipLabel);
        }
    }

    public override void destroy()
    {
        for (int i = 0; i < cleanList.Count; i++)
        {
            cleanList[i].Clean();
        }
        cleanList.Clear();
        base.destroy();
        // Asks for heart info once the window is gone.
        AppFacade.getInstance().SendNotification("sHeartInfo");
    }



    /// <summary>
    /// index and active must be stored before show because OnStart and setData read them.
    /// </summary>
    public void showWindow(int index, bool active)
    {
        this.index = index;
        this.active = active;
        show();
    }

    public static HeartSkillWindow getInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject();
            instance = go.AddComponent<HeartSkillWindow>();
            go.name = "HeartSkillWindow";
        }
        return instance;
    }

}

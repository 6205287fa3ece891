/*
 * One soul-skill slot in the window. Start draws the icon (gray while the artifact level is below
 * unLockLvl), the grid, an unlock-level image while locked, and a click collider. skillId and
 * unLockLvl must be set before Start runs, which MasterpieceSoulWindow does right after creating
 * the slot. Clicking moves a highlight frame shared by all slots onto this one and sends a
 * selection notification. The window calls refresh and ShowTips to update the lock image and the
 * tip icon.
 */
using Proto;
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class MasterpieceSoulSkill : MonoBehaviour
{
    private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
    /// <summary>
    /// Static, so every slot shares one frame. The first slot to start creates it under itself and
    /// select reparents it, so only one slot is highlighted at a time. Unity treats a destroyed
    /// object as null, so a frame destroyed along with an earlier window gets recreated.
    /// </summary>
    private static UIAtlasSimpleBg selectedFrame;
    private UIAtlasSimpleBg selectFrame;
    public int skillId;
    public int unLockLvl;
    private UIAtlasSimpleBg skill;
    private UIAtlasSimpleBg skillGrid;
    private UIAtlasSimpleBg unlockLbl;
    private UISprite tipsSprite;

    // Use this for initialization
    void Start()
    {
        bool unLock = MasterpieceWindow.currAct.lvl >= unLockLvl;

        string cname = JsonUtil.getString(MasterpieceUtil.getConfig(), "skill." + skillId + ".cname");
        string suffix = unLock ? "" : "_gray";
        skill = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("masterpiece", cname + suffix, "uiatlas"), 0, 0 );
        skill.depth = 3;

        skillGrid = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("masterpiece", "skill_grid", "uiatlas"), 0, 0);
        skillGrid.depth = 1;
        if (selectedFrame == null)
        {
            selectedFrame = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("masterpiece", "selected_grid", "uiatlas"), 0, 0 );
            selectedFrame.depth = 2;
            selectedFrame.gameObject.SetActive(false);
        }

        if (!unLock)
        {
            unlockLbl = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("masterpiece", unLockLvl.ToString(), "uiatlas"), 0, -55);
            unlockLbl.depth = 1;
        }

        BoxCollider _bc = gameObject.AddComponent<BoxCollider>();
        // The collider matches the grid image, so the whole cell is clickable.
        _bc.size = new Vector3(skillGrid.width, skillGrid.height);
        UIEventListener.Get(gameObject).onClick = select;

        ShowTips();
    }

    public void select(GameObject go)
    {
        selectedFrame.transform.parent = transform;
        selectedFrame.transform.localPosition = Vector3.zero;
        selectedFrame.gameObject.SetActive(true);
        AppFacade.getInstance().SendNotification("selectMasterpieceSoulSkill", skillId);
    }
    /// <summary>
    /// 性格提升完成时激发刷新动作
    /// </summary>
    public void refresh()
    {
        // Unlock is checked against the artifact level in currAct, as in Start.
        if (MasterpieceWindow.currAct.lvl >= unLockLvl
            && unlockLbl != null)
        {
            unlockLbl.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 显示或隐藏tips
    /// </summary>
    public void ShowTips()
    {
        // The skill's record is looked up in the shared data, and a skill with no record yet is
        // treated as level 1.
        ProtoFairyAct act = null;
        for (int i = 0; i < MasterpieceWindow.data.skill_info.Count; i++)
        {
            if (skillId == MasterpieceWindow.data.skill_info[i].id)
            {
                act = MasterpieceWindow.data.skill_info[i];
                break;
            }
        }
        if (act == null)
        {
            act = new ProtoFairyAct();
            act.id = skillId;
            act.lvl = 1;
        }

        // The tip flag slot is 1070 plus the last digit of the skill id; for example, 2003 gives
        // 1073. The icon shows only while that flag is nonzero and the skill is below MAX_LVL.
        int indexInTipsStatue = 1070 + (skillId % 10);
        bool hasTips = TipsIconVo.tipsStatue[indexInTipsStatue] != 0 && act.lvl < MasterpieceSoulPropPanel.MAX_LVL;
        if (hasTips)
        {
            // The icon is created once and kept, so repeated calls do not stack icons.
            if (tipsSprite == null)
            {
                tipsSprite = UICreate.createUISprite(skill.gameObject, "tipsIcon", 32f, 32f);
                tipsSprite.name = "tipsSprite";
                tipsSprite.depth = 5;
                tipsSprite.SetDimensions(15, 15);
            }
        }
        else
        {
            if (tipsSprite != null)
            {
                GameObject.Destroy(tipsSprite.gameObject);
                tipsSprite = null;
            }
        }
    }
}

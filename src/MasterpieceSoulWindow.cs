/*
 * Soul-skill window. It builds four skill slots at fixed positions from the config, the prop panel
 * on the right and the backgrounds, then registers a mediator, which destroy removes again.
 * selected and rUpgrade keep MasterpieceWindow.data.skill_info current and pass the chosen skill's
 * record to the prop panel. On close, the parent masterpiece window is told to show its model and
 * tips again.
 */
using System.Collections.Generic;
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class MasterpieceSoulWindow : Window
{
    private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
    private MasterpieceSoulPropPanel masterpieceSoulPropPanel;
    private SimpleBg leftBg;
    private List<MasterpieceSoulSkill> skillList = new List<MasterpieceSoulSkill>();
    private UILabel lblForce;//战力
    /// <summary>
    /// Slot positions in the left area, one row per slot in config order, x then y.
    /// </summary>
    int[,] points = new int[,]{
		{460, -237},
		{460, -438},
		{192, -438},
		{192, -237}
	};

    protected override void OnStart()
    {
        initUI();
        // The mediator is registered after initUI, so the panel and slots it calls into already
        // exist.
        AppFacade.getInstance().RegisterMediator(new MasterpieceSoulMediator(this));
        setSize(974, 535);
    }
    private void initUI()
    {
        masterpieceSoulPropPanel = UICreate.create<MasterpieceSoulPropPanel>(content, 802, -24, 0);
        masterpieceSoulPropPanel.name = "MasterpieceSoulPropPanel";


        leftBg = UICreate.createSimpleBg(gameObject, UrlManager.GetImagesPath("others/MasterpieceSoulBg.png"), 506, -328);
        leftBg.depth = -1;

        var rightBg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("masterpiece", "promoteBg", "uiatlas"), 805, -328, 329, 466 );
        cleanList.Add(rightBg);

        var splitLine = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("masterpiece", "skill_bg", "uiatlas"), 325, -338 );
        splitLine.depth = 1;
        cleanList.Add(splitLine);

        var lbl_forceBg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("artifact", "force", "uiatlas"), 99, -122 );
        lbl_forceBg.depth = 1;
        cleanList.Add(lbl_forceBg);

        lblForce = UICreate.createLabel(lbl_forceBg.gameObject, "", 30, 0, 100, 30);
        lblForce.fontSize = 28;
        lblForce.spacingX = 2;

        lblForce.applyGradient = true;
        lblForce.gradientTop = new Color32(240, 232, 85, 255);
        lblForce.gradientBottom = new Color32(218, 141, 30, 255);


        lblForce.name = "lblForce";
        lblForce.depth = 1;

        List<int> unLockLvlIds = new List<int>();
        // Config slot i holds the unlock level at index 0 and the skill id at index 1; four slots
        // are read.
        for (int i = 0; i < 4; i++)
        {
            int unlockLvl = JsonUtil.getInt(MasterpieceUtil.getConfig(), "skill_id." + i + ".0");
            unLockLvlIds.Add(unlockLvl);
        }

        List<int> skillIds = new List<int>();
        for (int i = 0; i < 4; i++)
        {
            int skillId = JsonUtil.getInt(MasterpieceUtil.getConfig(), "skill_id." + i + ".1");
            skillIds.Add(skillId);
        }

        for (int i = 0; i < 4; i++)
        {
            MasterpieceSoulSkill ms = UICreate.create<MasterpieceSoulSkill>(gameObject, points[i, 0], points[i, 1]);
            ms.skillId = skillIds[i];
            ms.unLockLvl = unLockLvlIds[i];
            ms.name = "skill" + (i + 1);
            skillList.Add(ms);
        }

        // Delayed so that the slots' Start can run first, because select uses the shared frame
        // that Start creates.
        Invoke("selectTheFirst", 0.1f);

    }

    private void selectTheFirst()
    {
        skillList[0].select(null);
    }

    public override void destroy()
    {
        // The mediator is removed by its name before the base teardown runs.
        AppFacade.getInstance().RemoveMediator("MasterpieceSoulMediator");
        base.destroy();

        if (leftBg != null)
        {
            leftBg.Unload();
            leftBg = null;
        }

        if (MasterpieceWindow.instance != null)
        {
            MasterpieceWindow.instance.showModel();
            MasterpieceWindow.instance.ShowSoulTips();
            MasterpieceWindow.instance.ShowTalentTips();
        }
    }


    /// <summary>
    /// A skill with no record yet is shown as level 1. setData without isUpgrade resets auto-buy
    /// for the newly chosen skill.
    /// </summary>
    internal void selected(int skillId)
    {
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
        masterpieceSoulPropPanel.setData(act);
    }

    /// <summary>
    /// Writes the new level and progress into the existing record, or appends the record if the
    /// skill had none, so later calls to selected and ShowTips see the new values.
    /// </summary>
    internal void rUpgrade(ProtoFairyAct protoFairyAct)
    {
        bool hasContain = false;
        foreach (var item in MasterpieceWindow.data.skill_info)
        {
            if (item.id == protoFairyAct.id)
            {
                item.lvl = protoFairyAct.lvl;
                item.process = protoFairyAct.process;
                hasContain = true;
                break;
            }
        }
        if (!hasContain)
            MasterpieceWindow.data.skill_info.Add(protoFairyAct);

        // isUpgrade true keeps the auto-buy choice across repeated upgrades.
        masterpieceSoulPropPanel.setData(protoFairyAct, true);

        int count = skillList.Count;
        for (int i = 0; i < count; i++)
        {
            skillList[i].ShowTips();
        }

        // At every tenth level, for example 10 or 20, the slots recheck their lock images.
        if (protoFairyAct.lvl % 10 == 0)
        {
            foreach (var item in skillList)
            {
                item.refresh();
            }
        }
    }
}

/*
 * Main masterpiece window. On start it lays out the panel, model view and backgrounds, registers
 * MasterpieceMediator and requests sMasterPieceInfo. Received data is kept in the static data and
 * currAct fields, which MasterpieceTalent and MasterpieceUtil read. setData, rUpgrade, rWear and
 * refreshTalentDrug push changes into the panel, model and labels. Two buttons open the talent and
 * soul panels after level checks, hiding the model first, and tip icons mark them when TipsIconVo
 * reports a status.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using UnityEngine;

public class MasterpieceWindow : Window
{
    private SimpleBg bg;
    private SimpleBg frame;
    public MasterpiecePanel masterpiecePanel;
    public MasterpieceModel masterpieceModel;
    /// <summary>
    /// Static so the other masterpiece classes can read the latest server data and the shown act
    /// without holding a reference to this window.
    /// </summary>
    public static Proto51401707 data;
    public static ProtoFairyAct currAct;
    public static MasterpieceWindow instance;
    /// <summary>
    /// The atlas backgrounds collected here are cleaned in destroy.
    /// </summary>
    private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
    private UIAtlasSimpleBg btnTalent;
    private UIAtlasSimpleBg btnSoul;
    private UILabel lblQuality;
    public static bool showTalentTips = false;
    public static bool showSoulTips = false;
    private UISprite tipsSprite;
    private UISprite tipsSprite1;

    protected override void OnStart()
    {
        instance = this;
        initUI();
        // The mediator is registered before sMasterPieceInfo is sent.
        AppFacade.getInstance().RegisterMediator(new MasterpieceMediator(this));
        setSize(974, 535);
        AppFacade.getInstance().SendNotification("sMasterPieceInfo");
    }

    private void initUI()
    {
        masterpiecePanel = UICreate.create<MasterpiecePanel>(content, 830, -300 + 275, 0);
        masterpiecePanel.name = "masterpiecePanel";

        masterpieceModel = UICreate.create<MasterpieceModel>(content, 0, 0, 0);
        masterpieceModel.name = "masterpieceModel";

        frame = UICreate.createSimpleBg(imageContain, UrlManager.GetImagesPath("others/masterpiece.png"), 499, -325, 0, 0, 0);

        UIAtlasSimpleBg allowedBg = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("masterpiece", "promoteBg", "uiatlas"), 828, -276, 278, 466, 0);
        allowedBg.depth = 1;
        cleanList.Add(allowedBg);

        UIAtlasSimpleBg allowedTitle = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("masterpiece", "label", "uiatlas"), 415 - 9, -250 - 241, 1, 1, 0);
        allowedTitle.depth = 1;
        cleanList.Add(allowedTitle);

        UIAtlasSimpleBg openCond = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("masterpiece", "bb", "uiatlas"), 155, -300 + 29, 1, 1, 0);
        openCond.depth = 1;
        cleanList.Add(openCond);

        lblQuality = UICreate.createLabel(gameObject, "", 134, -322, 100, 30, 20);
        lblQuality.name = "lblQuality";
        Color titleColor = new Color32(0xff, 0xff, 0xd9, 0xff);
        lblQuality.color = titleColor;
        lblQuality.fontSize = 24;
        lblQuality.overflowMethod = UILabel.Overflow.ShrinkContent;
        lblQuality.alignment = NGUIText.Alignment.Center;
        lblQuality.SetDimensions(42, 95);
        lblQuality.depth = 3;

        //天书前缀属性
        btnTalent = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("masterpiece", "talent", "uiatlas"), 828 - 210, -277 - 185, 1, 1, 0);
        btnTalent.depth = 1;
        BoxCollider bc = btnTalent.gameObject.AddComponent<BoxCollider>();
        bc.size = new Vector3(btnTalent.width, btnTalent.height);
        UIEventListener.Get(bc.gameObject).onClick = (GameObject go) =>
        {
            int drug_begin = JsonUtil.getInt(MasterpieceUtil.getConfig(), "drug_begin");
            // Tier is lvl/10 + 1, so with drug_begin 3 a level-15 act (tier 2) only gets the
            // alert.
            if ((currAct.lvl / 10 + 1) < drug_begin)
            {
                OperateAlert.getInstance().show(string.Format("仙器达到{0}阶时开启", drug_begin));
                return;
            }
            // The model is hidden while the talent panel is open; MasterpieceTalent.destroy calls
            // showModel to bring it back.
            if (masterpieceModel.masterpiece != null) masterpieceModel.masterpiece.SetActive(false);
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("MasterpieceTalent", 0, 1));
        };

        //天书技能
        btnSoul = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("masterpiece", "MasterpieceSoul", "uiatlas"), 828 - 744, -277 - 184, 1, 1, 0);
        btnSoul.depth = 1;
        bc = btnSoul.gameObject.AddComponent<BoxCollider>();
        bc.size = new Vector3(btnSoul.width, btnSoul.height);
        UIEventListener.Get(bc.gameObject).onClick = (GameObject go) =>
        {
            // The soul panel opens only from level 20 up; below that only the alert is shown.
            if (currAct.lvl >= 20)
            {
                if (masterpieceModel.masterpiece != null) masterpieceModel.masterpiece.SetActive(false);
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("MasterpieceSoul", 0, 1));
            }
            else
                OperateAlert.getInstance().show("二阶十星开启");
        };
    }

    public void ShowTalentTips()
    {
        // Any nonzero status for 1065 shows the icon. The sprite is created once and reused, and
        // destroyed when the status clears, so repeated calls never stack icons.
        showTalentTips = TipsIconVo.tipsStatue[1065] != 0;
        if (showTalentTips)
        {
            if (tipsSprite == null)
            {
                tipsSprite = UICreate.createUISprite(btnTalent.gameObject, "tipsIcon", 22, 22, null, null, 0);
                tipsSprite.name = "tipsSprite";
                tipsSprite.depth = 2;
                tipsSprite.SetDimensions(15, 15);
            }
        }
        else
        {
            if (tipsSprite!=null)
            {
                GameObject.Destroy(tipsSprite.gameObject);
                tipsSprite = null;
            }
        }
    }

    internal void ShowSoulTips()
    {
        showSoulTips = false;
        int length=MainPanel.Instance.masterpieceSoulTipsType.Length;
        for (int i=0;i<length;i++)
        {
            // Unlike ShowTalentTips, this needs a status of exactly 1 on any of the listed tip
            // types. The loop checks every entry rather than stopping at the first match.
            if (TipsIconVo.tipsStatue[MainPanel.Instance.masterpieceSoulTipsType[i]] == 1)
                showSoulTips = true;
        }

        if (showSoulTips)
        {
            if (tipsSprite1 == null)
            {
                tipsSprite1 = UICreate.createUISprite(btnSoul.gameObject, "tipsIcon", 22, 22, null, null, 0);
                tipsSprite1.name = "tipsSprite1";
                tipsSprite1.depth = 2;
                tipsSprite1.SetDimensions(15, 15);
            }
        }
        else
        {
            if (tipsSprite1 != null)
            {
                GameObject.Destroy(tipsSprite1.gameObject);
                tipsSprite1 = null;
            }
        }
    }

    public override void destroy()
    {
        // The atlas backgrounds are cleaned, the mediator removed and the two atlas resources
        // released from LoadManager, all before base.destroy.
        foreach (UIAtlasSimpleBg b in cleanList)
            b.Clean();
        cleanList.Clear();
        AppFacade.getInstance().RemoveMediator("MasterpieceMediator");
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("masterpiece", "uiatlas"));
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("artifact", "uiatlas"));
        base.destroy();
    }

    internal void setData(object body)
    {
        data = body as Proto51401707;
        // The last fairy_info entry becomes the shown act; an empty list throws here.
        currAct = data.fairy_info[data.fairy_info.Count - 1];
        
        masterpiecePanel.setData(currAct, false);
        lblQuality.text = MasterpieceUtil.getLvlString(currAct.lvl);
        // loadModel is given 0 here, while rUpgrade passes a tier computed from the level.
        masterpieceModel.loadModel(0);
        masterpieceModel.setText();
        ShowTalentTips();
        ShowSoulTips();
    }

    internal void rUpgrade(ProtoFairyAct act)
    {
        int oldLvl = currAct.lvl;
        currAct = act;
        // The model is reloaded only when the level rose and landed on a multiple of 10. Below
        // MAX_LVL the type is lvl/10 + 1, at the cap lvl/10. Reaching 20 loads type 3, the same
        // tier getLvlString uses for 20.
        if (oldLvl < act.lvl && act.lvl % 10 == 0)
        {
            currAct = act;
            int type = act.lvl < MasterpiecePanel.MAX_LVL ? (act.lvl / 10) + 1 : act.lvl / 10;
            masterpieceModel.loadModel(type);
        }
        masterpiecePanel.setData(act, true);
        masterpieceModel.setText();
        lblQuality.text = MasterpieceUtil.getLvlString(act.lvl);
    }

    internal void rWear(int id)
    {
        masterpieceModel.wearId = id;
        masterpieceModel.setText();
    }

    internal void showModel()
    {
        masterpieceModel.showModel();
    }

    internal void refreshTalentDrug(int num)
    {
        // The count is written into the shared data first so that refreshLabel and refreshProp
        // read the new value; the talent panel is refreshed only while it is open.
        MasterpieceWindow.data.drug_used = num;
        if (MasterpieceTalent.instance != null)
            MasterpieceTalent.instance.refreshLabel();

        masterpiecePanel.refreshProp();
    }
}

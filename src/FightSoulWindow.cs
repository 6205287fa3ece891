/*
 * The fight-soul window, holding the refine panel, the upgrade panel, a master image and five
 * element images placed on a ring. OnStart builds the UI, requests soul info and registers the
 * mediator that calls back into setData, refine and upgrade; destroy removes that mediator by
 * name. setData keeps the info message, and upgrade patches that stored copy in place before
 * refreshing the panels, so upgrade needs setData to have run first. A refine reply starts a timed
 * effect sequence that updates the soul value label about one second later.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class FightSoulWindow : Window {
    List<UIAtlasSimpleBg> cleanList=new List<UIAtlasSimpleBg>();
    

    SimpleBg bg;
    UILabel lblFSValue;

    List<ElementImage> elementList=new List<ElementImage>();
    /// <summary>
    /// Five ring positions, indexed by the n chosen in initUI.
    /// </summary>
    int[,] points=new int[,]{{359,-105},{253,-160},{466,-160},{275,-285},{445,-285}};

    FightSoulPanel fightSoulPanel;

    FightSoulUpgradePanel fightSoulUpgradePanel;

    FightSoulMaster masterImage;

    Proto.Proto51403410 data;
    UIEffect element5Effect;
    /// <summary>
    /// Latest soul value from a refine or upgrade reply; setFSValue shows it.
    /// </summary>
    long fsValue = 0;


    protected override void OnStart()
    {
        // initUI runs before the info request so the panels exist for setData.
        initUI();
        AppFacade.getInstance().SendNotification("sFightSoulInfo");
        AppFacade.getInstance().RegisterMediator(new FightSoulMediator(this));
        setSize(974,535);
    }

    private void initUI()
    {
        fightSoulPanel = UICreate.create<FightSoulPanel>(content,830,-25,0);
        fightSoulPanel.name = "fightSoulPanel";

        fightSoulUpgradePanel = UICreate.create<FightSoulUpgradePanel>(content, 345, -448, 0);
        fightSoulUpgradePanel.name = "fightSoulUpgradePanel";
        
        masterImage = UICreate.create<FightSoulMaster>(content, 566, -89, 0);
        masterImage.name = "masterImage.";

        bg = UICreate.createSimpleBg(imageContain, UrlManager.GetImagesPath("others/fightSoulBg.png"), 499, -325, 0, 0, 0f);
        UIAtlasSimpleBg heartFrame = UICreate.createUIAtlasSimpleBg(bg.gameObject, UrlManager.ModuleAtlasPath("heart","frame","uiatlas"), 0, 0, 943, 471, 0f);
        heartFrame.depth = 1;
        cleanList.Add(heartFrame);
        
        UIAtlasSimpleBg rightFrame = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("fightSoul","bb","uiatlas"), 814, -275, 304, 465, 0f);
        rightFrame.depth = 1;
        cleanList.Add(rightFrame);
        
        UIAtlasSimpleBg frame = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("fightSoul", "bb", "uiatlas"), 347, -419, 1, 1, 0f);
        frame.setSize(570,172);
        frame.depth = 1;
        cleanList.Add(frame);

        UIAtlasSimpleBg icon = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("artifact", "force", "uiatlas"), 77, -116, 1, 1, 0f);
        icon.depth = 2;
        cleanList.Add(icon);

        UIAtlasSimpleBg filterBg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("fightSoul","fightSoulValue","uiatlas"), 93, -361, 1, 1, 0f);
        filterBg.depth = 2;
        cleanList.Add(filterBg);

        lblFSValue = UICreate.createLabel(filterBg.gameObject, "", 52, -4, 100, 30, 20);
        lblFSValue.fontSize = 20;
        lblFSValue.name = "lblFSValue";
        lblFSValue.depth = 2;
        element5Effect =UICreate.createEffect(gameObject, UrlManager.ModelPath("GUI_wuHun_5ring", "effects/fightSoul"), 475, -322, 0, null);
        // Element image i is placed at points[n], with n mapping 0,1,2,3,4 to 0,4,2,1,3, so soul 1
        // sits at (445,-285) and soul 3 at (253,-160). Images are named by n, not by i.
        for (int i = 0; i < 5;i++ )
        {
            int n = i;
            if (i == 1) n = 4; if (i == 3) n = 1; if (i == 4) n = 3;
            ElementImage ei=UICreate.create<ElementImage>(content,points[n,0],points[n, 1],0);
            ei.name = "image" + n;
            elementList.Add(ei);
        }
    }

    
    
    
    public override void destroy()
    {
        AppFacade.getInstance().RemoveMediator("FightSoulMediator");

        base.destroy();
    }

    internal void setData(Proto.Proto51403410 data)
    {
        this.data = data;
        lblFSValue.text = data.value.ToString();
        fightSoulPanel.setData(data);
        // Soul i fills element image i, so at most five souls fit; the first soul is then shown in
        // the upgrade panel.
        for (int i = 0; i < data.soul_info.Count; i++)
        {
            elementList[i].setData(data.soul_info[i]);
        }
        if (data.soul_info.Count != 0) selectElement(data.soul_info[0]);
        setMasterImageEffect();
    }

    /// <summary>
    /// Passes the smallest process across all souls to the master image, so 3, 1 and 4 give 1; with
    /// no souls it does nothing.
    /// </summary>
    private void setMasterImageEffect()
    {
        if (data.soul_info.Count == 0) return;
        int p = data.soul_info[0].process;
        for (int i = 1; i < data.soul_info.Count; i++)
        {
            int pp = data.soul_info[i].process;
            if (p > pp)
                p = pp;
        }
        masterImage.setEffect(p);
    }

    /// <summary>
    /// The label is not set here. The moving effect flies from the refine panel to the value icon
    /// in 0.5 seconds and is destroyed then. xiShou then plays the absorb effect at the icon, and
    /// setFSValue shows the stored value 0.5 seconds after that. Invoke finds both steps by their
    /// names.
    /// </summary>
    internal void refine(Proto.Proto51403411 msg)
    {
        fsValue = msg.value;
        fightSoulPanel.setRefinePack();
        UIEffect  effect = UICreate.createEffect(gameObject, UrlManager.ModelPath("GUI_wuHun_moving", "effects/fightSoul"), 824,-453, 0, null);
        iTween.MoveTo(effect.gameObject, iTween.Hash("position",new Vector3(174,-361),"time",0.5f,"islocal",true,"easeType", iTween.EaseType.easeInSine));
        Destroy(effect.gameObject,0.5f);
        Invoke("xiShou",0.5f);
    }

    private void xiShou()
    {
        UIEffect effect=UICreate.createEffect(gameObject, UrlManager.ModelPath("GUI_wuHun_xiShou", "effects/fightSoul"), 174, -361, 0, null);
        Invoke("setFSValue", 0.5f);
    }

    private void setFSValue()
    {
        lblFSValue.text = fsValue.ToString();
    }

    /// <summary>
    /// Copies level and process from the reply onto the stored soul with the same id and refreshes
    /// its ring image. It then updates the master effect, the value label, the stat totals and the
    /// upgrade panel for that soul.
    /// </summary>
    internal void upgrade(Proto.Proto51403412 msg)
    {
        for (int i = 0; i < data.soul_info.Count;i++)
        {
            if (data.soul_info[i].id == msg.soul_info.id)
            {
                data.soul_info[i].lvl = msg.soul_info.lvl;
                data.soul_info[i].process = msg.soul_info.process;
                elementList[i].setLvl(msg.soul_info.lvl);
            }
        }
        setMasterImageEffect();
        lblFSValue.text=(fsValue = msg.value).ToString();
        fightSoulPanel.setData(data);
        fightSoulUpgradePanel.setData(msg.soul_info);
    }

    internal void selectElement(Proto.ProtoFairyAct data)
    {
        fightSoulUpgradePanel.setData(data);
    }

    internal void refreshFightSoulPanel()
    {
        fightSoulPanel.refreshLabel();
    }

    internal void allSelectOrNot(bool p)
    {
        fightSoulPanel.allSelectOrNot(p);
    }
}

/*
 * Shows the worth ranking in a paged list. OnStart builds the layout, requests data with
 * sPeakWorthRank and argument 0, and registers PeakVsRankMediator, which routes each
 * rPeakWorthRank reply into setData. When the list reaches its end it calls refreshCallBack, which
 * asks again with argument 1, and setData appends those rows. destroy unregisters the mediator.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;

public class PeakVsRankWindow : Window
{
    private DragList lstRank;
    private PeakVsRankMediator mediator;


    private UISprite bg;
    private UISprite bg1;
    private UISprite bg2;
    private UISprite titleBg;

    protected override void OnStart()
    {
        initUI();
        mediator = new PeakVsRankMediator(this);
        AppFacade.getInstance().RegisterMediator(mediator);
    }

    private void initUI()
    {
        setSize(689, 472);
        this.bgSprite.depth = -1;
        setBGStyle("defaultBaseboard7");

        bg = UICreate.createUISprite(content, "defaultBaseboard2", 345, -188);
        this.bg.SetDimensions(640, 436);
        bg1 = UICreate.createUISprite(content, "defaultBaseboard3", 345, -206);
        this.bg1.SetDimensions(624, 376);
        this.bg1.depth = bg.depth + 1;
        bg2 = UICreate.createUISprite(content, "defaultBaseboard6", 345, -224);
        this.bg2.SetDimensions(610, 322);
        this.bg2.depth = bg1.depth + 1;
        titleBg = UICreate.createUISprite(content, "titleBg2", 307, -41);
        titleBg.SetDimensions(520, 33);
        titleBg.depth = 2;


        UISprite title = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "title_bg"), 325, 5);
        title.depth = 2;

        UISprite myBidUti = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "rank"), 325, 16);
        myBidUti.depth = 3;

        UILabel lbl;
        lbl = UICreate.createNormalLabel(content, "身价名次", 65, -33, 100, 30, 20, 1);
        lbl.depth = 5;
        lbl = UICreate.createNormalLabel(content, "战队", 220, -33, 100, 30, 20, 1);
        lbl.depth = 5;
        lbl = UICreate.createNormalLabel(content, "平均战斗力", 332, -33, 100, 30, 20, 1);
        lbl.depth = 5;
        lbl = UICreate.createNormalLabel(content, "身价", 496, -33, 100, 30, 20, 1);
        lbl.depth = 5;

        lstRank = new DragList(this.gameObject, new UnityEngine.Vector4(0, -141, 600, 321), DragList.Horizontal, "dragList");
        lstRank.setCell<RankListCell>(32, 562, 1, 1,0,0);
        lstRank.setLocation(340, -134);
        // Turns on load-more, so reaching the end of the list calls refreshCallBack; the refresh
        // indicator sits at the position set below.
        lstRank.isNeedToLoadNextData = true;
        lstRank.autoRefreshNextPageCallBack = refreshCallBack;
        lstRank.setAutoRefreshPos(211, -421);
        lstRank.depth = PopupUtil.z+1;


        // Argument 0 asks for the first page; refreshCallBack sends 1 for later ones.
        AppFacade.getInstance().SendNotification("sPeakWorthRank",0);
    }
    /// <summary>
    /// The first reply fills the empty list and later replies are appended. The list only scrolls
    /// when it holds more than 9 rows in total.
    /// </summary>
    public void setData(List<ProtoTravPeakWorth> data)
    {
        List<object> list = new List<object>();
        for (int i = 0; i < data.Count; i++)
        {
            list.Add(data[i]);
        }
        // An empty list takes the reply as its first page, and otherwise rows are appended. If the
        // first reply is empty the count stays 0, so the next reply is again treated as the first
        // page.
        if (lstRank.list.items.Count == 0)
        {
            lstRank.setListData(list);
        }
        else
        {
            lstRank.addNewData(list);
        }
        // Checks the total number of rows across all loaded pages.
        lstRank.dragable(lstRank.list.items.Count > 9);

		 
    }
    public void refreshCallBack()
    {
        // Each load-more request is answered through the mediator into setData, where the
        // non-empty list takes the append branch.
        AppFacade.getInstance().SendNotification("sPeakWorthRank",1);
    }

    public override void destroy()
    {
        base.destroy();
        AppFacade.getInstance().RemoveMediator(PeakVsRankMediator.NAME);
    }
    
}

/*
 * Shows the player's peak-match bets as a scrolling list of MyBidListCell rows. OnStart builds the
 * layout and sends sPeakMyBidInfo, then registers PeakVsMyBidMediator, which routes the
 * rPeakMyBidInfo reply into setData. destroy unregisters the mediator by its NAME.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;

public class PeakVsMyBidWindow : Window
{
    private DragList lstRound;
    private PeakVsMyBidMediator mediator;

    private UISprite bg;
    private UISprite bg1;
    private UISprite bg2;
    private UISprite titleBg;

    protected override void OnStart()
    {
        initUI();
        mediator = new PeakVsMyBidMediator(this);
        AppFacade.getInstance().RegisterMediator(mediator);
    }

    private void initUI()
    {
        setSize(689, 408);
        this.bgSprite.depth = -1;
        setBGStyle("defaultBaseboard7");

        bg = UICreate.createUISprite(content, "defaultBaseboard2", 345, -155);
        this.bg.SetDimensions(640, 375);
        bg1 = UICreate.createUISprite(content, "defaultBaseboard3", 345, -176);
        this.bg1.SetDimensions(624, 308);
        this.bg1.depth = bg.depth + 1;
        bg2 = UICreate.createUISprite(content, "defaultBaseboard6", 345, -194);
        this.bg2.SetDimensions(610, 260);
        this.bg2.depth = bg1.depth + 1;
        titleBg = UICreate.createUISprite(content, "titleBg2", 345, -41);
        titleBg.SetDimensions(580, 33);
        titleBg.depth = 2;

        UISprite title = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS","title_bg"), 325, 5);
        title.depth = 2;

        UISprite myBidUti = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "my_bid"), 325, 16);
        myBidUti.depth = 3;

        UILabel lbl;
        lbl = UICreate.createNormalLabel(content, "场次", 85, -33, 100, 30, 20, 1);
        lbl.depth = 5;
        lbl = UICreate.createNormalLabel(content, "下注详情", 345, -33, 100, 30, 20, 1);
        lbl.depth = 5;

        lstRound = new DragList(this.gameObject, new UnityEngine.Vector4(0, -117, 606, 280), DragList.Horizontal, "dragList");
        lstRound.setCell<MyBidListCell>(32, 562, 1, 1);
        lstRound.setLocation(345, -130);
        lstRound.depth = PopupUtil.z+1;

        // The request goes out from inside initUI, before OnStart registers the mediator that
        // handles the reply.
        AppFacade.getInstance().SendNotification("sPeakMyBidInfo");
 
    }

    public void setData(List<ProtoTravelPeakBet> data)
    {
        // Rows are copied into a List<object> because setListData takes untyped items. Each call
        // replaces the whole list, so an empty reply clears it.
        List<object> list = new List<object>();
        for (int i = 0; i < data.Count; i++)
        {
            list.Add(data[i]);
        }
        lstRound.setListData(list);
    }

    public override void destroy()
    {
        // The mediator is removed after the base teardown, so later rPeakMyBidInfo notifications
        // no longer reach this window.
        base.destroy();
        AppFacade.getInstance().RemoveMediator(PeakVsMyBidMediator.NAME);
    }
    
}

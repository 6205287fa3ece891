/*
 * Shows the player's team match record, with one RecordListCell row per entry of
 * military_exploits_list and an eliminated notice. OnStart builds the layout and sends
 * sPeakMyRecord, then registers PeakVsRecordMediator, which forwards the rPeakMyRecord reply to
 * setData. destroy removes the mediator again.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;

public class PeakVsRecordWindow : Window
{
    private DragList lblRecord;
    private UILabel lblResult;
    private PeakVsRecordMediator mediator;

    private UISprite bg;
    private UISprite bg1;
    private UISprite bg2;
    private UISprite titleBg;

    protected override void OnStart()
    {
        initUI();
        mediator = new PeakVsRecordMediator(this);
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
        titleBg = UICreate.createUISprite(content, "titleBg2", 345, -43);
        titleBg.SetDimensions(580, 33);
        titleBg.depth = 2;


        UISprite title = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "title_bg"), 350, 5);
        title.depth = 2;

        UISprite myScoreUti = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "my_score"), 350, 16);
        myScoreUti.depth = 3;

        UILabel lbl;
        lbl = UICreate.createNormalLabel(content, "场次", 83, -35, 100, 30, 20, 1);
        lbl.depth = 5;
        lbl = UICreate.createNormalLabel(content, "对手", 222, -35, 100, 30, 20, 1);
        lbl.depth = 5;
        lbl = UICreate.createNormalLabel(content, "比分", 352, -35, 100, 30, 20, 1);
        lbl.depth = 5;
        lbl = UICreate.createNormalLabel(content, "结果", 490, -35, 100, 30, 20, 1);
        lbl.depth = 5;

        // Stays hidden until setData sees is_knockout equal to 1.
        lblResult = UICreate.createNormalLabel(content, "您的战队已被淘汰", 207, -302, 230, 30, 24, 1);
        lblResult.color = UnityEngine.Color.red;
        lblResult.gameObject.SetActive(false);

        lblRecord = new DragList(this.gameObject, new UnityEngine.Vector4(0, -100, 605, 250), DragList.Horizontal, "dragList");
        lblRecord.setCell<RecordListCell>(33, 562, 1, 1);
        lblRecord.setLocation(345, -146);
        lblRecord.depth = PopupUtil.z+1;

        AppFacade.getInstance().SendNotification("sPeakMyRecord");
    }
    public void setData(Proto50101520 data)
    {
        // Each call replaces all rows. Dragging is enabled only beyond 6 rows, so 7 entries scroll
        // and 6 stay fixed.
        List<object> list = new List<object>();
        for (int i = 0; i < data.military_exploits_list.Count; i++)
        {
            list.Add(data.military_exploits_list[i]);
        }
        lblRecord.setListData(list);
        lblRecord.dragable(list.Count > 6);
        // The notice follows each reply: is_knockout 1 shows it and any other value hides it
        // again.
        lblResult.gameObject.SetActive(data.is_knockout == 1);
    }

    public override void destroy()
    {
        // The mediator is removed after the base teardown, so later rPeakMyRecord notifications no
        // longer reach this window.
        base.destroy();
        AppFacade.getInstance().RemoveMediator(PeakVsRecordMediator.NAME);
    }
    
}

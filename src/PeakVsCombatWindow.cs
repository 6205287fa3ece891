/*
 * Shows the two matched teams before a peak battle and counts down to the fight. initUI builds the
 * background sprites and headers. Under a separately ordered panel it adds one title and up to
 * three member cells per side from PeakVSData.pairData, then starts a one-second repeat of
 * countDown. countDown shows and decrements pairData.left_tick and closes the window once it drops
 * below zero. destroy releases the atlas and clears pairData, so pairData must be set before the
 * window starts.
 */
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class PeakVsCombatWindow : Window
{
    private UILabel lblLeftTimes;
    private UISprite bg;
    private UISprite bg1;
    private UISprite bg2_1;
    private UISprite bg2_2;


    protected override void OnStart()
    {
        initUI();
    }

    private void initUI()
    {    
        z = -500;
        setSize(890, 514);
        this.bgSprite.depth = -1;
        setBGStyle("defaultBaseboard7");

        bg = bg1 = UICreate.createUISprite(content, "defaultBaseboard2", 445, -207);
        this.bg.SetDimensions(870, 470);
        bg1 = UICreate.createUISprite(content, "defaultBaseboard3", 445, -224);
        this.bg1.SetDimensions(858, 420);
        this.bg1.depth = 1;

        bg2_1 = UICreate.createUISprite(content, "defaultBaseboard1", 193, -254);
        this.bg2_1.SetDimensions(335, 350);
        this.bg2_1.depth = bg1.depth + 1;

        bg2_2 = UICreate.createUISprite(content, "defaultBaseboard1", 697, -254);
        this.bg2_2.SetDimensions(335, 350);
        this.bg2_2.depth = bg1.depth + 1;


        UISprite title = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "title_bg"), 428, 5);
        title.depth = 2;

        UISprite myBidUti = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "battleInfo"), 443, 16);
        myBidUti.depth = 3;

        UISprite downUti = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "opponent"), 444, -261);
        downUti.depth = 1;

        UISprite lineUti = UICreate.createUIAtlasSimpleBg(content.gameObject, UrlManager.ModuleAtlasPath("peakVS", "line"), 196, -174,   316, 2);
        lineUti.depth = 3;
        lineUti = UICreate.createUIAtlasSimpleBg(content.gameObject, UrlManager.ModuleAtlasPath("peakVS", "line"), 696, -174, 316, 2);
        lineUti.depth = 3;


        UILabel lbl =  UICreate.createNormalLabel(content, "已方战队", 128,-50, 150, 30, 24, 5);
        lbl.color = Color.green;
        lbl = UICreate.createNormalLabel(content, "对方战队", 645, -50, 150, 30, 24, 5);
        lbl.color = Color.red;
 

        lblLeftTimes = UICreate.createNormalLabel(content, "", 33, -21, 500, 30, 24, 5);

        // Titles and member cells go under their own UIPanel, whose depth is three above the
        // parent's, so they are ordered apart from the window's own sprites.
        GameObject go = UICreate.createGameObject(content, 0, -58);
        UIPanel uip = go.AddComponent<UIPanel>();
        uip.depth = getParentDepth() + 3;
        PeakTeamTitle self_title = UICreate.create<PeakTeamTitle>(go, 86, -71);
        self_title.setData(PeakVSData.pairData.self_team);
        PeakTeamTitle attack_title = UICreate.create<PeakTeamTitle>(go, 590, -71);
        attack_title.setData(PeakVSData.pairData.attack_team);

        // The own side's first member is read without a count check, so self_teamer_list needs at
        // least one entry; that cell is marked as leader. Rows step down by 84 units: -162, -246,
        // -330.
        PeakMemberCell cell = UICreate.create<PeakMemberCell>(go, 86, -162);
        cell.isLeader = true;
        cell.setData(PeakVSData.pairData.self_teamer_list[0]);
        if (PeakVSData.pairData.self_teamer_list.Count > 1)
        {
            UICreate.create<PeakMemberCell>(go, 86, -246).setData(PeakVSData.pairData.self_teamer_list[1]);
        }
        if (PeakVSData.pairData.self_teamer_list.Count > 2)
        {
            UICreate.create<PeakMemberCell>(go, 86, -330).setData(PeakVSData.pairData.self_teamer_list[2]);
        }

        // Each opposing index is checked against the count, so an empty or short list just leaves
        // those rows out.
        if (PeakVSData.pairData.attack_teamer_list.Count > 0)
        {
            cell = UICreate.create<PeakMemberCell>(go, 590, -162);
            cell.isLeader = true;
            cell.setData(PeakVSData.pairData.attack_teamer_list[0]);
        }

        if (PeakVSData.pairData.attack_teamer_list.Count > 1)
        {
            UICreate.create<PeakMemberCell>(go, 590, -246).setData(PeakVSData.pairData.attack_teamer_list[1]);
        }

        if (PeakVSData.pairData.attack_teamer_list.Count > 2)
        {
            UICreate.create<PeakMemberCell>(go, 590, -330).setData(PeakVSData.pairData.attack_teamer_list[2]);
        }
  

        // countDown is also called at once so the label is filled before the first repeat one
        // second later.
        InvokeRepeating("countDown", 1, 1);
        countDown();
    }

    private void countDown()
    {
        // The label shows the value before the decrement. With left_tick 3 the calls show 3, 2, 1
        // and 0, and the fourth call takes it to -1 and closes the window.
        lblLeftTimes.text = string.Format("[1b241b]对战战队匹配成功，进入战斗倒计时：[ff0000]{0}s[-][-]", PeakVSData.pairData.left_tick);
        PeakVSData.pairData.left_tick --;
        if (PeakVSData.pairData.left_tick < 0)
        {
            destroy();
        }
    }

    public override void destroy()
    {
        // Drops the peakVS atlas resource immediately, then runs the base teardown. pairData is
        // cleared last, after which nothing in this window can read it.
        LoadManager.getInstance().RemoveResourceNow(UrlManager.ModelPath("peakVS", "uiatlas"));
        base.destroy();
        PeakVSData.pairData = null;
    }


   

}

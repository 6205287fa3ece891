/*
 * Does the work behind MagicTowerCommand. It answers window info requests locally through
 * MagicInfoControl, opens the team fuben menu when the level check passes, and sends the save
 * request over the "default" connection.
 */
using PureMVC.Patterns;
using AssemblyCSharp;
using Proto;
using UnityEngine;
public class MagicTowerProxy : Proxy
{

    private IConnection con;

    public static string NAME = "MagicTowerProxy";

    public MagicTowerProxy()
        : base(NAME)
    {
        con = ConnectionManager.getConnection("default");
    }
    public void sGetWindowInfo(int select)
    {
        TowerVO vo = MagicInfoControl.Instance.GetInfo(select);
        AppFacade.getInstance().SendNotification("rGetWindowInfo", vo);
    }
    public void sGetFubenTeam()
    {
        if (MagicInfoControl.Instance.FubenTeam())
        {
            // Opens the menu only if FubenTeam passed the level check and filled FuBenTeamWindow's
            // fields.
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenTeam", 0, 0));
        }
    }
    public void sSavePeople(long id)
    {
        Proto10400937 pro = new Proto10400937();
        pro.mover_id = id;
        con.sendMsg(pro);
    }
}

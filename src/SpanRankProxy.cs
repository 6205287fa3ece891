/*
 * Bridges the cross-server ranking activity to the server: it sends page and activity-info
 * requests and turns four reply or push messages into facade notifications. The activity list
 * arrives through the open push and is kept in a static field. Both send methods take their area
 * and activity type from that list's first entry, so nothing is sent until an open push has been
 * received. Replies with a nonzero error code are dropped without a notification.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using PureMVC.Patterns;
using Proto;

public class SpanRankProxy : Proxy
{
    public static string NAME = "SpanRankProxy";

    IConnection con;
    /// <summary>
    /// Static, so it outlives any one proxy instance; only rOpenSpanRank replaces it.
    /// </summary>
    static List<ProtoPairObj> actList = new List<ProtoPairObj>();


    public SpanRankProxy() : base(NAME)
    {
        con = ConnectionManager.getConnection("default");
        MsgUtil.addEventListener("50100041", new MsgUtil.funcDelegate(rSpanRankInfo));
        MsgUtil.addEventListener("50100042", new MsgUtil.funcDelegate(rSpanActivityInfo));
        MsgUtil.addEventListener("80100001", new MsgUtil.funcDelegate(rOpenSpanRank));
        MsgUtil.addEventListener("80100002", new MsgUtil.funcDelegate(rCloseSpanRank));
    }
    internal void sSpanRankInfo(object body)
    {
        Proto10100041 info = new Proto10100041();
        if (actList.Count == 0) return;
        info.area_id = actList[0].obj_id;
        info.act_type = actList[0].obj_value;
        info.page = (int)body;
        // The page size matches the window's five rows; body is the zero-based page the window
        // asks for.
        info.size = 5;
        con.sendMsg<Proto10100041>(info);
    }

    internal void sSpanActivityInfo()
    {
        Proto10100042 info = new Proto10100042();
        if (actList.Count == 0) return;
        info.area_id = actList[0].obj_id;
        info.act_type = actList[0].obj_value;
        con.sendMsg<Proto10100042>(info);
    }

    private void rSpanRankInfo(object bc)
    {
        if ((bc as ByteCode).getErrorCode() != 0) return;
        Proto50100041 info = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto50100041)) as Proto50100041;
        AppFacade.getInstance().SendNotification("rSpanRankInfo", info);
    }

    private void rSpanActivityInfo(object bc)
    {
        if ((bc as ByteCode).getErrorCode() != 0) return;
        Proto50100042 info = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto50100042)) as Proto50100042;
        AppFacade.getInstance().SendNotification("rSpanActivityInfo", info);
    }

    private void rOpenSpanRank(object bc)
    {
        if ((bc as ByteCode).getErrorCode() != 0) return;
        Proto80100001 info = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto80100001)) as Proto80100001;
        AppFacade.getInstance().SendNotification("aOpenSpanRANK", info);
        // Assigned after the notification, so a handler that sends a request synchronously still
        // reads the previous list.
        actList = info.act_list;
    }

    private void rCloseSpanRank(object bc)
    {
        if ((bc as ByteCode).getErrorCode() != 0) return;
        Proto80100002 info = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto80100002)) as Proto80100002;
        AppFacade.getInstance().SendNotification("aCloseSpanRANK", info);
    }
}

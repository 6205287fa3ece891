/*
 * Connects the heart feature to the server. The s methods build request messages and send them on
 * the "default" connection, and the constructor registers handlers for three response codes. Each
 * handler drops responses with a nonzero error code; on success it republishes the result as a
 * facade notification, deserializing the body for the two info responses.
 */
using AssemblyCSharp;
using PureMVC.Patterns;
using System;

public class HeartProxy : Proxy
{
    public new static  string NAME = "HeartProxy";
    private IConnection con;

    public HeartProxy()
        : base(NAME)
    {
        con = ConnectionManager.getConnection("default");
        // Handlers are registered in the constructor, so responses that arrive before the proxy
        // exists get no notification.
        MsgUtil.addEventListener("51403101", rHeartInfo);
        MsgUtil.addEventListener("51403102", rHeartSkillInfo);
        MsgUtil.addEventListener("51403103", rHeartSkillUpdate);
    }

    internal void sHeartInfo()
    {
        BaseCmd cmd = new BaseCmd(11403101);
        con.sendMsg(cmd);
    }

    internal void sUpgradeHeart(bool auto)
    {
        Proto.Proto11403102 p = new Proto.Proto11403102();
        // The bool is sent as 1 or 0.
        p.auto_buy = auto ? 1 : 0;
        con.sendMsg(p);
    }

    internal void sUpgradeHeartSkill(int id)
    {
        Proto.Proto11403103 p = new Proto.Proto11403103();
        p.skil_id = id;
        con.sendMsg(p);
    }

    internal void sHeartSkillInfo(int id)
    {
        Proto.Proto11403104 p = new Proto.Proto11403104();
        p.skill_id = id;
        con.sendMsg(p);
    }

    private void rHeartInfo(System.Object bc)
    {
        if (((ByteCode)bc).getErrorCode() != 0)
            return;
        Proto.Proto51403101 pro = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto51403101)) as Proto.Proto51403101;
        AppFacade.getInstance().SendNotification("rHeartInfo", pro);
    }

    private void rHeartSkillInfo(System.Object bc)
    {
        if (((ByteCode)bc).getErrorCode() != 0)
            return;
        Proto.Proto51403102 pro = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto51403102)) as Proto.Proto51403102;
        AppFacade.getInstance().SendNotification("rHeartSkillInfo", pro);
    }

    private void rHeartSkillUpdate(System.Object bc)
    {
        if (((ByteCode)bc).getErrorCode() != 0)
            return;
        // Only success is signalled; the response body is not read.
        AppFacade.getInstance().SendNotification("rUpgradeHeartSkill");
    }
}

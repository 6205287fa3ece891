/*
 * Sends the three fight-soul requests on the default connection and turns each matching server
 * reply into a facade notification. The constructor registers one listener per reply code. Each
 * listener drops replies whose error code is nonzero; otherwise it deserialises the body into its
 * message type and sends that as the body of an r-prefixed notification named like its s-prefixed
 * request.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class FightSoulProxy : PureMVC.Patterns.Proxy{
    public static string NAME = "FightSoulProxy";

	IConnection con;

    public FightSoulProxy()
        : base(NAME)
    {
        con = ConnectionManager.getConnection("default");
        MsgUtil.addEventListener("51403410", rFightSoulInfo);
        MsgUtil.addEventListener("51403411", rFightSoulRefine);
        MsgUtil.addEventListener("51403412", rFightSoulUpgrade);
    }

    internal void sFightSoulInfo()
    {
        // The info request carries nothing beyond its command id.
        BaseCmd cmd = new BaseCmd(11403410);
        con.sendMsg(cmd);
    }

    internal void sFightSoulRefine(object obj)
    {
        Proto.Proto11403411 cmd = new Proto.Proto11403411();
        // Expects a list of pack keys; a body of any other type leaves index null.
        cmd.index = obj as List<int>;
        con.sendMsg(cmd);
    }

    internal void sFightSoulUpgrade(int p)
    {
        Proto.Proto11403412 cmd = new Proto.Proto11403412();
        cmd.id = p;
        con.sendMsg(cmd);
    }
    void rFightSoulInfo(System.Object bc)
    {
	    if(((ByteCode)bc).getErrorCode()!=0)
            return;
        Proto.Proto51403410 data = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto51403410)) as Proto.Proto51403410;
        AppFacade.getInstance().SendNotification("rFightSoulInfo", data);
    }

    void rFightSoulRefine(System.Object bc)
    {
        if (((ByteCode)bc).getErrorCode() != 0)
            return;
        Proto.Proto51403411 data = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto51403411)) as Proto.Proto51403411;
        AppFacade.getInstance().SendNotification("rFightSoulRefine", data);
    }

    void rFightSoulUpgrade(System.Object bc)
    {
        if (((ByteCode)bc).getErrorCode() != 0)
            return;
        Proto.Proto51403412 data = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto51403412)) as Proto.Proto51403412;
        AppFacade.getInstance().SendNotification("rFightSoulUpgrade", data);
    }
}

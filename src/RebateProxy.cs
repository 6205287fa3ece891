/*
 * Sends the rebate entry request on the default connection and turns server replies into
 * notifications. It keeps the last status message, and that message supplies act_index for the
 * request.
 */
using System;
using PureMVC.Patterns;
using Proto;
using AssemblyCSharp;

class RebateProxy : Proxy
{
    public new static string NAME = "RebateProxy";
    private IConnection con;

    /// <summary>
    /// Last status reply received; sEnterRebateInfo reads act_index from it, so a status reply must
    /// arrive before the request is sent.
    /// </summary>
    public Proto80400119 msg;

    public RebateProxy()
        : base(NAME)
    {
        con = ConnectionManager.getConnection("default");

        // Server message ids are tied to handlers when the proxy is constructed.
        MsgUtil.addEventListener("80400119", new MsgUtil.funcDelegate(rRebateStatusInfo));
        MsgUtil.addEventListener("51400007", new MsgUtil.funcDelegate(rEnterRebateInfo));

    }
   
    /// <summary>
    /// 进入活动感谢土豪
    /// </summary>
    public void sEnterRebateInfo()
    {
        Proto11400007 proto = new Proto11400007();
        proto.act_index = msg.act_index;

        con.sendMsg(proto);
    }

    //进入感谢土豪
    private void rEnterRebateInfo(Object body)
    {
        // Replies with a non-zero error code are dropped and send no notification.
        if ((body as ByteCode).getErrorCode() == 0)
        {
            Proto51400007 data = MsgUtil.unSerialize((body as ByteCode).getBody(), typeof(Proto51400007)) as Proto51400007;
            AppFacade.getInstance().SendNotification("rEnterRebateInfo", data.act_detail);

        }
    }

    /// <summary>
    /// 状态
    /// </summary>
    private void rRebateStatusInfo(Object body)
    {
        if ((body as ByteCode).getErrorCode() == 0)
        {
            // Stored before the notification is sent, so later requests use the newest act_index.
            msg = MsgUtil.unSerialize((body as ByteCode).getBody(), typeof(Proto80400119)) as Proto80400119;
            AppFacade.getInstance().SendNotification("rRebateStatusInfo", msg);
        }
    }

    
}

/*
 * Sends spin requests on the default connection and routes the server's replies to whichever spin
 * window is open. The constructor registers four message handlers, and each handler drops messages
 * with a nonzero error code. The other handlers decode the body and pass it to the window that
 * GetWindow picks from the reply's type. Icon state replies instead update
 * LuckySpinConfig.openList and broadcast "rShowLotteryIcon".
 */
using PureMVC.Patterns;
using AssemblyCSharp;

using Proto;

public class LuckySpinProxy : Proxy
{
    public new static string NAME = "LuckySpinProxy";

    IConnection con;

    public LuckySpinProxy()
        : base(NAME)
    {
        con = ConnectionManager.getConnection("default");
        MsgUtil.addEventListener("50101801", rGetInfo);
        MsgUtil.addEventListener("50101802", rLottery);
        MsgUtil.addEventListener("81400911", rLog);
        MsgUtil.addEventListener("81400912", rRefreshIcon);
    }

    public void sCloseWindow()
    {
        // The close request is a bare command with no body.
        BaseCmd cmd = new BaseCmd(10101803);
        con.sendMsg(cmd);
    }

    public void sGetInfo(int type)
    {
        Proto10101801 proto = new Proto10101801();
        proto.type = type;
        con.sendMsg(proto);
    }

    public void sLottery(Proto10101802 data)
    {
        Proto10101802 proto = new Proto10101802();
        proto.type1 = data.type1;
        proto.type2 = data.type2;
        con.sendMsg(proto);
    }

    private void rGetInfo(object evt)
    {
        ByteCode byteCode = (ByteCode)evt;

        if (byteCode.getErrorCode() != 0)
            return;

        Proto50101801 proto = MsgUtil.unSerialize(byteCode.getBody(), typeof(Proto50101801)) as Proto50101801;
        if (GetWindow(proto.type) != null)
            GetWindow(proto.type).SetInitData(proto);
    }

    private void rLottery(object evt)
    {
        ByteCode byteCode = (ByteCode)evt;

        // A failed draw resets canClick so the spin can be started again; a successful draw leaves
        // the flag unchanged here.
        if (byteCode.getErrorCode() != 0)
            LuckySpinConfig.canClick = true;

        if (byteCode.getErrorCode() != 0)
            return;

        Proto50101802 proto = MsgUtil.unSerialize(byteCode.getBody(), typeof(Proto50101802)) as Proto50101802;
        if (GetWindow(proto.type1) != null)
            GetWindow(proto.type1).SetLotteryData(proto);
    }

    private void rLog(object evt)
    {
        ByteCode byteCode = (ByteCode)evt;

        if (byteCode.getErrorCode() != 0)
            return;

        Proto81400911 proto = MsgUtil.unSerialize(byteCode.getBody(), typeof(Proto81400911)) as Proto81400911;
        if (GetWindow(proto.type) != null)
            GetWindow(proto.type).SetLog(proto);
    }
    private void rRefreshIcon(object evt)
    {
        ByteCode byteCode = (ByteCode)evt;

        if (byteCode.getErrorCode() != 0)
            return;

        Proto81400912 proto = MsgUtil.unSerialize(byteCode.getBody(), typeof(Proto81400912)) as Proto81400912;
        // Stored before broadcasting, so listeners that read LuckySpinConfig see the new state.
        LuckySpinConfig.openList = proto.state;
        SendNotification("rShowLotteryIcon", proto.state);
    }

    /// <summary>
    /// Type 0 maps to the purchase window and 1 to the recharge window, the same values
    /// LuckySpinWindow sends. A closed window or any other type gives null, and the reply is
    /// dropped.
    /// </summary>
    private LuckySpinWindow GetWindow(int type)
    {
        LuckySpinWindow w = null;
        switch (type)
        {
            case 0:
                if (SpinPurchase.IsOpen())
                    w = SpinPurchase.Instance;
                break;
            case 1:
                if (SpinRecharge.IsOpen())
                    w = SpinRecharge.Instance;
                break;
        }
        return w;
    }
}

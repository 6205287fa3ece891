/*
 * Connects the money-cat feature to the server connection. The constructor registers handlers for
 * reply and push message ids, the s-methods send requests, and each handler turns a reply with a
 * zero error code into a PureMVC notification. Replies with any other error code are dropped
 * without a notification. The activity index from the icon push is kept for later info requests.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using AssemblyCSharp;

using Proto;

public class MoneyCatProxy : Proxy
{
	public new static string NAME = "MoneyCatProxy";
    private IConnection con;
    /// <summary>
    /// The activity index sent with the info request; aMoneyCatIcon sets it when the activity
    /// opens, and it is 0 before that.
    /// </summary>
    private int index;
	public MoneyCatProxy() : base(NAME) 
	{
        con = ConnectionManager.getConnection("default");
        MsgUtil.addEventListener("51400007", rGetMoneyCatActivityInfo);
        MsgUtil.addEventListener("51400016", rMoneyCatConvert);
        MsgUtil.addEventListener("51400017", rMoneyCatSlot);

        MsgUtil.addEventListener("80400120", aMoneyCatIcon);
        MsgUtil.addEventListener("80400121", aMoneyCatTip);
        MsgUtil.addEventListener("80400122", aMoneyCatRecord);
	}

    internal void sGetMoneyCatActivityInfo()
    {
        Proto11400007 param = new Proto11400007();
        // Sends the index from the last icon push that reported the activity as open.
        param.act_index = index;
        con.sendMsg<Proto11400007>(param);
    }

    internal void rGetMoneyCatActivityInfo(object data)
    {
        if (((ByteCode)data).getErrorCode() == 0)
        {
            Proto51400007 proto = MsgUtil.unSerialize(((ByteCode)data).getBody(), typeof(Proto51400007)) as Proto51400007;
            AppFacade.getInstance().SendNotification("rMoneyCatInfo", proto.act_detail);
        }
    }

    internal void sMoneyCatConvert(int count)
    {
        Proto11400016 param = new Proto11400016();
        param.count = count;
        con.sendMsg<Proto11400016>(param);
    }

    internal void sMoneyCatSlot()
    {
        // The slot request carries no payload; only the command id is sent.
        BaseCmd param = new BaseCmd(11400017);
        con.sendMsg<BaseCmd>(param);
    }

    internal void rMoneyCatConvert(object data)
    {
        if (((ByteCode)data).getErrorCode() == 0)
        {
            Proto51400016 proto = MsgUtil.unSerialize(((ByteCode)data).getBody(), typeof(Proto51400016)) as Proto51400016;
            AppFacade.getInstance().SendNotification("rMoneyCatConvert", proto);
        }
    }

    internal void rMoneyCatSlot(object data)
    {
        if (((ByteCode)data).getErrorCode() == 0)
        {
            Proto51400017 proto = MsgUtil.unSerialize(((ByteCode)data).getBody(), typeof(Proto51400017)) as Proto51400017;
            AppFacade.getInstance().SendNotification("rMoneyCatSlot", proto);
        }
    }

    internal void aMoneyCatIcon(object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto80400120 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400120)) as Proto80400120;
            // open is true only when the field equals 1, and the index is stored only then, so a
            // close leaves the last index in place.
            bool open = proto.open == 1;
            if (open)
            {
                index = proto.index;
            }

            AppFacade.getInstance().SendNotification("aShowMoneyCatIcon", open);
        }
    }


    internal void aMoneyCatTip(object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto80400121 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400121)) as Proto80400121;
            // Any positive type turns the tip on; a type of 0 or less turns it off.
            AppFacade.getInstance().SendNotification("aShowMoneyCatTip", proto.type > 0);
        }
    }

    internal void aMoneyCatRecord(object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto80400122 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400122)) as Proto80400122;
            AppFacade.getInstance().SendNotification("aMoneyCatRecord", proto.record);
        }
    }
}

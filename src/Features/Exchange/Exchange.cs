/*
 * Sends the exchange screen's requests over the default connection. Each reply is unserialized to
 * its proto type and handed to the open ExchangeBehaviourWindow. ExchangeCommand passes every
 * notification's name and body to ExchangeProxy.send, which picks the message by name. Names it
 * doesn't list send nothing.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

/// <summary>Exchanging experience for cultivation: enter (11402704), exchange (11402703), quick buy (11402705); the replies go to the open ExchangeBehaviourWindow. Leaving enters change life again (11402701).</summary>
public class ExchangeProxy : Proxy
{
	public new const string NAME = "ExchangeProxy";
	private IConnection con;

	public ExchangeProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("51402704", bc => reply<Proto51402704>(bc, (w, m) => w.setData(m)));
		MsgUtil.addEventListener("51402703", bc => reply<Proto51402703>(bc, (w, m) => w.ShowResult(m)));
		MsgUtil.addEventListener("51402705", bc => reply<Proto51402705>(bc, (w, m) => w.ShowBuyResult(m)));
	}

	private void reply<T>(object evt, System.Action<ExchangeBehaviourWindow, T> show)
	{
		ByteCode bc = (ByteCode)evt;
		ExchangeBehaviourWindow win = ModuleConfig.getInstance().getModule("ExchangeBehaviourWindow", false) as ExchangeBehaviourWindow;
		// A reply with a non-zero error code is dropped without being read, and so is one that
		// arrives when getModule returns no ExchangeBehaviourWindow.
		if (bc.getErrorCode() == 0 && win != null)
			show(win, (T)MsgUtil.unSerialize(bc.getBody(), typeof(T)));
	}

	public void send(string name, object body)
	{
		switch (name)
		{
			case "sEnterExchange":
				con.sendMsg(new BaseCmd(11402704));
				break;
			case "sDoExchange":
				con.sendMsg(new BaseCmd(11402703));
				break;
			case "sQuickBuy":
				// The body must be a boxed int item id, or this cast throws.
				con.sendMsg(new Proto11402705 { item_id = (int)body });
				break;
			case "sEnterChangeLife":
				con.sendMsg(new BaseCmd(11402701));
				break;
		}
	}
}

public class ExchangeCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		(Facade.RetrieveProxy(ExchangeProxy.NAME) as ExchangeProxy).send(notification.Name, notification.Body);
	}
}

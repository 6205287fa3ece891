/*
 * Links the sale feature to the default server connection in both directions. Outgoing,
 * sOpenPropSale, sSelectPage and sBuyThings build a request or pass one on, then send it.
 * Incoming, the constructor registers four MsgUtil handlers. Each handler ignores a reply with a
 * nonzero error code, deserializes the body into its proto type and republishes it through
 * AppFacade. PropSaleMediator listens for the three r* names, and the icon handler sends
 * propsaleIconShow with true only when status is 1.
 */
using PureMVC.Patterns;
using AssemblyCSharp;
using Proto;

public class PropSaleProxy : Proxy
{
	public new static string NAME = "PropSaleProxy";
	
	IConnection con;
	
	public PropSaleProxy() : base(PropSaleProxy.NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("51403701", new MsgUtil.funcDelegate(rOpenPropSale));
		MsgUtil.addEventListener("51403703", new MsgUtil.funcDelegate(rBuyThings));
		MsgUtil.addEventListener("51403702", new MsgUtil.funcDelegate(rSelectPage));
		MsgUtil.addEventListener("80103701", new MsgUtil.funcDelegate(rPropSaleIconShow));

	}

	public void rPropSaleIconShow(object evt)
	{
		if(((ByteCode)evt).getErrorCode() == 0)
		{
			Proto80103701 data = MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto80103701)) as Proto80103701;
			if(data.status == 1)
				AppFacade.getInstance().SendNotification("propsaleIconShow",true);
			else
				AppFacade.getInstance().SendNotification("propsaleIconShow",false);
		}
	}
	
	public void sOpenPropSale()
	{
		BaseCmd msg = new BaseCmd(11403701);
		con.sendMsg(msg);
	}
	
	public void sBuyThings(Proto11403703 data)
	{
		con.sendMsg(data);
	}
	
	/// <summary>
	/// Wraps the page id in a Proto11403702; the reply returns through rSelectPage.
	/// </summary>
	public void sSelectPage(long id)
	{
		Proto11403702 msg = new Proto11403702();
		msg.page_id = id;
		con.sendMsg(msg);
	}
	
	
	void rOpenPropSale(object evt)
	{
		
		if(((ByteCode)evt).getErrorCode() == 0)
		{
			Proto51403701 data = MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto51403701)) as Proto51403701;
			AppFacade.getInstance().SendNotification("rOpenPropSale",data);
		}
	}
	
	void rBuyThings(object evt)
	{
		
		if(((ByteCode)evt).getErrorCode() == 0)
		{
			Proto51403703 data = MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto51403703)) as Proto51403703;
			AppFacade.getInstance().SendNotification("rBuyThings",data);
		}
	}
	
	void rSelectPage(object evt)
	{
		if(((ByteCode)evt).getErrorCode() == 0)
		{
			Proto51403702 data = MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto51403702)) as Proto51403702;
			AppFacade.getInstance().SendNotification("rSelectPage",data);
		}
	}
	
}

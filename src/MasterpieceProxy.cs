/*
 * Carries item requests and responses between client and server. The constructor registers
 * handlers for five response codes. Each s-method builds a request and sends it on the shared
 * connection, unboxing Hashtable keys "autoBuy", "id", "isWear" and "shape", which must hold a
 * bool or int. Each r-method drops any response with a nonzero error code, deserializes the rest
 * and forwards a PureMVC notification.
 */
using System.Collections;
using PureMVC.Patterns;
using Proto;
using AssemblyCSharp;


public class MasterpieceProxy : Proxy
{
	public static string NAME = "MasterpieceProxy";

	private IConnection con;
	public MasterpieceProxy():base(NAME)
	{
		con = ConnectionManager.getConnection();
		
		// Each response code 514017xx matches the request 114017xx with the same last digits.
		MsgUtil.addEventListener("51401707",rMasterpieceInfo);
		MsgUtil.addEventListener("51401708",rUpgradeMasterpiece);
		MsgUtil.addEventListener("51401709",rWearMasterpiece);
		MsgUtil.addEventListener("51401710",rUseTalentDrug);
		MsgUtil.addEventListener("51401711",rUpgradeMasterpieceSoul);
	}
	
	
	internal void sMasterpieceInfo()
	{
		BaseCmd bc = new BaseCmd(11401707);
		con.sendMsg(bc);
	}
	
	internal void sUpgradeMasterpiece(object body)
	{
		Hashtable ht = body as Hashtable;
		
		Proto11401708 pc = new Proto11401708();
		
		// The protocol carries flags as ints, so true is sent as 1 and false as 0.
		pc.auto_buy = (bool)ht["autoBuy"]?1:0;
		pc.pre_act_id = (int)ht["id"];

		con.sendMsg(pc);
	}
	
	internal void sWearMasterpiece(object body)
	{
		Hashtable ht = body as Hashtable;
		
		Proto11401709 pc = new Proto11401709();
		
		pc.type = (bool)ht["isWear"]?1:0;
		pc.pre_act_id = (int)ht["id"];
		pc.select_icon = (int)ht["shape"];
		
		con.sendMsg(pc);
	}
	
	internal void useTalentDrug()
	{
		BaseCmd bc = new BaseCmd(11401710);
		con.sendMsg(bc);
	}
	
	internal void sUpgradeMasterpieceSoul(object body)
	{
		Proto11401711 pc = new Proto11401711();
		
		Hashtable ht = body as Hashtable;
		
		pc.auto_buy = (bool)ht["autoBuy"]?1:0;
		pc.skill_id = (int)ht["id"];
		
		con.sendMsg(pc);
	}
	
	
	private void rMasterpieceInfo(object bc)
	{
		
		// Error responses are dropped without a notification, so listeners see no update for a
		// failed request.
		if(((ByteCode)bc).getErrorCode() != 0)
			return;
		Proto51401707 pc = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51401707)) as Proto51401707;
		AppFacade.getInstance().SendNotification("rMasterPieceInfo",pc);
	}
	
	
	private void rUpgradeMasterpiece(object bc)
	{
		
		if(((ByteCode)bc).getErrorCode() != 0)
			return;
		Proto51401708 pc = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51401708)) as Proto51401708;
		// Only the updated act is forwarded, which is the object MasterpiecePanel.setData reads.
		AppFacade.getInstance().SendNotification("rUpgradeMasterpiece",pc.fairy_info);
	}
	
	private void rWearMasterpiece(object bc)
	{
		
		if(((ByteCode)bc).getErrorCode() != 0)
			return;
		Proto51401709 pc = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51401709)) as Proto51401709;
		AppFacade.getInstance().SendNotification("rWearMasterpiece",pc.select_icon);
	}
	
	private void rUseTalentDrug(object bc)
	{
		
		if(((ByteCode)bc).getErrorCode() != 0)
			return;
		Proto51401710 pc = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51401710)) as Proto51401710;
		AppFacade.getInstance().SendNotification("rUseTalentDrug",pc.drug_used);
	}
	
	private void rUpgradeMasterpieceSoul(object bc)
	{
		
		if(((ByteCode)bc).getErrorCode() != 0)
			return;
		Proto51401711 pc = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51401711)) as Proto51401711;
		AppFacade.getInstance().SendNotification("rMasterpieceSoul",pc.skill_info);
	}

}

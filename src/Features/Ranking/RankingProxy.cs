using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

/// <summary>Rank boards: asks for a board's pages and an entry's model, and hands the replies to RankingMediator.</summary>
public class RankingProxy : Proxy
{
	public static new string NAME = "RankingProxy";
	private IConnection con;
	// The isFirstTime of the last list request: 1 marks its reply as a further page.
	private int dataType;

	public RankingProxy () : base (NAME)
	{
		con = ConnectionManager.getConnection ("default");
		MsgUtil.addEventListener ("50100701", rGetRankList);
		MsgUtil.addEventListener ("50100702", bc => MsgUtil.reply<Proto50100702> (bc, "rGetRankModel"));
	}

	/// <summary>{rankType, isFirstTime}: 0 asks for the board's first page and makes it the selected board, 1 for its next page.</summary>
	public void sGetRankList (Hashtable ht)
	{
		dataType = (int)ht ["isFirstTime"];
		if (dataType == 0)
			RankDataCenter.currentSelectedImage = (int)ht ["rankType"];
		con.sendMsg (new Proto10100701 { rank_type = (int)ht ["rankType"], is_first_time = dataType });
	}

	public void sGetRankModel (long roleId)
	{
		con.sendMsg (new Proto10100702 { rank_type = RankDataCenter.currentSelectedImage, role_id = roleId });
	}

	private void rGetRankList (object evt)
	{
		ByteCode bc = (ByteCode)evt;
		if (bc.getErrorCode () != 0)
			return;
		Proto50100701 msg = (Proto50100701)MsgUtil.unSerialize (bc.getBody (), typeof (Proto50100701));
		Hashtable ht = new Hashtable ();
		ht.Add ("list", new List<object> (msg.rank_list));
		ht.Add ("rankType", msg.rank_type);
		ht.Add ("dataType", dataType);
		ht.Add ("rankRecord", msg.my_record);
		SendNotification ("rGetRankList", ht);
	}
}

public class RankingCommand : SimpleCommand
{
	public override void Execute (INotification notification)
	{
		RankingProxy proxy = (RankingProxy)Facade.RetrieveProxy (RankingProxy.NAME);
		if (notification.Name == "sGetRankList")
			proxy.sGetRankList ((Hashtable)notification.Body);
		else
			proxy.sGetRankModel ((long)notification.Body);
	}
}

public class RankingMediator : Mediator
{
	public new const string NAME = "RankingMediator";

	public RankingMediator (RankingWindow view) : base (NAME, view)
	{
	}

	public override IList<string> ListNotificationInterests ()
	{
		return new List<string> { "rGetRankList", "rGetRankModel" };
	}

	public override void HandleNotification (INotification notification)
	{
		RankingWindow view = (RankingWindow)ViewComponent;
		if (notification.Name == "rGetRankList")
			view.setDatas (notification.Body);
		else
			view.setModel ((Proto50100702)notification.Body);
	}
}

/// <summary>The boards' config (config/ranking.json) and the selected board and entry.</summary>
public static class RankDataCenter
{
	public static int currentSelectedImage = -1, currentSelectedIndex = -1;
	public static RankImageCell currentSelectedImageCell;
	public static RankingListCell currentSelectedIndexCell;

	public static Dictionary<string, object> getConfig ()
	{
		return ConfigManager.getInstance ().getMiniJson ("ranking") as Dictionary<string, object>;
	}
}

/// <summary>Marriage is another part of the program: here only the role that flowers go to.</summary>
public static class MarryUtil
{
	public static long selectedUserId;
}

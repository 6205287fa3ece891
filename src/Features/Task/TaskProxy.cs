/*
 * Feeds the quests to TaskControl. A full list reply empties TaskControl and adds each quest with
 * update type 1, so listeners hear ItemAdd for every quest. A push carries its own update type.
 * Replies with an error code are ignored.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

/// <summary>
/// The quests: "sTaskList" asks for the list (10300101, reply 50300101); push 80300102 adds, removes
/// or updates one. Both feed TaskControl.
/// </summary>
public class TaskProxy : Proxy
{
	public new const string NAME = "TaskProxy";

	public TaskProxy () : base (NAME)
	{
		MsgUtil.addEventListener ("50300101", rTaskList);
		MsgUtil.addEventListener ("80300102", rTaskUpdate);
	}

	public void sTaskList ()
	{
		ConnectionManager.getConnection ("default").sendMsg (new BaseCmd (10300101));
	}

	private void rTaskList (object data)
	{
		ByteCode bc = (ByteCode)data;
		if (bc.getErrorCode () != 0)
			return;
		// Cleared first, so a quest missing from the new list is dropped and every listed quest
		// counts as added, not updated.
		TaskControl.getInstance ().clear ();
		foreach (ProtoTask t in ((Proto50300101)MsgUtil.unSerialize (bc.getBody (), typeof (Proto50300101))).task_list)
			update (t, 1);
	}

	private void rTaskUpdate (object data)
	{
		ByteCode bc = (ByteCode)data;
		if (bc.getErrorCode () == 0) {
			ProtoTask t = ((Proto80300102)MsgUtil.unSerialize (bc.getBody (), typeof (Proto80300102))).task;
			// The push's own type decides it: 2 removes the quest, and others add or update it.
			update (t, t.update_type);
		}
	}

	private static void update (ProtoTask t, int updateType)
	{
		// One step per node, in the server's order; TaskControl replaces the quest's step list
		// with this one.
		TaskUpdateVO vo = new TaskUpdateVO (t.id, t.state, updateType) { left_time = t.left_time };
		foreach (ProtoTaskNode n in t.nodes)
			vo.addNode (n.id, n.progress, n.total);
		TaskControl.getInstance ().update (vo);
	}
}

public class TaskCommand : SimpleCommand
{
	public override void Execute (INotification notification)
	{
		((TaskProxy)Facade.RetrieveProxy (TaskProxy.NAME)).sTaskList ();
	}
}

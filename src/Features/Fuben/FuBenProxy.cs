using System.Collections.Generic;
using PureMVC.Patterns;
using Proto;
using AssemblyCSharp;

/// <summary>
/// The dungeons' requests, and the pushes that move the role between scenes and report a dungeon's
/// progress. Ids that no line of the tree numbers are taken in the dungeons' range 104009xx.
/// </summary>
public class FuBenProxy : Proxy
{
	public new const string NAME = "FuBenProxy";
	private IConnection con = ConnectionManager.getConnection ("default");

	public FuBenProxy () : base (NAME)
	{
		MsgUtil.addEventListener ("80400901", rEnterScene);
		MsgUtil.addEventListener ("80400909", rFloorCleared);
	}

	public void sExchallengeFuben (List<int> param)
	{
		con.sendMsg (new Proto10400909 { param = param });
	}

	public void sFubenTeamStart ()
	{
		con.sendMsg (new Proto10400910 { id = FuBenTeamWindow.selectedId, grade = FuBenTeamWindow.grade });
	}

	/// <summary>The role has entered a scene (a dungeon, or back to the world).</summary>
	private void rEnterScene (object data)
	{
		Proto80400901 msg = read<Proto80400901> (data);
		if (msg != null)
			PlayerData.getInstance ().data.sceneId = msg.scene_id;
	}

	/// <summary>A magic tower floor is cleared: its time and score, and the seconds before the next floor.</summary>
	private void rFloorCleared (object data)
	{
		Proto80400909 msg = read<Proto80400909> (data);
		if (msg == null)
			return;
		MagicCountDownWindow.Instance.SetData (msg.time, msg.score, msg.count);
		MagicCountDownWindow.Instance.InitUI ();
	}

	private static T read<T> (object data) where T : class
	{
		ByteCode bc = (ByteCode)data;
		return bc.getErrorCode () != 0 ? null : MsgUtil.unSerialize (bc.getBody (), typeof (T)) as T;
	}
}

/*
 * Shows one row of a team list: a background board, five centered labels and a "view" button.
 * setData copies the team's name, leader, force, server name and member count into the labels.
 * Clicking the button opens the team-info module and then requests that team's details by its id.
 */
namespace AssemblyCSharp
{
	public class FactionTeamListCell : DragListCell
	{
		private UILabel lblName;
		private UILabel lblLeader;
		private UILabel lblServerName;
		private UILabel lblBattle;
		private UILabel lblNum;

		protected override void createChildren()
		{
			base.createChildren();
			// The labels below are placed at z -1, in front of the board at z 0.
			UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("factionVS", "baseBoard", "uiatlas"), 0, 0, 1, 1).SetDimensions(1023, 38);
			lblName = UICreate.createNormalLabel(gameObject, "", 0, 0, 200, 30, 20);
			lblName.pivot = UIWidget.Pivot.Center;
			lblName.transform.localPosition = new UnityEngine.Vector3(-423, 0, -1);
			lblLeader = UICreate.createNormalLabel(gameObject, "", 0, 0, 200, 30, 20);
			lblLeader.pivot = UIWidget.Pivot.Center;
			lblLeader.transform.localPosition = new UnityEngine.Vector3(-238, 0, -1);
			lblBattle = UICreate.createNormalLabel(gameObject, "", 0, 0, 150, 30, 20);
			lblBattle.pivot = UIWidget.Pivot.Center;
			lblBattle.transform.localPosition = new UnityEngine.Vector3(-46, 0, -1);
			lblServerName = UICreate.createNormalLabel(gameObject, "", 0, 0, 150, 30, 20);
			lblServerName.pivot = UIWidget.Pivot.Center;
			lblServerName.transform.localPosition = new UnityEngine.Vector3(115, 0, -1);
			lblNum = UICreate.createNormalLabel(gameObject, "", 0, 0, 150, 30, 20);
			lblNum.pivot = UIWidget.Pivot.Center;
			lblNum.transform.localPosition = new UnityEngine.Vector3(276, 0, -1);
			// The button sprite gets depth 1, and its caption is a child label of the sprite.
			UISprite btnInfo = UICreate.createUISprite(gameObject, "chatInput", 440, 0, onInfo);
			btnInfo.depth = 1;
			btnInfo.SetDimensions(84, 34);
			UICreate.createNormalLabel(btnInfo.gameObject, "查 看", -21, 8, 100, 30, 20);
		}

		private void onInfo(UnityEngine.GameObject g)
		{
			// The module is opened before the team id is sent. The id comes from the row's data
			// field cast to a ProtoTravelTeam, so the row must already hold a team when the button
			// is clicked.
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("peakVsTeamInfo"));
			AppFacade.getInstance().SendNotification("sPeakTeamInfo", (data as Proto.ProtoTravelTeam).team_id);
		}

		protected override void setData(object obj)
		{
			Proto.ProtoTravelTeam team = obj as Proto.ProtoTravelTeam;
			lblName.text = team.team_name;
			lblLeader.text = team.leader_name;
			lblBattle.text = team.team_force.ToString();
			lblServerName.text = team.server_name;
			lblNum.text = team.teamer_amount.ToString();
		}
	}
}

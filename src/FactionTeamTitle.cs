/*
 * Shows a team header: an icon grid and three labels for the team name, average force and server
 * name, fed by either of two team message types. Both setData overloads take the same steps: build
 * the UI once, attach a team icon once, then refresh the labels.
 */
using Proto;
using UnityEngine;

public class FactionTeamTitle : MonoBehaviour
{
	private UILabel lblName;
	private UILabel lblServerName;
	private UILabel lblBattle;

	private UISprite grid;
	private UISprite teamIcon;

	private void initUI()
	{
		if (grid != null)
		{
			return;
		}
		grid = UICreate.createUISprite(gameObject, "single_grid", 0, 0);
		grid.SetDimensions(76, 76);
		lblName = UICreate.createNormalLabel(gameObject, "", 46, 30, 200, 30, 20);
		lblBattle = UICreate.createNormalLabel(gameObject, "", 46, 8, 200, 30, 20);
		lblServerName = UICreate.createNormalLabel(gameObject, "", 46, -12, 200, 30, 20);
	}

	/// <summary>
	/// initUI builds the grid and labels on the first call only, and the icon is attached to that
	/// grid only.
	/// </summary>
	public void setData(Proto50101510 data)
	{
		initUI();
		if (teamIcon == null)
		{
			// Icon names are one-based, so team_icon 0 loads "team_1". The icon is picked on the
			// first call only, so a later team with a different icon keeps the first one.
			teamIcon = UICreate.createUIAtlasSimpleBg(grid.gameObject, UrlManager.ModuleAtlasPath("factionVS", string.Concat("team_", data.team_icon + 1), "uiatlas"), 0f, 0f, 1, 1, 0f);
			teamIcon.depth = 2;
		}
		lblName.text = "战队名称:" + data.team_name;
		lblBattle.text = "平均战力:" + data.team_force;
		lblServerName.text = "服务器:" + data.server_name;
	}

	public void setData(ProtoTravelTeam data)
	{
		initUI();
		if (teamIcon == null)
		{
			teamIcon = UICreate.createUIAtlasSimpleBg(grid.gameObject, UrlManager.ModuleAtlasPath("factionVS", string.Concat("team_", data.team_icon + 1), "uiatlas"), 0f, 0f, 1, 1, 0f);
			teamIcon.depth = 2;
		}
		lblName.text = "战队名称:" + data.team_name;
		lblBattle.text = "平均战力:" + data.team_force;
		// This overload puts a full-width space before the server label, which the other overload
		// does not.
		lblServerName.text = "　服务器:" + data.server_name;
	}
}

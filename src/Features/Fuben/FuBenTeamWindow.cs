using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Module "fuBenTeam": the dungeon chosen in a picker (selectedId, its tier grade and its config
/// myData); start asks the server to start the team and counts the start button down (FubenTeamUtil).
/// </summary>
public class FuBenTeamWindow : Window
{
	public static FuBenTeamWindow instance;
	public static int selectedId, grade;
	public static Dictionary<string, object> myData;
	private Button btnStart;

	protected override void OnStart ()
	{
		instance = this;
		setSize (500, 300);
		UICreate.createLabel (content, JsonUtil.getString (myData, "name"), 40, -40, 300, 30, 24).name = "lblName";
		UICreate.createLabel (content, "难度 " + (grade + 1), 40, -90, 300, 30, 20).name = "lblGrade";
		btnStart = UICreate.createButton (content, "开始", 250, -220);
		btnStart.name = "btnStart";
		btnStart.onClick = onStart;
	}

	private void onStart (GameObject g)
	{
		AppFacade.getInstance ().SendNotification ("sFubenTeamStart");
		FubenTeamUtil.Instance.CountDown ();
	}

	/// <summary>The seconds left to start; at 0 and after, the button can start again.</summary>
	public void CountDownBtn (int time)
	{
		btnStart.setText (time > 0 ? time + "" : "开始");
		btnStart.enable = time <= 0;
	}

	public override void destroy ()
	{
		FubenTeamUtil.Instance.Remove ();
		instance = null;
		base.destroy ();
	}
}

/*
 * Two peak-contest windows, each paired with a PureMVC mediator while it is open. The request
 * window asks for the team list with "sPeakRequestList" and fills its list from the reply. The
 * team-info window rebuilds its member rows whenever "rPeakTeamDetail" arrives. Each window
 * registers its mediator in OnStart and removes it by name in destroy.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using PureMVC.Interfaces;
using UnityEngine;

/// <summary>The peak contest ("peakVS"): its teams, each with its leader, power, server and members.</summary>
public class PeakVsRequestWindow : Window
{
	private DragList lstTeam;

	protected override void OnStart ()
	{
		setSize (1060, 470);
		bgSprite.depth = -1;
		setBGStyle ("defaultBaseboard7");
		// The header labels step 180 across from x=60 (60, 240, 420, 600, 780), so each of the
		// five titles gets its own column.
		string[] titles = { "战队名称", "队长", "平均战力", "服务器", "人数" };
		for (int i = 0; i < titles.Length; i++)
			UICreate.createNormalLabel (content, titles [i], 60 + i * 180, -33, 150, 30, 20);
		lstTeam = new DragList (gameObject, new Vector4 (0, -180, 1030, 380), DragList.Horizontal, "dragList");
		lstTeam.setCell<FactionTeamListCell> (40, 1023);
		lstTeam.setLocation (530, -80);
		// The mediator is registered before the list is requested, so the reply already has a
		// listener when it comes back.
		AppFacade.getInstance ().RegisterMediator (new PeakVsRequestMediator (this));
		AppFacade.getInstance ().SendNotification ("sPeakRequestList");
	}

	public void setData (Proto50101505 data)
	{
		lstTeam.setListData (data.team_list);
	}

	public override void destroy ()
	{
		base.destroy ();
		AppFacade.getInstance ().RemoveMediator (PeakVsRequestMediator.NAME);
	}
}

/// <summary>A team of the peak contest ("peakVsTeamInfo"): its title and its members, the leader first.</summary>
public class PeakVsTeamInfoWindow : Window
{
	private GameObject members;

	protected override void OnStart ()
	{
		setSize (560, 420);
		bgSprite.depth = -1;
		setBGStyle ("defaultBaseboard7");
		members = UICreate.createGameObject (content, 60, -60);
		AppFacade.getInstance ().RegisterMediator (new Mediator (this));
	}

	public void setData (Proto50101510 data)
	{
		// Destroying and recreating the container drops the previous team's rows, so a second
		// reply replaces the rows instead of stacking on top of them.
		Object.Destroy (members);
		members = UICreate.createGameObject (content, 60, -60);
		UICreate.create<FactionTeamTitle> (members).setData (data);
		for (int i = 0; i < data.teamer_list.Count; i++) {
			// Rows step 84 down from -90 under the title: the leader sits at -90, the second
			// member at -174 and the third at -258.
			FactionMemberCell cell = UICreate.create<FactionMemberCell> (members, 0, -90 - i * 84);
			cell.isLeader = i == 0;
			cell.setData (data.teamer_list [i]);
		}
	}

	public override void destroy ()
	{
		base.destroy ();
		AppFacade.getInstance ().RemoveMediator (Mediator.NAME);
	}

	/// <summary>Hands "rPeakTeamDetail" to the window.</summary>
	class Mediator : PureMVC.Patterns.Mediator
	{
		/// <summary>
		/// Inside this window the nested Mediator hides PureMVC's Mediator, so Mediator.NAME in
		/// destroy refers to this name.
		/// </summary>
		public new const string NAME = "PeakVsTeamInfoMediator";

		public Mediator (object view) : base (NAME, view) { }

		public override IList<string> ListNotificationInterests () { return new List<string> { "rPeakTeamDetail" }; }

		public override void HandleNotification (INotification n) { ((PeakVsTeamInfoWindow)ViewComponent).setData ((Proto50101510)n.Body); }
	}
}

using System;
using UnityEngine;

/// <summary>
/// Module "fubenList": the team dungeons' pickers as tabs. It asks for the dungeons' info
/// ("sFubenInfo"); the pickers read it, so the chosen tab's picker shows once it has come (setInfo).
/// </summary>
public class FuBenListWindow : Window
{
	public static FuBenListWindow instance;
	/// <summary>The dungeon config a picker hands to the stamina buy window.</summary>
	public static object addSelectData;
	private static readonly string[] names = { "隐龙神窟", "天琊迷宫", "魔族巢穴", "五行试练" };
	private static readonly Type[] pickers = { typeof (DragonDenPanel), typeof (BuryGodPanel), typeof (DemonPanel), typeof (FiveElementsPanel) };
	private int tab;
	private bool ready;
	private GameObject picker;

	protected override void OnStart ()
	{
		instance = this;
		setSize (974, 535);
		for (int i = 0; i < names.Length; i++) {
			int t = i;
			Button b = UICreate.createButton (content, names [i], 100 + i * 130, -20, 120, 45, 20);
			b.name = "tab" + i;
			b.onClick = g => {
				tab = t;
				show (ready);
			};
		}
		AppFacade.getInstance ().SendNotification ("sFubenInfo");
	}

	public void setInfo ()
	{
		ready = true;
		show (true);
	}

	private void show (bool ready)
	{
		if (!ready)
			return;
		if (picker != null)
			Destroy (picker);
		picker = UICreate.createGameObject (content, 487, -300);
		picker.AddComponent (pickers [tab]);
	}

	public override void destroy ()
	{
		instance = null;
		base.destroy ();
	}
}

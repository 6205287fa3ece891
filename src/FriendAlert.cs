/*
 * Shows a 500 by 300 popup for one incoming friend invitation, filled from the static vo that
 * callers assign before the window starts. OnStart lays out the backgrounds, labels, career icon
 * and two buttons, then passes vo to setData, which fills them and keeps the sender's id. Both
 * buttons share onBtnClick: only accepting sends an add-friend notification carrying that id, and
 * either click destroys the window, which clears the singleton so getInstance builds a new one
 * next time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

// 添加好友邀请信息
public class FriendAlert : Window
{

	private static FriendAlert instance;

	private UILabel lbl_Title;
	private UILabel lbl_Name;
	private UILabel lbl_Level;

	private UISprite sp_FriendIcon;

	private UISprite bg_0;
	private UISprite bg_1;
	private UISprite bg_title;

	private Button btn_Accept;
	private Button btn_Refuce;

	/// <summary>
	/// Read once at the end of OnStart, so it must be set before the window's first Start;
	/// assigning it later changes nothing on screen unless setData is called again.
	/// </summary>
	public static RecomFriendVO vo;

	/// <summary>
	/// Kept by setData so onBtnClick can put it in the accept request.
	/// </summary>
	long id;

	protected override void OnStart ()
	{
		setSize (500, 300);
		setBGStyle ("defaultBaseboard7");

		bg_0 = UICreate.createUISprite (content, "defaultBaseboard3", 250, -100);
		bg_0.SetDimensions (480, 260);
		bg_0.name = "bg_0";
		bg_0.depth = 0;

		bg_1 = UICreate.createUISprite (content, "defaultBaseboard2", 250, -50);
		bg_1.SetDimensions (470, 150);
		bg_1.name = "bg_1";
		bg_1.depth = bg_0.depth + 1;

		bg_title = UICreate.createUISprite (content, "titleBg2", 250, 00);
		bg_title.SetDimensions (380, 33);
		bg_title.name = "bg_title";
		bg_title.depth = bg_1.depth + 1;

		lbl_Title = UICreate.createLabel (content, "", 0, 0, 100, 30);
		lbl_Title.pivot = UIWidget.Pivot.Center;
		lbl_Title.name = "lbl_Title";
		lbl_Title.transform.localPosition = new Vector3 (250f, 0, 0);
		lbl_Title.depth = 4;

		lbl_Name = UICreate.createLabel (content, "", 0, 0, 100, 30);
		lbl_Name.name = "lbl_Name";
		lbl_Name.pivot = UIWidget.Pivot.Center;
		lbl_Name.depth = bg_1.depth + 1;
		lbl_Name.transform.localPosition = new Vector3 (145f, -100);

		lbl_Level = UICreate.createLabel (content, "", 330, -100, 100, 30);
		lbl_Level.name = "lbl_Level";
		lbl_Level.depth = bg_1.depth + 1;

		sp_FriendIcon = UICreate.createUISprite (content, "u0_f", 250.0f, -48);
		sp_FriendIcon.name = "sp_FriendIcon";
		sp_FriendIcon.depth = 2;

		btn_Accept = UICreate.createButton (content, LanUtil.getValue (110602), 0, 0, 125, 60, 24); 
		btn_Accept.name = "btn_Accept";
		btn_Accept.setLocation (350, -175, -10);
		btn_Accept.isClickSound = true;
		btn_Accept.onClick = onBtnClick;
		btn_Accept.setDepth (2);

		btn_Refuce = UICreate.createButton (content, LanUtil.getValue (106134), 0, 0, 125, 60, 24); 
		btn_Refuce.name = "btn_Refuce";
		btn_Refuce.setLocation (150, -175, -10);
		btn_Refuce.isClickSound = true;
		btn_Refuce.onClick = onBtnClick;
		btn_Refuce.setDepth (2);

		setData (vo);
	}

	protected override void OnLaterStart ()
	{
		base.OnLaterStart ();
		this.updateReaderQ (3420);
		this.setPanelLocation (new Vector3 (0, 0, -150f));
		// With the 500 by 300 size this places the window at (-250, 150) and in front at z -400,
		// replacing the placement Window.Start made just before.
		setLocation (-w / 2, h / 2, -400f);
	}


	public string Change (int lvl)
	{
		// Splits the level into a thousands part and a remainder: 2035 gives 2 and 35 and uses the
		// two-argument format, while 35 gives 0 and 35 and uses the one-argument format.
		int par0 = lvl / 1000;
		int par1 = lvl % 1000;
		if (par0 > 0) {
			return string.Format (LanUtil.getValue (110215), par0, par1);
		} else {
			return string.Format (LanUtil.getValue (110216), par1);
		}
	}

	public void showWindow ()
	{
		this.show ();
	}

	public void setData (RecomFriendVO vo)
	{
		if (lbl_Title != null)
			lbl_Title.text = string.Format (LanUtil.getValue (110601), vo.name);
		if (lbl_Name != null)
			lbl_Name.text = vo.name;
		if (lbl_Level != null)
			lbl_Level.text = Change (vo.level);
		this.id = vo.id;

		sp_FriendIcon.spriteName = CareerById (vo.career);
	}

	private string CareerById (long id)
	{
		string icon = null;
		switch (id) {
		// Careers 1, 2 and 3 map to the three icon sprites; any other value returns null.
		case 1:
			icon = "u0_f";
			break;
		case 2:
			icon = "u1_f";
			break;
		case 3:
			icon = "u2_f";
			break;
		}
		return icon;
	}

	/// <summary>
	/// 好友邀请按钮处理（接受时发送添加请求）
	/// </summary>
	/// <param name="go">Go.</param>
	private void onBtnClick (GameObject go)
	{
		List<long> idList = new List<long> ();
		Hashtable htp = new Hashtable ();
		idList.Add (id);
		htp.Add ("list", idList);
		htp.Add ("type", 1);
		// The buttons are told apart by the names given in OnStart, so renaming either GameObject
		// changes which branch runs; the request table is built on both paths but sent only on
		// accept.
		switch (go.name) {
		case "btn_Refuce":
			break;
		case "btn_Accept":
			AppFacade.getInstance ().SendNotification ("sAddFriendToList", htp);
			break;
		}
		destroy ();
	}

	public override void destroy ()
	{
		instance = null;
		base.destroy ();
	}

	public static FriendAlert getInstance ()
	{
		if (instance == null) {
			GameObject window = new GameObject ();
			instance = window.AddComponent<FriendAlert> ();
			// MyAlert gives its window the same name, and Window.destroy passes this name to
			// MainWinUtil.closeWin.
			window.name = "myAlert";//设置名字
		}

		return instance;
	}
}

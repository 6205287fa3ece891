using AssemblyCSharp;
using Proto;

/// <summary>The friend the server recommends: add (type 1) or ignore (type 0); the reply closes it.</summary>
public class RecomFriendWindow : Window
{
	public static RecomFriendVO vo;
	private UILabel nameLabel;
	private UISprite careerIcon;

	protected override void OnStart ()
	{
		setSize (400, 260);
		UICreate.createLabel (content, "推荐好友", 150, -20, 100, 30).name = "titleLbl";
		careerIcon = UICreate.createUISprite (content, "", 200, -90);
		careerIcon.name = "careerIcon";
		nameLabel = UICreate.createLabel (content, "", 100, -150, 200, 30);
		nameLabel.name = "nameLabel";
		Button add = UICreate.createButton (content, "加为好友", 120, -210);
		add.name = "addBtn";
		add.onClick = delegate {
			answer (1);
		};
		Button ignore = UICreate.createButton (content, "忽略", 280, -210);
		ignore.name = "ignoreBtn";
		ignore.onClick = delegate {
			answer (0);
		};
		SetInfo (vo);
	}

	public void SetInfo (RecomFriendVO info)
	{
		vo = info;
		nameLabel.text = info.name;
		careerIcon.spriteName = "u" + (info.career - 1) + "_f";
	}

	private void answer (int type)
	{
		AppFacade.getInstance ().SendNotification ("sPushFrienResult", new Proto10100158 { type = type });
	}
}

/// <summary>The newcomer's new-function window, which a recommendation does not interrupt; another part of the program shows it.</summary>
public class NewBieOpenIconWindow
{
	public static bool isShow;
}

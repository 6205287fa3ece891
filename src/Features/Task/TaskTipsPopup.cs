/// <summary>Tells that the next branch quest can be taken.</summary>
public class TaskTipsPopup : Window
{
	private static TaskTipsPopup instance;

	public static TaskTipsPopup getInstance ()
	{
		return instance != null ? instance : instance = new UnityEngine.GameObject ("TaskTipsPopup").AddComponent<TaskTipsPopup> ();
	}

	protected override void OnStart ()
	{
		setSize (400, 200);
		UICreate.createLabel (content, "可以接取新的支线任务了", 40, -80, 320, 30, 22).name = "tipsLabel";
	}
}

/// <summary>What the walking tip says.</summary>
public enum TipOption { Walking }

/// <summary>A tip on the main screen while the role walks on its own.</summary>
public class WarmTip : UnityEngine.MonoBehaviour
{
	private static WarmTip instance;
	private UILabel label;

	public static WarmTip GetInstance ()
	{
		if (instance == null) {
			instance = UICreate.create<WarmTip> (DataUtils.getMainPanelGo, 0, -200);
			instance.label = UICreate.createLabel (instance.gameObject, "", 0, 0, 200, 30, 20);
			instance.label.name = "warmTip";
		}
		return instance;
	}

	/// <summary>Shows the tip; with hide, it goes again.</summary>
	public void Show (TipOption option, bool hide)
	{
		label.text = "自动寻路中";
		gameObject.SetActive (!hide);
	}
}

/// <summary>The newcomer guide's window: none shows in this build unless set.</summary>
public static class NewBieWindow
{
	public static bool isShow;
}

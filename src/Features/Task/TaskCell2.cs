using UnityEngine;

/// <summary>A row of the quest tracker, named by its quest's id: the name and the first step's progress.</summary>
public class TaskCell2 : MonoBehaviour
{
	public TaskVO data;
	public UIEventListener.VoidDelegate onSelect;
	private UILabel lblName, lblDesc;
	private int left;

	void Awake ()
	{
		lblName = UICreate.createLabel (gameObject, "", 10, -8, 230, 26, 20);
		lblName.name = "taskName";
		lblDesc = UICreate.createLabel (gameObject, "", 10, -34, 230, 26, 18);
		lblDesc.name = "taskDesc";
		BoxCollider box = gameObject.AddComponent<BoxCollider> ();
		box.center = new Vector3 (125, -30, 0);
		box.size = new Vector3 (250, 60, 0);
		UIEventListener.Get (gameObject).onClick = onClick;
	}

	public void setValue (TaskVO vo)
	{
		data = vo;
		name = vo.id + "";
		lblName.text = vo.name;
		lblDesc.text = vo.childList.Count > 0 ? vo.childList [0].progress + "/" + vo.childList [0].total : "";
	}

	/// <summary>The tracked row, the quest tracker's first, which the platform's TASK key taps.</summary>
	public static TaskCell2 Instance { get { return TaskPanel.instance == null ? null : TaskPanel.instance.GetComponentInChildren<TaskCell2> (); } }

	public void onClick (GameObject g)
	{
		if (onSelect != null)
			onSelect (gameObject);
	}

	/// <summary>Counts the quest's time left down on the row, each second.</summary>
	public void setCountDown ()
	{
		left = data.left_time;
		CancelInvoke ("countDown");
		InvokeRepeating ("countDown", 0, 1);
	}

	private void countDown ()
	{
		lblDesc.text = TimeTransform.getInstance ().transSeconds5 (Mathf.Max (left--, 0));
	}

	/// <summary>The row tells where the accepted quest leads.</summary>
	public void setAcceptedDesc ()
	{
		lblDesc.text = "前往" + JsonUtil.getString (ConfigManager.getInstance ().getMiniJson ("scene"), data.traceVO.routeVO.sceneId + ".name");
	}
}

using AssemblyCSharp;
using Proto;

/// <summary>
/// The five elements trial's property choice (push 80400929, "rFiveSelectPropeety"): a button per
/// property offered; the one clicked is sent ("sFiveSelectProperty") and the window closes.
/// </summary>
public class FiveElementsWindow : Window
{
	private static readonly string[] names = { "", "金", "木", "水", "火", "土" };
	private Proto80400929 data;

	void Awake ()
	{
		AppFacade.getInstance ().RegisterMediator (new FiveElementsMediator (FiveElementsMediator.NAME, this));
	}

	protected override void OnStart ()
	{
		setSize (400, 200);
		if (data != null)
			setData (data);
	}

	public void setData (Proto80400929 msg)
	{
		data = msg;
		if (content == null)
			return;
		for (int i = 0; i < msg.property.Count; i++) {
			int p = msg.property [i];
			Button b = UICreate.createButton (content, names [p], 60 + i * 70, -100, 60, 50, 22);
			b.name = "property" + p;
			b.onClick = g => {
				AppFacade.getInstance ().SendNotification ("sFiveSelectProperty", p);
				destroy ();
			};
		}
	}

	public override void destroy ()
	{
		AppFacade.getInstance ().RemoveMediator (FiveElementsMediator.NAME);
		base.destroy ();
	}
}

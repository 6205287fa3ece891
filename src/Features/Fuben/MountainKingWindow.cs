/*
 * Shows the Mountain King ranking as one label per row, numbered from 1 in list order. A push that
 * comes before the window has its content is kept and drawn in OnStart.
 */
using AssemblyCSharp;
using Proto;

/// <summary>The Mountain King ranking (push 80401602, "setMountainKingRankingData"): a row per player, by rank.</summary>
public class MountainKingWindow : Window
{
	private Proto80401602 data;

	/// <summary>
	/// Registered in Awake, before OnStart, so a ranking push is caught early.
	/// </summary>
	void Awake ()
	{
		AppFacade.getInstance ().RegisterMediator (new MountainKingMediator (this));
	}

	protected override void OnStart ()
	{
		setSize (500, 400);
		if (data != null)
			setMountainKingRankingData (data);
	}

	public void setMountainKingRankingData (object body)
	{
		data = (Proto80401602)body;
		if (content == null)
			return;
		for (int i = 0; i < data.rank_list.Count; i++)
			UICreate.createLabel (content, (i + 1) + "  " + data.rank_list [i].name + "  " + data.rank_list [i].score, 40, -30 - i * 32, 420, 30, 20).name = "rank" + i;
	}

	void OnDestroy ()
	{
		AppFacade.getInstance ().RemoveMediator (MountainKingMediator.NAME);
	}
}

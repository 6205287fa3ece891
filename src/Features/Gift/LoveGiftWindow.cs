/*
 * Asks for the love gift on start and again on refreshData. setData rebuilds the award icons and
 * the draw button from each reply, and the button sends sDrawLoveGift.
 */
using UnityEngine;
using Proto;

/// <summary>The love gift: its awards and a button that draws it while its state is 1 (0 nothing yet, 2 drawn).</summary>
public class LoveGiftWindow : Window
{
	private GameObject awards;
	private Button btnDraw;

	protected override void OnStart()
	{
		setSize(500, 360);
		awards = UICreate.createGameObject(content, 60, -100, 0);
		awards.name = "awards";
		btnDraw = UICreate.createButton(content, "", 250, -250, 152, 58, 24);
		btnDraw.name = "btnDraw";
		btnDraw.onClick = go => AppFacade.getInstance().SendNotification("sDrawLoveGift");
		AppFacade.getInstance().RegisterMediator(new LoveGiftMediator(this));
		AppFacade.getInstance().SendNotification("sLoveGiftInfo");
	}

	public void setData(Proto51401806 data)
	{
		// Destroy takes effect at the end of the frame, so removing children while looping over
		// the transform is allowed. The old icons are cleared on every reply.
		foreach (Transform t in awards.transform)
			Destroy(t.gameObject);
		for (int i = 0; i < data.awards.Count; i++)
		{
			// Icons sit 90 apart, so award 2 is at x 180.
			ToolImage img = UICreate.create<ToolImage>(awards, i * 90, 0, 0);
			img.name = "award" + i;
			ToolVO vo = MoreUtil.PackVo(data.awards[i].id.ToString());
			vo.counts = data.awards[i].amount;
			img.Value = vo;
		}
		btnDraw.setText(LanUtil.getValue(data.state == 2 ? "15" : "101187"));
		btnDraw.enable = data.state == 1;
	}

	public void refreshData()
	{
		AppFacade.getInstance().SendNotification("sLoveGiftInfo");
	}

	public override void destroy()
	{
		AppFacade.getInstance().RemoveMediator(LoveGiftMediator.NAME);
		base.destroy();
	}
}

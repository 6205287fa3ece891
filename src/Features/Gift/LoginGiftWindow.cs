using System.Collections.Generic;
using UnityEngine;

/// <summary>The daily login gifts, a LoginGiftListCell row per day.</summary>
public class LoginGiftWindow : Window
{
	private DragList list;

	protected override void OnStart()
	{
		setSize(900, 500);
		list = new DragList(content, new Vector4(450, -220, 880, 420), DragList.Horizontal, "giftList");
		list.setCell<LoginGiftListCell>(90, 880);
		AppFacade.getInstance().RegisterMediator(new LoginGiftMediator(this));
		AppFacade.getInstance().SendNotification("sLoginGiftInfo");
	}

	/// <summary>With as many days as rows (after a claim), each row is given its day again in place.</summary>
	public void setData(List<LoginGiftListVO> days)
	{
		List<DragListCell> cells = list.getTileList.cellList;
		if (cells.Count != days.Count)
			list.setListData(days);
		else
			for (int i = 0; i < days.Count; i++)
				cells[i].show(list.getTileList.items[i] = days[i]);
	}

	public override void destroy()
	{
		AppFacade.getInstance().RemoveMediator(LoginGiftMediator.NAME);
		list.dispose();
		base.destroy();
	}
}

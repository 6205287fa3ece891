using UnityEngine;
using Proto;

/// <summary>The first recharge reward: one button that recharges (outside: PayWindow), claims, or shows it claimed.</summary>
public class FirstChargeWindow : Window
{
	private Button btnAward;
	private int status;

	protected override void OnStart()
	{
		setSize(600, 400);
		btnAward = UICreate.createButton(content, "", 300, -280, 152, 58, 24);
		btnAward.name = "btnAward";
		btnAward.onClick = OnAward;
		AppFacade.getInstance().RegisterMediator(new FirstChargeMediator(this));
		AppFacade.getInstance().SendNotification("sGetChargeInfo");
	}

	public void SetData(object data)
	{
		status = ((Proto51401801)data).status;
		btnAward.setText(LanUtil.getValue(status == 0 ? "100905" : status == 1 ? "101187" : "15"));
		btnAward.enable = status != 2;
	}

	public void rGetAward()
	{
		SetData(new Proto51401801 { status = 2 });
	}

	/// <summary>Gold came in (a recharge, say): the status is asked again.</summary>
	public void updateGold()
	{
		AppFacade.getInstance().SendNotification("sGetChargeInfo");
	}

	private void OnAward(GameObject go)
	{
		if (status == 1)
			AppFacade.getInstance().SendNotification("sGetChargeAward");
		else
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("PayWindow"));
	}

	public override void destroy()
	{
		AppFacade.getInstance().RemoveMediator(FirstChargeMediator.NAME);
		base.destroy();
	}
}

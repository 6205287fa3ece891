using System;
using UnityEngine;

/// <summary>
/// The prompt for newly got equipment: a text, the item, and a button that closes the prompt and
/// runs the callback.
/// </summary>
public class NewBieEquip : Window
{
	private static NewBieEquip instance;
	private string tips, itemId, btnText;
	private Action callback;

	public static NewBieEquip getInstance()
	{
		if (instance == null)
			instance = new GameObject("NewBieEquip").AddComponent<NewBieEquip>();
		return instance;
	}

	/// <summary>The three flags choose the guide's timer and frame styles, which this build does not draw.</summary>
	public void showWindow(string tips, string itemId, string btnText, Action callback, bool autoWear, bool bind, bool mask)
	{
		this.tips = tips;
		this.itemId = itemId;
		this.btnText = btnText;
		this.callback = callback;
		show();
	}

	protected override void OnStart()
	{
		setSize(360, 230);
		UICreate.createLabel(content, tips, 20, -10, 320, 30, 20).name = "tipsLabel";
		ToolImage image = UICreate.create<ToolImage>(content, 60, -90);
		image.Value = MoreUtil.PackVo(itemId);
		UICreate.createLabel(content, ToolUtil.getItemNameWithColor(itemId), 120, -80, 220, 30, 20).name = "nameLabel";
		Button btn = UICreate.createButton(content, btnText, 180, -180);
		btn.name = "btnEquip";
		btn.onClick = go => {
			destroy();
			callback();
		};
	}

	public override void destroy()
	{
		instance = null;
		base.destroy();
	}
}

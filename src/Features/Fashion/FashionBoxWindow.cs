using System.Collections.Generic;
using UnityEngine;

/// <summary>The fashion box: the outfits to pick one from, and the model wearing the one looked at.</summary>
public class FashionBoxWindow : Window
{
	public static FashionBoxWindow Instance;
	private BoxViewPanel view;
	private DragList list;

	protected override void OnStart()
	{
		Instance = this;
		setSize(974, 535);
		view = UICreate.create<BoxViewPanel>(content);
		list = new DragList(content, new Vector4(680, -280, 560, 460), DragList.Horizontal, "fashionList");
		list.setCell<BoxToolPanelItem>(200, 180, 3, 6, 420, -60);
		list.setListData(FashionBoxDataControl.Instance.list);
	}

	public void ShowFashion(EquipVO vo)
	{
		view.SetData(new Dictionary<int, EquipVO> { { FashionBoxDataControl.Instance.fashionIndex, vo } });
	}

	public override void destroy()
	{
		Instance = null;
		list.dispose();
		base.destroy();
	}
}

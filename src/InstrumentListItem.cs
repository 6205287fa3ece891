/*
 * Cell showing one instrument inside a locked image slot. Clicking it sends
 * INSTRUMENT_SMELT_PUTOUT with the cell's InstrumentVO.
 */
using Proto;
using UnityEngine;

public class InstrumentListItem : DragListCell
{
	public LockImage itemImage;
	
	//物品
	public InstrumentVO data;
	
	//物品背景
	public UISlicedSprite itemBg;
	
	public override void clean ()
	{
		base.clean();
	}
	
	protected override void createChildren()
	{
		onClick = onItemClick;
		
		// The guard keeps the image slot from being built twice if createChildren runs again.
		if(itemImage==null)
		{
			GameObject obj = new GameObject ();
			obj.AddComponent<UIDragPanelContents>();
			itemImage = obj.AddComponent<LockImage> ();
			obj.name = "itemImage";
			// The slot shares the cell's layer so that the same camera renders it.
			obj.layer = gameObject.layer;
			obj.transform.parent = gameObject.transform;
			itemImage.setSize (PackUtil.packImageWidth, PackUtil.packImageHeight);
			itemImage.enable = false;
			itemImage.setLocation (40, 3);
			itemImage.cellType = 12;
			itemImage.setPackImageDepth (2);
			
			itemBg = UICreate.createImageGrid (itemImage.gameObject, 0, 0);
			itemBg.depth = 1;
		}
		base.createChildren ();
	}
	
	protected override void setData(object data)
	{
		// The typed data is kept before base.setData, and the image value is assigned afterwards.
		this.data = data as InstrumentVO;
		base.setData (data);
		itemImage.Value = this.data;
	}

	private void onItemClick(GameObject obj)
	{
		AppFacade.getInstance().SendNotification (GameCommand.INSTRUMENT_SMELT_PUTOUT, data);
	}
}

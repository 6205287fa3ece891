/*
 * Fills a list cell with ten item slots arranged as two rows of five. setData shows one item or a
 * list of items in those slots, and blanks the slots that have no entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	public class HunrChestListItem : DragListCell
	{
		private List<ToolImage> imageList;
		
		protected override void createChildren()
		{
			base.createChildren();
			
			imageList = new List<ToolImage>();
			
			// Slots step 115 across and 92 down; for example, i=7 gives column 2 and row 1, so
			// x=-230+230=0 and y=-15-92=-107.
			for(int i=0; i<10; i++)
			{
				GameObject item = new GameObject("item" + i.ToString("D2"));
			
				item.transform.parent = this.transform;
				
				item.AddComponent<UIDragPanelContents>();
				
				ToolImage toolImage = item.AddComponent<ToolImage>();
				
				toolImage.cellType = 12;
				
				toolImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
				
				toolImage.setLocation(-230 + (i%5)*115, -15 - Mathf.FloorToInt(i/5)*92, 0);
				
				toolImage.setDepth(3);
				
				imageList.Add(toolImage);
			}
		}
		
		protected override void setData(object v)
		{
			imageList[0].Value = v as ToolVO;
			
			if(v == null) return;
			
			List<ToolVO> list = v as List<ToolVO>;
			if(list == null) list = new List<ToolVO> { v as ToolVO };
			
			// At most ten entries are shown, one for each image created in createChildren.
			for(int i=0; i<imageList.Count; i++)
			{
				imageList[i].Value = i < list.Count ? list[i] : null;
			}
		}

		public override void clean()
		{
		}
	}
}

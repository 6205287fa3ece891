/*
 * A drag-list page holding six illusion slots in a three-by-two grid; the slots are created on the
 * first setData and reused afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using Proto;

public class SpoorIllusionListPage : DragListCell
{
    private bool isCreated = false;

    private List<SpoorIllusionItem> itemList = new List<SpoorIllusionItem>();

    public override void clean()
    {
        base.clean();
    }

    protected override void createChildren()
    {
    }

    private void init()
    {
        // 创建光翼预览物体
        for (int i = 0; i < 6; i++)
        {
            // x steps by 149 from -147 (-147, 2, 151); y is 105 for slots 0 to 2 and -98 for slots
            // 3 to 5.
            SpoorIllusionItem cell = UICreate.create<SpoorIllusionItem>(gameObject,
                -147 + i % 3 * 149, 105 - i / 3 * 203, 0);
            cell.name = "SpoorIllusionItem" + i;
            itemList.Add(cell);
        }
        isCreated = true;
    }

    protected override void setData(object obj)
    {
        base.setData(obj);
        // Only the first six entries are shown; any further entries in the list are not displayed.
        List<SpoorIllusionInfo> list = obj as List<SpoorIllusionInfo>;
        if (!isCreated)
            init();
        for (int i = 0; i < 6; i++)
		{
            // Slots beyond the list are hidden; a reused page shows them again for a longer list.
            itemList[i].gameObject.SetActive(i < list.Count);
            if (i < list.Count)
                itemList[i].setData(list[i]);
		}
    }
}

/*
 * A list cell that shows one item's icon by its ItemVO ID and passes clicks on to that icon. Data
 * set before createChildren runs is stored and applied once the icon exists.
 */
using UnityEngine;
using AssemblyCSharp;
using Proto;
public class MagicItem : DragListCell
{
    ToolImage toolImg;
    ItemVO myData;
    protected override void createChildren()
    {
        onClick = Click;
        base.createChildren();
        toolImg = UICreate.create<ToolImage>(this.gameObject, 0f, 0f);
        toolImg.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        toolImg.cellType = 12;
        toolImg.showItemCount = false;
        this.toolImg.setBoxColliderPro(Vector3.zero, Vector3.zero);
        // Applies data that setData stored before toolImg existed.
        if (myData != null)
        { 
            setData(myData);
        }
    }
    void Click(GameObject go)
    {
        toolImg.OnClick();
    }
    protected override void setData(object data)
    {
        base.setData(data);
        this.myData = (data as ItemVO);
        if (toolImg != null)
            toolImg.Value = MoreUtil.PackVo((data as ItemVO).ID);

    }
}

/*
 * Shows one award item in a drag list: a lock image over a grid background, plus a gold glow
 * effect for items that ServingActivityUtil marks.
 */
using UnityEngine;
using AssemblyCSharp;

public class SpanRankListItem : DragListCell
{
    public LockImage itemImage;
    public ToolVO data;
    public UISlicedSprite itemBg;

    private UIEffect effect;
    private bool haveEffect;

    public override void clean()
    {
        base.clean();
    }

    protected override void createChildren()
    {
        if (itemImage == null)
        {
            GameObject img = new GameObject();
            // UIDragPanelContents on the image lets a drag that starts on it scroll the parent
            // list.
            img.AddComponent<UIDragPanelContents>();
            itemImage = img.AddComponent<LockImage>();
            img.name = "itemImage";
            img.layer = gameObject.layer;
            img.transform.parent = gameObject.transform;
            itemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            itemImage.setBoxColliderPro(Vector3.zero, new Vector3(100, PackUtil.packImageHeight));
            itemImage.setLocation(40, 3 , -1);
            itemImage.cellType = 12;
            itemImage.setPackImageDepth(2);
            itemBg = UICreate.createImageGrid(itemImage.gameObject, 0, 0);
            itemBg.depth = 1;
        }
        
        base.createChildren();
    }

    protected override void setData(object data)
    {
        this.data = data as ToolVO;
        base.setData(data);
        itemImage.Value = this.data;
        haveEffect = ServingActivityUtil.showLighEffect(this.data.id);
        // The effect is created only the first time an item needs it, then switched on or off as
        // the cell is reused for other items.
        if (effect == null && haveEffect)
        {
            effect = UICreate.createEffect(itemImage.gameObject, UrlManager.ModelPath("GUI_qianghua_gold", "effects/equipEffect"), 0f, 0f);
        }
        if (effect != null) effect.gameObject.SetActive(haveEffect);

        // The cell's own background collider is turned off, so input falls to the image's box
        // collider set up in createChildren.
        bgCollider.enabled = false;
    }

    public override void showEffect(bool canSelfShow)
    {
        // The glow shows only when the list allows it and the current item qualifies.
        if (effect != null) effect.gameObject.SetActive(canSelfShow && haveEffect);
    }
}

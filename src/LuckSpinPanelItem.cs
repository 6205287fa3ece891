/*
 * Shows one prize slot of the spin wheel. Start creates the item icon and begins loading the ring
 * effect, SetTool fills the icon from a ProtoItem, and SetEnable shows or hides the effect.
 * SetTool needs Start to have run, since the icon only exists after it.
 */
using System;
using UnityEngine;

using Proto;
using AssemblyCSharp;

public class LuckSpinPanelItem : MonoBehaviour
{
    private GameObject content;
    private UISprite toolSelect;
    private ToolImage thingImage;
    private ToolVO toolVO;
    private GameObject effectObejct;

    private string id = "";

    void Start()
    {
        thingImage = UICreate.create<ToolImage>(gameObject, 0f, 0f);
        thingImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        thingImage.showBind = true;
        thingImage.isCountLabelShow = true;
        thingImage.cellType = 12;
        thingImage.can_click = true;
        thingImage.setBoxColliderPro(new Vector3(0f, 0f, 0f), new Vector3(100f, 100f, 1f));
        thingImage.onClick = delegate(GameObject go)
        {
        };
        // The effect arrives asynchronously; until loadUpDateEffectComplete runs, effectObejct is
        // null and SetEnable does nothing.
        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_luckeyRing", "effects"), this.loadUpDateEffectComplete, null, null, null, 2);
    }

    private void loadUpDateEffectComplete(LoadParam param)
    {
        // If the bundle lacks the asset, the item has no effect. Otherwise the effect is parented
        // to this item, reset to unit scale at the origin and hidden.
        if (param.assetbundle.Load("GUI_luckeyRing", typeof(GameObject)) == null)
            return;
        effectObejct = UnityEngine.Object.Instantiate(param.assetbundle.Load("GUI_luckeyRing", typeof(GameObject))) as GameObject;
        effectObejct.transform.parent = base.transform;
        effectObejct.transform.localScale = Vector3.one;
        effectObejct.transform.localPosition = new Vector3(0f, 0f, 0f);
        effectObejct.gameObject.SetActive(false);
    }

    public void SetTool(ProtoItem itemData)
    {
        id = itemData.id.ToString();
        toolVO = new ToolVO();
        toolVO = MoreUtil.PackVo(id);
        toolVO.counts = itemData.amount;
        toolVO.bind = itemData.bind;
        this.thingImage.Value = this.toolVO;
    }

    public void SetEnable(bool isEnable)
    {
        if (effectObejct != null)
            effectObejct.gameObject.SetActive(isEnable);
    }
}

/*
 * Displays one spoor effect model with arrow buttons to step through spoor ids, a wear button, a
 * name sprite and a status label. Start builds the widgets. loadModel or an arrow click picks
 * showId, reads that spoor's effect name from the SpoorUtil config and asks LoadManager to load
 * it. LoadSpoorComplete then swaps in the new instance and refreshes the name sprite, arrows and
 * status text. The showSpoor flag is shared state: hideSpoor clears it, showSpoorEffect sets it,
 * and a repeating timer re-applies it to the model every 1.5 seconds.
 */
using UnityEngine;
using System.Collections.Generic;
public class SpoorModel : MonoBehaviour
{
    /// <summary>
    /// showId is the spoor on display and wearId the one worn; whether they match decides the wear
    /// button text and the id that wear sends.
    /// </summary>
    public int showId = 1; 
    public int wearId = 0;
    public GameObject spoor;
    /// <summary>
    /// Atlas backgrounds whose Clean is called in OnDestroy.
    /// </summary>
    List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();

    CustomInlayButton btnLeft;
    CustomInlayButton btnRight;
    Button btnWear;

    UIAtlasSimpleBg name;

    UILabel lblStatus;
    private bool showSpoor = true;

    void Start()
    {
        btnLeft = UICreate.createCustomInlayButton(gameObject, "leftArrow", "leftArrow", "leftArrow", "", 219, -249, OnArrowClick, "commonEquip", true);
        btnLeft.setDepth(2);
        btnLeft.setSize(50, 58);

        btnRight = UICreate.createCustomInlayButton(gameObject, "rightArrow", "rightArrow", "rightArrow", "", 612, -249, OnArrowClick, "commonEquip", true);
        btnRight.setDepth(2);
        btnRight.setSize(50, 58);

        // The label is one of two text keys, chosen by whether showId equals wearId; setText
        // repeats this choice after every load.
        btnWear = UICreate.createButton(gameObject,showId == wearId ? LanUtil.getValue("108405"): LanUtil.getValue("108404"), 410, -448);
        btnWear.setSize(125, 60);
        btnWear.setDepth(1);
        btnWear.onClick = wear;

        name = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("spoor", "mlgm", "uiatlas"),93,-187);
        name.depth = 1;
        cleanList.Add(name);
        lblStatus = UICreate.createLabel(gameObject, "", 362, -81,100, 30);
        lblStatus.depth = 1;
        lblStatus.fontSize = 24;

        // The 250×250 collider on the name sprite's object makes that area clickable, and a click
        // opens the preview.
        BoxCollider bc = name.gameObject.AddComponent<BoxCollider>();
        bc.size = new Vector3(250, 250);
        bc.center = new Vector3(312, -66);
        UIEventListener.Get(bc.gameObject).onClick = showPreview;
    }

    /// <summary>
    /// Run by InvokeRepeating after each load. Deactivating and then setting the active state to
    /// showSpoor re-enables the model each tick while the flag is true, and keeps it hidden while
    /// the flag is false.
    /// </summary>
    private void repeatShowSpoor()
    {   
        if (spoor != null)
        {
            spoor.gameObject.SetActive(false);
            spoor.gameObject.SetActive(showSpoor);            
        }
    }



    /// <summary>
    /// Clears showSpoor before opening the preview, so the repeating timer does not bring the model
    /// back while the preview is open.
    /// </summary>
    private void showPreview(GameObject go)
    {
        hideSpoor();
        SpoorPreview.getInstance().showWindow(showId);
    }

    public void hideSpoor()
    {
        if (spoor != null)
            spoor.SetActive(false);
        showSpoor = false;        
    }

    /// <summary>
    /// A nonzero id becomes both showId and wearId. With 0, the id comes from the level: count =
    /// spoor_lv/10, plus 1 below SpoorPanel.MAX_LVL, and index count-1 of spoor_ids is used. For
    /// example, spoor_lv 23 gives 2+1=3, which reads spoor_ids.2. If MAX_LVL is 70 and the level is
    /// 70, count is 7 and the code reads spoor_ids.6.
    /// </summary>
    public void loadModel(int _showId = 0)
    {
        if (_showId != 0)
        {
            wearId = showId = _showId;
        }
        else
        {
            int count = SpoorWindow.data.spoor_lv / 10 + (SpoorWindow.data.spoor_lv == SpoorPanel.MAX_LVL ? 0 : 1);
            showId = JsonUtil.getInt(SpoorUtil.getConfig(), "spoor_ids." + (count - 1));
        }        

        // effectName is also passed as customParam; LoadSpoorComplete uses it to pick the asset
        // from the bundle and to name the instance.
        string effectName ="GUI_" + JsonUtil.getString(SpoorUtil.getConfig(), "spoor." + showId + ".effectName");
        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(effectName, "effects/spoor"), LoadSpoorComplete, effectName);
     }

    private void wear(GameObject go)
    {        
        // Sends 0 when the displayed spoor is already worn, otherwise showId.
        AppFacade.getInstance().SendNotification("sWearSpoor", showId == wearId ? 0:showId);
    }

    void OnArrowClick(GameObject go)
    {
        // spoorCount is the number of keys under the config's "spoor" object.
        int spoorCount = (JsonUtil.getMiniObject(SpoorUtil.getConfig(), "spoor") as Dictionary<string, object>).Keys.Count;
        if(go != null)
        {

            switch (go.name)
            {
                case "rightArrow":
                    // Only the ones digit of showId is compared, so stepping stays within the
                    // current group of ten. With spoorCount 7, showId 13 becomes 14 and 17 stays
                    // 17. The model is reloaded even when showId did not change.
                    if (showId % 10 < spoorCount)
                        showId++;
                    break;
                case "leftArrow":
                    if (showId % 10 > 1)
                        showId--;
                    break;
            }

            string effectName = "GUI_" + JsonUtil.getString(SpoorUtil.getConfig(), "spoor." + showId + ".effectName");
            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(effectName, "effects/spoor"), LoadSpoorComplete, effectName);
        }
    }

    void OnDestroy()
    {
        foreach (var item in cleanList)
        {
            item.Clean();
        }
        cleanList.Clear();
    }

    void setArrowEnable()
    {        
        // Arrow enabling is checked against the ones digit, with fixed bounds of 1 and 7.
        btnRight.setEnable(showId % 10 < 7);
        btnLeft.setEnable(showId % 10 > 1);
    }

    GameObject masterpieceEffect;
    /// <summary>
    /// Destroys the previous instance first, so only one spoor model is a child of this object. The
    /// new one is placed at a fixed local position, and its shaders are reset through EffectUitl.
    /// </summary>
    private void LoadSpoorComplete(LoadParam param)
    {
        if (spoor != null)
        {
            Destroy(spoor);
        }

        spoor = Instantiate(param.assetbundle.Load(param.customParam.ToString(), typeof(GameObject))) as GameObject;
        spoor.SetActive(true);
        spoor.transform.parent = transform;
        spoor.name = param.customParam.ToString();
        spoor.transform.localScale = Vector3.one;
        spoor.transform.localPosition = new Vector3(458, -240, -200);
        EffectUitl.resetShader(spoor.transform);

        name.spriteName = JsonUtil.getString(SpoorUtil.getConfig(), "spoor." + showId +".name");        
        setArrowEnable();

        // The timer is cancelled before it is restarted, so repeated loads never run more than one
        // repeatShowSpoor timer.
        CancelInvoke("repeatShowSpoor");
        InvokeRepeating("repeatShowSpoor", 1.5f,1.5f);
        setText();

    }

    /// <summary>
    /// Attaches the loaded effect under the child path "Dummy003/beishi_" + showId + "0" (for
    /// example "Dummy003/beishi_30" for showId 3). It returns early if a child with the effect's
    /// name is already there, so the effect is never attached twice.
    /// </summary>
    void InitSpoorComplete(LoadParam param)
    {
        string masterpiecePath = "Dummy003/beishi_" + showId + "0";
        if (spoor.transform.FindChild(masterpiecePath + "/" + param.customParam.ToString()) != null) return;

        masterpieceEffect = Instantiate(param.assetbundle.Load(param.customParam.ToString(), typeof(GameObject))) as GameObject;
        masterpieceEffect.transform.parent = spoor.transform.FindChild(masterpiecePath);
        masterpieceEffect.name = param.customParam.ToString();
        masterpieceEffect.transform.localScale = Vector3.one;
        masterpieceEffect.transform.localEulerAngles = Vector3.zero;
        masterpieceEffect.transform.localPosition = Vector3.zero;
        EffectUitl.resetShader(masterpieceEffect.transform);
    }

    internal void setText()
    {
        // The spoor counts as unlocked when its ones digit is at most spoor_lv/10 + 1. For
        // example, spoor_lv 23 gives 3, so showId 13 is enabled and 14 is not. The enabled flag
        // picks the status format and also enables or disables the wear button.
        bool enable = showId % 10 <= SpoorWindow.data.spoor_lv / 10 + 1;
        lblStatus.text = string.Format(enable ? LanUtil.getValue(110960) : LanUtil.getValue(110961),LanUtil.getValue(108430+showId%10));
        btnWear.enable = enable;
        btnWear.setText(showId == wearId ? LanUtil.getValue("108405") : LanUtil.getValue("108404"));
    }

    /// <summary>
    /// Sets the flag before showing the model, so the repeating timer keeps it visible afterwards.
    /// </summary>
    internal void showSpoorEffect()
    {
        showSpoor = true;
        if(spoor!=null)
        spoor.SetActive(showSpoor);
    }
}

/*
 * Builds a ranking screen with a strip of rank categories read from RankDataCenter's config, a
 * paged list of ranked rows, the player's own row, a model panel, and flower and friend buttons
 * for the role being shown. OnStart builds the widgets and fills the category strip 0.1 seconds
 * later. OnLaterStart registers RankingMediator and then requests rank type 1 through the
 * "sGetRankList" notification. Replies arrive through setDatas, which replaces or appends rows,
 * and through setModel, which picks the model and records the role that the buttons act on.
 * destroy disposes the lists, resets RankDataCenter's selection and unregisters the mediator.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using AssemblyCSharp;

public class RankingWindow : Window
{
    /// <summary>
    /// Registered in OnLaterStart and removed by its name "RankingMediator" in destroy.
    /// </summary>
    private RankingMediator mediator;

    /// <summary>
    /// Ranked rows; when it needs another page it calls newDataCallBack.
    /// </summary>
    private DragList dragList;
    /// <summary>
    /// One RankImageCell per category listed under the config key "type", filled by
    /// delaySetImageList.
    /// </summary>
    private DragList titleDragList;

    /// <summary>
    /// A call to show() that arrives before initUI finishes sets isWaiting, and the end of initUI
    /// replays show() once.
    /// </summary>
    private bool isCreate = false;
    private bool isWaiting = false;

    /// <summary>
    /// Rank config from RankDataCenter.getConfig, read by the keys "type", "&lt;rankType&gt;.name",
    /// "&lt;rankType&gt;.proName" and "&lt;rankType&gt;.modelPath".
    /// </summary>
    private Dictionary<String, object> configData;

    private UILabel titleLal;
    private UILabel lbl_couple;

    private UISprite rightBgImage;
    /// <summary>
    /// The player's own ranking row, shown below the list and filled from "rankRecord" in setDatas.
    /// </summary>
    private RankingListCell myHangInfo;

	public RankModelPanel modelPanel;

    /// <summary>
    /// Static flag that is true from OnStart until destroy.
    /// </summary>
    public static bool IsRanking = false;

	public static GameObject rankWindow;

    private UISprite modelBg;
    private UISprite titleBg;
    private UISprite bgSprite;
    private UISprite myrankBg;

    /// <summary>
    /// Role of the last "roles" entry shown by setModel, or 0 before any; SendFlower and BeFriend
    /// act on this id.
    /// </summary>
    private long currRoleId;
    private UIAtlasSimpleBg sendFlower;
    private UIAtlasSimpleBg beFriend;

	/// <summary>
	/// Set by the constructor, so it points to the most recently created window.
	/// </summary>
	public static RankingWindow instance;

	public RankingWindow()
    {
		instance = this;
    }
	
	protected override void OnStart()
	{
		isModel = true;
        this.setSize(974, 535);
        this.initUI();
        IsRanking = true;
		gameObject.transform.localScale = Vector3.one;

        // Invoke finds the method by its name string, so renaming delaySetImageList would stop the
        // categories from filling without any compile error.
        Invoke("delaySetImageList", 0.1f);
	}

    public void SetCoupleName(string name)
    {
        lbl_couple.text = name;
    }


    protected override void OnLaterStart()
	{
		base.OnLaterStart();
        // First request: rank type 1 with isFirstTime 0. The mediator is registered before the
        // notification is sent so that the reply can reach this window.
        Hashtable ht = new Hashtable();
        ht.Add("rankType",1);
        ht.Add("isFirstTime",0);
         mediator = new RankingMediator(this);
        AppFacade.getInstance().RegisterMediator(mediator);
        AppFacade.getInstance().SendNotification("sGetRankList", ht);
	}
    public string GetName(int id)
    {
        // The as-cast yields null when the cell at id is not a RankingListCell, and the method
        // then returns null instead of a name.
        RankingListCell cell = dragList.getTileList.cellList[id]as RankingListCell;
        if (cell == null) return null;
        return cell.nameLabel.text;

    }
    protected void initUI()
    {
		
        // Loaded first because delaySetImageList and setDatas both read configData.
        configData = RankDataCenter.getConfig();

        this.gameObject.name = "ranking";
        GameObject ButtonList = new GameObject("ButtonList");
        ButtonList.layer = content.layer;
        ButtonList.transform.parent = content.transform;

        GameObject myhangInfo = UICreate.createGameObject(this.content, 0, 0, 0);
        myHangInfo = myhangInfo.AddComponent<RankingListCell>();
        myHangInfo.transform.localPosition = new Vector3(559,-474,-2);

        modelBg = UICreate.createUISprite(content, "defaultBaseboard1", 273, -325, null, null, 0);
        modelBg.depth = 1;
        modelBg.SetDimensions(457, 363);
        modelBg.name = "ModelBg";

        bgSprite = UICreate.createUISprite(this.content, "defaultBaseboard2", 500, -324, null, null, 0);
        bgSprite.SetDimensions(929, 382);
        bgSprite.name = "BgSprite";


        titleBg = UICreate.createUISprite(content, "titleBg2", 732, -157, null, null, 0);
        titleBg.SetDimensions(458, 33);
        titleBg.depth = 1;
        titleBg.name = "TitleBg";


        rightBgImage = UICreate.createUISprite(this.content, "defaultBaseboard6", 732, -342, null, null, 0);
        rightBgImage.name = "rightBg";
        rightBgImage.SetDimensions(442, 330);

        titleLal = UICreate.createLabel(this.content, LanUtil.getValue("100381"), 0, 0, 100, 30, 20);
        titleLal.transform.localPosition = new Vector3(521, -157, 0);
        titleLal.name = "TitleLabel";

        lbl_couple = UICreate.createLabel(this.content, "label", 0, 0, 100, 30, 20);
        lbl_couple.pivot = UIWidget.Pivot.Center;
        lbl_couple.transform.localPosition = new Vector3(250, -488, 0);
        lbl_couple.name = "lbl_couple";
        lbl_couple.depth = 2;
        // Hidden until set_lbl_couple or ShowCoupleName turns it on.
        lbl_couple.gameObject.SetActive(false);


        //赠送花
        sendFlower = UICreate.createUIAtlasSimpleBg(this.content, UrlManager.ModuleAtlasPath("ranking", "send_flower", "uiatlas"), 102, -445, 80, 80, 0);
        sendFlower.depth =2;
        sendFlower.gameObject.AddComponent<UIButtonScale>();
        BoxCollider collider1 = sendFlower.gameObject.AddComponent<BoxCollider>();
        // The collider takes the icon's width and height so that the whole 80 by 80 icon is
        // clickable.
        collider1.size = new Vector3(sendFlower.width, sendFlower.height);
        UIEventListener.Get(collider1.gameObject).onClick = SendFlower;

        //成为好友
        beFriend = UICreate.createUIAtlasSimpleBg(this.content, UrlManager.ModuleAtlasPath("ranking", "be_friend", "uiatlas"), 440, -445, 80, 80, 0);
        beFriend.depth = 2;
        beFriend.gameObject.AddComponent<UIButtonScale>();
        BoxCollider collider2 = beFriend.gameObject.AddComponent<BoxCollider>();
        collider2.size = new Vector3(beFriend.width, beFriend.height);
        UIEventListener.Get(collider2.gameObject).onClick = BeFriend;


        this.dragList = new DragList(this.content, new Vector4(172, -106, 436, 287), DragList.Horizontal, "dragList");
        this.dragList.setCell<RankingListCell>(54, 436, 1, 1, 170);
        this.dragList.setLocation(558, -218, -1);
        this.dragList.setBarVisible(false);
        // Delegate.Combine adds OnDragFinish to any handlers that are already attached instead of
        // replacing them.
        this.dragList.uiDPanel.onDragFinished = (UIDraggablePanel.OnDragFinished)Delegate.Combine(this.dragList.uiDPanel.onDragFinished, new UIDraggablePanel.OnDragFinished(this.OnDragFinish));
        this.dragList.isNeedToLoadNextData = true;
        this.dragList.autoRefreshNextPageCallBack = new VoidCallback(this.newDataCallBack);
        // Each time the list completes, the couple label is rechecked through set_lbl_couple.
        dragList.onComplete = onDragComplete;

        this.titleDragList = new DragList(this.content, new Vector4(401, -6, 920, 106), DragList.Vertical, "titleDragList");
        this.titleDragList.setCell<RankImageCell>(99, 106, 1, 1, 0, -4);
        this.titleDragList.setLocation(98, -76, -1);
        this.titleDragList.setBarLocation(769, -100, -2);
        this.titleDragList.setBarVisible(false);

        modelPanel = content.AddComponent<RankModelPanel>();
        modelPanel.name = "Model";

		
		
        // Marked as created only after every widget exists, so that a show() made earlier and
        // replayed here finds them ready.
        this.isCreate = true;
        if (isWaiting)
        {
            isWaiting = false;
            this.show();
        }

		// One above the parent depth, so the two lists and the title draw above the window's own
		// layers.
		this.dragList.depth = this.getParentDepth() + 1;
		this.titleDragList.depth = this.getParentDepth() + 1;
		this.titleLal.depth = this.getParentDepth() + 1;
		
		

    }

    private void BeFriend(GameObject go)
    {
        // Players below level 2 get no response from the click.
        if (PlayerData.getInstance().data.lvl >= 2)
        {
            FriendUtil.addTo(currRoleId, FriendUtil.TYPE_GOODFRIEND);
        }
        


    }

    private void SendFlower(GameObject go)
    {
        // Sending flowers to one's own role only shows an alert.
        if (currRoleId == PlayerData.getInstance().data.roleId)
        {
            OperateAlert.getInstance().show(LanUtil.getValue(110077));
            return;
        }
        if (RankModelPanel.instance != null)
        {
            RankModelPanel.instance.SetModelVisible(false);
        }
        // Stores the target role in MarryUtil.selectedUserId, then opens the flower window through
        // the "menuOpen" notification.
        MarryUtil.selectedUserId = currRoleId;
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("chooseFlowerWindow", 0, 0, null));
    }
    private void onDragComplete(GameObject obj)
    {
        // Started by name so that destroy can stop it with the same string.
        StartCoroutine("set_lbl_couple");
    }

    IEnumerator set_lbl_couple()
    {
        // After one second, rank type 14 shows the couple text built from the name in cell 1 (the
        // second row); any other type hides the label.
        yield return new WaitForSeconds(1);
        if (type == 14)
        {
            lbl_couple.text = string.Format(LanUtil.getValue(110594), GetName(1));
            lbl_couple.gameObject.SetActive(true);
        }
        else
        {
            lbl_couple.gameObject.SetActive(false);
        }
    }

    private void OnDragFinish()
    {
        // A list panel dragged to y -250 or lower springs to (1,1,1) with strength 15; for
        // example, y -260 springs back and y -200 stays where it is.
        if (this.dragList.uiPanel.transform.localPosition.y <= -250) SpringPanel.Begin(this.dragList.uiPanel.gameObject, Vector3.one, 15f);
    }

    private void delaySetImageList()
	{
		// Each entry under "type" becomes a category; an entry 3 gives name "3.name" from config
		// and index 3. A non-numeric entry makes Convert.ToInt32 throw.
		List<object> titleMenu = JsonUtil.getMiniObject(configData, "type") as List<object>;
		List<object> titleList = new List<object>();
		for (int i = 0, length = titleMenu.Count; i < length; i++)
		{
			Hashtable obj = new Hashtable();
			obj.Add("name", JsonUtil.getString(configData, titleMenu[i] + ".name"));
			obj.Add("index", Convert.ToInt32(titleMenu[i]));
			titleList.Add(obj);
		}
		this.titleDragList.setListData(titleList);
		titleList = null;
	}

	private void newDataCallBack()
    {
        Hashtable sendO = new Hashtable();
        // Next-page request: the rank type is the currently selected category, and isFirstTime 1
        // marks it as a follow-up page.
        sendO.Add("rankType", RankDataCenter.currentSelectedImage);
        sendO.Add("isFirstTime", 1);
        AppFacade.getInstance().SendNotification("sGetRankList", sendO);
    }

    public override void show()
    {
        base.show();
        this.isHaveModel = true;
        if (!this.isCreate)
        {
            // Recorded so that initUI can replay show() once the widgets exist.
            this.isWaiting = true;
        }
        else this.gameObject.transform.localScale = Vector3.one;
    }

    public void ShowCoupleName(bool isShow)
    {
        lbl_couple.gameObject.SetActive(isShow);
    }

    public override void destroy()
    {
		rankWindow = null;
        this.dragList.dispose();
        this.dragList = null;
        this.titleDragList.dispose();
        this.titleDragList = null;


        IsRanking = false;
        modelPanel.disposeAll();

        myHangInfo.clean();
        titleBg = null;
        bgSprite = null;
        myrankBg = null;
        if (modelBg != null)
        {
            modelBg = null;
        }

        if (beFriend != null)
        {
            beFriend.Clean();
            beFriend = null;
        }

        if (sendFlower!=null)
        {
            sendFlower.Clean();
            sendFlower = null;
        }
        // Stops a pending couple-label update so it cannot run after the widgets are released.
        StopCoroutine("set_lbl_couple");
        // Clears the shared selection so the next opening starts with nothing selected; -1 stands
        // for no index.
        RankDataCenter.currentSelectedIndexCell = null;
        RankDataCenter.currentSelectedImageCell = null;
        RankDataCenter.currentSelectedImage = -1;
        RankDataCenter.currentSelectedIndex = -1;

        AppFacade.getInstance().RemoveMediator("RankingMediator");
		// Unloads the module's "ranking" atlas resource before the base window is destroyed.
		LoadManager.getInstance().removeResource (UrlManager.ModelPath("ranking","uiatlas"));
        base.destroy();
    }

    /// <summary>
    /// Rank type of the last non-empty reply; set_lbl_couple compares it with 14.
    /// </summary>
    private int type;
    public void setDatas(object obj)
    {
        Hashtable message = obj as Hashtable;
        // An empty list shows an alert. If its rank type differs from type, the rows, the model
        // and the player's row are cleared; type itself is left unchanged.
        if ((message["list"] as List<object>).Count <= 0 || (message["list"] as List<object>) == null)
        {
            OperateAlert.getInstance().show(LanUtil.getValue("100382"));
            if (type != (int)message["rankType"])
            {
                dragList.setListData(message["list"] as List<object>);
                modelPanel.setMountOrPetModel("", "");
                myHangInfo.mySelfSetData(null, (int)message["rankType"]);
            }
        }
        else
        {
            // A dataType of 1 appends a page to the rows; any other value replaces them.
            type = (int)message["rankType"];
        	int dataType = (int)message["dataType"];
			myHangInfo.mySelfSetData(message["rankRecord"] as Proto.ProtoRankRecord,(int)message["rankType"]);
            titleLal.text = JsonUtil.getString(configData, (int)message["rankType"] + ".proName");
             LanUtil.ChangeToLabel(titleLal, content);
            if (dataType == 1)
            {
                this.AddNewDatas(message["list"] as List<object>);
            }
            else
            {
                // The empty list first clears the old cells, then the new list is set.
                this.dragList.setListData(new List<object>());
                this.dragList.setListData(message["list"] as List<object>);
               
            }
        }
        
    }

    public void AddNewDatas(List<object> arr)
    {
        // Null or empty pages are ignored.
        if (arr != null && arr.Count > 0)
        {
            gameObject.transform.localScale = Vector3.one;
            dragList.addNewData(arr);
        }
        

    }

    public void setModel(Proto.Proto50100702 vo)
    {
        // The model kind comes from "<rank_type>.modelPath". The flower and friend buttons are
        // shown only when that kind is "roles".
        String modelPath = JsonUtil.getString(configData, vo.rank_type + ".modelPath");

        sendFlower.gameObject.SetActive(modelPath == "roles");
        beFriend.gameObject.SetActive(modelPath == "roles");

        switch (modelPath)
        {
            case "roles":
                // Stored before the model is built, so the buttons act on this role from now on.
                currRoleId = vo.role_id;
                UsData usData = new UsData();
                usData.gender = vo.sex;
                usData.career = vo.career;
                usData.srcCid = AnUtil.getUserCId(vo.career, vo.sex);

                usData.category = "roles";
                usData.nickname = "";
                usData.hp = 1;
                usData.kind = AnKind.USER;
                usData.wingId = vo.top_wing_id;
                usData.wingLvl = vo.top_wing_level;
                usData.allIntensifyLvl = vo.equip_refine_view_index;
                usData.masterpiece = vo.fairy_act;
                usData.spoorId = vo.spoor_id;
                usData.IsUI = true;

                // Each equipment or fashion slot is added only when its id is non-zero; a 0 leaves
                // the slot empty.
                if(vo.clothes!=0)
                {
                    EquipVO gA = new EquipVO();
                    gA = gA.getInstanceEquipVo(gA, vo.clothes.ToString());
                    usData.equipList.Add(ToolUtil.PART_CLOTH, gA);

                }
                if(vo.weapon!=0)
                {
                    EquipVO equipvo = new EquipVO();
                    equipvo = equipvo.getInstanceEquipVo(equipvo, vo.weapon.ToString());
                    equipvo.intensifyLevel = vo.weapon_refine_lvl;
                    usData.equipList.Add(ToolUtil.PART_WEAPON, equipvo);
                }
                if(vo.fashion_clothes!=0)
                {
                    EquipVO equipvo = new EquipVO();
                    equipvo = equipvo.getInstanceEquipVo(equipvo, vo.fashion_clothes.ToString());
                    usData.fashionList.Add(ToolUtil.PART_CLOTH, equipvo);

                }
                if(vo.fashion_weapon!=0)
                {
                    EquipVO equipvo = new EquipVO();
                    equipvo = equipvo.getInstanceEquipVo(equipvo, vo.fashion_weapon.ToString());
                    usData.fashionList.Add(ToolUtil.PART_WEAPON, equipvo);
                }

                modelPanel.setPeopleModel(usData);

                break;
            case "mounts":
                // Rank type 4 shows the mounter id; every other type under "mounts" shows
                // pet_sort.
                if(vo.rank_type != 4)//妖獸
                {
                    modelPanel.setMountOrPetModel("mounts", vo.pet_sort.ToString());
                }
                else//坐骑
                {
                    modelPanel.setMountOrPetModel("mounts", vo.mounter.ToString());
                }
                break;
            // Any other model path leaves the current model as it is.
            default:break;
        }

        
    }

    
}

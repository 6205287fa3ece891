/*
 * Drives the ball-selection panel of the sacrifice screen: five large ball sprites, each with a
 * name plate, plus a row of small avatar sprites built by CreateAvatarList. Each selection path
 * (ball click, avatar click, left and right buttons) ends by assigning currentIndex. The
 * property's setter sends "sSacrificeBallInfoReq" only when the index changes, and the handler
 * then sends "lSacrificeShowUIEffect" with the new ball's effect key. CreateSubviews must run
 * before the ball-click and left/right handlers, since they read the fields it fills.
 * DestroySubviews cleans every sprite it finds and releases the smoke effect resource.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AssemblyCSharp;

public class SacrificeBallPanel : MonoBehaviour
{
    private static int AvatarCount = 5;
    /// <summary>
    /// Four x,y pairs, one for each ball slot that is not in the middle; SortAvatarList hands them
    /// out in order to the balls that are not selected.
    /// </summary>
    private float[] positionArray = {340f,-90f,670f,-90f,243f,-285f,768f,-285f};
	private Vector3 CenterPosition = new Vector3(410,-133,0); //正视图，中间球的的位置。
	/// <summary>
	/// Backing field for currentIndex; it starts at -1 so that the first assignment of 0 in
	/// CreateSubviews counts as a change and sends a request.
	/// </summary>
	private int _currentIndex = -1;
    /// <summary>
    /// Side length of the square collider on each avatar sprite.
    /// </summary>
    private static int WidthOfSprite = 138;
    /// <summary>
    /// Added to NGUI's next free depth so avatar sprites draw above earlier widgets.
    /// </summary>
    private static int BaseDepth = 5;
    private static float TweenDuration = 0.3f;
    private UIAtlasSimpleBg fireSpirit1;
    private UIAtlasSimpleBg fireSpirit2;
    private UIAtlasSimpleBg iceSpirit1;
    private UIAtlasSimpleBg iceSpirit2;
    private UIAtlasSimpleBg waterSoul1;
    private UIAtlasSimpleBg waterSoul2;
    private UIAtlasSimpleBg andrew1;
    private UIAtlasSimpleBg andrew2;
    private UIAtlasSimpleBg thunderSoul1;
    private UIAtlasSimpleBg thunderSoul2;
    private List<GameObject> arrList = null;
    private GameObject smokeGO;
    /// <summary>
    /// These two hold the last avatar created and the last sprite rescaled; DestroySubviews cleans
    /// whatever they point at.
    /// </summary>
    private UIAtlasSimpleBg tempSprite = null;
    private UIAtlasSimpleBg temp = null;

    public void CreateSubviews()
    {
        // Ball 0 starts in its selected 01 texture and the other four in their unselected 02
        // texture, matching the currentIndex of 0 set below. Each ball has a 154x154 picture with
        // a 132x44 name plate about 80 units below it.
        fireSpirit1 = UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("sacrificeAtlas","firespirit01","uiatlas"),155,-300,154,154,0f);
        fireSpirit2 = UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("sacrificeAtlas","firespirit","uiatlas"),160,-380,132,44,0f);
        iceSpirit1 = UICreate.createUIAtlasSimpleBg( this.gameObject,UrlManager.ModuleAtlasPath("sacrificeAtlas","icespirit02","uiatlas"),355,-205,154,154,0f);
        iceSpirit2 = UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("sacrificeAtlas","icespirit","uiatlas"),360,-285,132,44,0f);
        waterSoul1 = UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("sacrificeAtlas","watersoul02","uiatlas"),545,-120,154,154,0f);
        waterSoul2 = UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("sacrificeAtlas","watersoul","uiatlas"),550,-200,132,44,0f);
        andrew1 = UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("sacrificeAtlas","andrew02","uiatlas"),730,-167,154,154,0f);
        andrew2 = UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("sacrificeAtlas","andrew","uiatlas"),733,-245,132,44,0f);
        thunderSoul1 = UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("sacrificeAtlas","thundersoul02","uiatlas"),845,-300,154,154,0f);
        thunderSoul2 = UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("sacrificeAtlas","thundersoul","uiatlas"),850,-380,132,44,0f);
        fireSpirit1.setDepth(1);
        fireSpirit2.setDepth(1);
        iceSpirit1.setDepth(1);
        iceSpirit2.setDepth(1);
        waterSoul1.setDepth(1);
        waterSoul2.setDepth(1);
        andrew1.setDepth(1);
        andrew2.setDepth(1);
        thunderSoul1.setDepth(1);
        thunderSoul2.setDepth(1);
        // Only the large ball sprites get colliders, so the name plates are not clickable.
        AddEventListen(fireSpirit1.gameObject);
        AddEventListen(iceSpirit1.gameObject);
        AddEventListen(waterSoul1.gameObject);
        AddEventListen(andrew1.gameObject);
        AddEventListen(thunderSoul1.gameObject);
		// This goes through the setter, so the info request for ball 0 is sent here.
		currentIndex = 0;

		// 飞舞神珠特效
		Invoke("LoadEffect", 0.5f);
    }

	private void LoadEffect()
    {
		// The index is cast straight to SacrificeBallType to pick the effect key.
		AppFacade.getInstance ().SendNotification ("lSacrificeShowUIEffect", SacrificeUtil.GetEffectKeyStringWithType(((SacrificeBallType)currentIndex)));
    }

	void AddEventListen(GameObject go)
    {
        // A 120x120 box collider lets NGUI's raycast hit the sprite so the click listener fires.
        BoxCollider boxCollider = go.AddComponent<BoxCollider>();
        boxCollider.size = new Vector2(120,120);
        UIEventListener.Get(go).onClick=OnSelected;
    }

	/// <summary>
	/// Switches the selected ball by matching the clicked object's name against each ball key. A
	/// click on the ball that is already selected returns before anything changes, which also stops
	/// OnUnSelect from turning that ball back to its unselected texture.
	/// </summary>
	private void OnSelected(GameObject go)
    {
		int oldIndex = currentIndex;
        string goName = go.name;
        if(goName.Contains("firespirit"))
        {
            if(oldIndex == 0)
                return;
            // The new ball gets its 01 texture before currentIndex changes; the old ball is reset
            // afterwards from oldIndex.
            fireSpirit1.Url = UrlManager.ModuleAtlasPath("sacrificeAtlas","firespirit01","uiatlas");
            currentIndex = 0 ;
        }else if (goName.Contains("icespirit"))
        {
            if(oldIndex == 1)
                return;
            iceSpirit1.Url = UrlManager.ModuleAtlasPath("sacrificeAtlas","icespirit01","uiatlas");
            currentIndex = 1 ;            
        }else if (goName.Contains("watersoul"))
        {
            if(oldIndex == 2)
                return;
            waterSoul1.Url = UrlManager.ModuleAtlasPath("sacrificeAtlas","watersoul01","uiatlas");
            currentIndex = 2 ;            
        }else if(goName.Contains("andrew"))
        {
            if(oldIndex == 3)
                return;
            andrew1.Url = UrlManager.ModuleAtlasPath("sacrificeAtlas","andrew01","uiatlas");
            currentIndex = 3 ;            
        }else if(goName.Contains("thundersoul"))
        {
            if(oldIndex == 4)
                return;
            thunderSoul1.Url = UrlManager.ModuleAtlasPath("sacrificeAtlas","thundersoul01","uiatlas");
            currentIndex = 4 ;            
        }
		// Reverts the previous ball to its 02 texture. For example, going from water (2) to andrew
		// (3) sets andrew01 first and then watersoul02.
		OnUnSelect(oldIndex);

		// 飞舞神珠特效
		AppFacade.getInstance ().SendNotification ("lSacrificeShowUIEffect", SacrificeUtil.GetEffectKeyStringWithType(((SacrificeBallType)currentIndex)));
    }
    
    /// <summary>
    /// Maps an index from 0 to 4 back to its ball and restores that ball's unselected 02 texture;
    /// any other value changes nothing.
    /// </summary>
    private void OnUnSelect(int index)
    {
        switch(index)
        {
        case 0:
        {
            fireSpirit1.Url = UrlManager.ModuleAtlasPath("sacrificeAtlas","firespirit02","uiatlas");
            break ;
        }
        case 1:
        {
            iceSpirit1.Url = UrlManager.ModuleAtlasPath("sacrificeAtlas","icespirit02","uiatlas");
            break ;
        }
        case 2:
        {
            waterSoul1.Url = UrlManager.ModuleAtlasPath("sacrificeAtlas","watersoul02","uiatlas");
            break ;
        }
        case 3:
        {
            andrew1.Url = UrlManager.ModuleAtlasPath("sacrificeAtlas","andrew02","uiatlas");
            break ;
        }
        case 4:
        {
            thunderSoul1.Url = UrlManager.ModuleAtlasPath("sacrificeAtlas","thundersoul02","uiatlas");
            break ;
        }
        }

    }

    /// <summary>
    /// Null checks skip sprites that were never created; the avatar sprites in arrList are cleaned,
    /// but the list itself is kept.
    /// </summary>
    public void DestroySubviews()
    {
        if(arrList != null)
        {
            int count = arrList.Count;
            for(int i = 0;i < count;i++)
            {
                UIAtlasSimpleBg tempItem = arrList[i].GetComponent<UIAtlasSimpleBg>();
                tempItem.Clean();
                tempItem = null;
            }
        }
        if(fireSpirit1 != null)
        {
            fireSpirit1.Clean();
            fireSpirit1 = null;
        }
        if(fireSpirit2 != null)
        {
            fireSpirit2.Clean();
            fireSpirit2 = null;
        }
        if(waterSoul1 != null)
        {
            waterSoul1.Clean();
            waterSoul1 = null;
        }
        if(waterSoul2 != null)
        {
            waterSoul2.Clean();
            waterSoul2 = null;
        }
        if(andrew1 != null)
        {
            andrew1.Clean();
            andrew1 = null;
        }
        if(andrew2 != null)
        {
            andrew2.Clean(); 
            andrew2 = null;
        }
        if(thunderSoul1 != null)
        {
            thunderSoul1.Clean();
            thunderSoul1 = null;
        }
        if(thunderSoul2 != null)
        {
            thunderSoul2.Clean();
            thunderSoul2 = null;
        }
        if(iceSpirit1 != null)
        {
            iceSpirit1.Clean();
            iceSpirit1 = null;
        }
        if(iceSpirit2 != null)
        {
            iceSpirit2.Clean();
            iceSpirit2 = null;
        }
        if(tempSprite != null)
        {
            tempSprite.Clean();
            tempSprite = null;
        }
        if(temp != null)
        {
            temp.Clean();
            temp = null;
        }
		// Releases the smoke effect bundle that LoadEffectComplete instantiates from.
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("Jisi_smoke", "effects/Sacrifice"));
	
		
    }
   
	/// <summary>
	/// Load callback for the smoke effect: instantiates the Jisi_smoke asset, parents it under this
	/// panel, sets its local scale and position there and resets its shaders.
	/// </summary>
	private void LoadEffectComplete(LoadParam param)
	{
		smokeGO = UnityEngine.Object.Instantiate(param.assetbundle.Load("Jisi_smoke")) as GameObject;
		smokeGO.transform.parent = this.gameObject.transform;
		smokeGO.transform.localScale = Vector3.one;
		smokeGO.transform.localPosition = new Vector3(502, -188, 0);
		smokeGO.name = "SmokeEffect";
		EffectUitl.resetShader (smokeGO.transform, false);
	}

    //在透视图中，每个球的位置。
    private void CreateAvatarList()
    {
        // Builds one avatar for each ball type from 0 to 4 and names it with its sprite name, so
        // GetIndexWithSpriteName can map a click or a sort back to an index.
        arrList = new List<GameObject>();
        for(int i =0;i <  AvatarCount; i ++)
        {
            tempSprite =  UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("sacrificeAtlas",SacrificeUtil.GetSpriteNameWithType((SacrificeBallType)i),"uiatlas"),0f, 0f, 1, 1, 0f);
            tempSprite.name = SacrificeUtil.GetSpriteNameWithType((SacrificeBallType)i);
            tempSprite.depth = BaseDepth + NGUITools.CalculateNextDepth(this.gameObject);
            arrList.Add(tempSprite.gameObject);
            BoxCollider bxc = tempSprite.gameObject.AddComponent<BoxCollider>();
            bxc.size = new Vector2(WidthOfSprite,WidthOfSprite);
            UIEventListener.Get(tempSprite.gameObject).onClick=OnAvatarDidClick;
        }
        // Writes the backing field rather than the property, so no info request is sent for this
        // starting index.
        _currentIndex = SacrificeUtil.GetIndexWithOpenType();
        SortAvatarList();
    }
     private void BeginTweenAlpha()
    {
    }

    private void ResetAlpha()
    {
    }
    
    private void SortAvatarList()
    {//按照当前位置对对象进行排序并显示。 球的缩放在这。每个球的位置固定。
        // Walks all five avatars. The one whose index equals _currentIndex is hidden, and each
        // other one takes the next pair from positionArray at half scale. If list slot 2 is the
        // selected one, slots 0, 1, 3 and 4 go to (340,-90), (670,-90), (243,-285) and (768,-285).
        int num = 0;
        int k = 0;
        while (num < 5)
        {
            GameObject temp = arrList[num];
            if(SacrificeUtil.GetIndexWithSpriteName(temp.name) == _currentIndex)
            {
                temp.gameObject.SetActive(false);
            }else
            {
                temp.transform.localPosition = new Vector3(positionArray[k*2],positionArray[k*2+1],0);
                SetSpriteScale(temp,true);
                temp.gameObject.SetActive(true);
                k ++;
            }
            num ++;
        }

    }

    private void UpdateBallBgSprite()
    {
    }

    /// <summary>
    /// Stores the sprite in the temp field, then sets its scale to half when scale is true and to
    /// full size otherwise; objects without a UIAtlasSimpleBg are left alone.
    /// </summary>
    private void SetSpriteScale(GameObject obj,bool scale)
    {
        temp = obj.GetComponent<UIAtlasSimpleBg>();

        if(temp == null)
            return;
        BoxCollider temBX = temp.GetComponent<BoxCollider>();
        if(scale)
        {
            temp.SetLocScale(0.5f,0.5f,0);
        }else
        {
            temp.SetLocScale(1,1,0);
        }
    }
    
    /// <summary>
    /// Steps the selection back one ball, wrapping from 0 to 4; the setter sends the info request.
    /// </summary>
    private void OnLeftButtonDidClick(GameObject obj)
    {
		int currentTempIndex =  currentIndex;
		currentTempIndex -= 1;
		if(currentTempIndex < 0)
			currentTempIndex = 4;

		currentIndex = currentTempIndex;

		// 飞舞神珠特效
		AppFacade.getInstance ().SendNotification ("lSacrificeShowUIEffect", SacrificeUtil.GetEffectKeyStringWithType(((SacrificeBallType)currentIndex)));
    }
    
    /// <summary>
    /// Steps the selection forward one ball, wrapping from 4 to 0.
    /// </summary>
    private void OnRightButtonDidClick(GameObject obj)
    {
		int currentTempIndex =  currentIndex;
		currentTempIndex += 1;
		if(currentTempIndex >= 5)
			currentTempIndex = 0;

		currentIndex = currentTempIndex;

		// 飞舞神珠特效
		AppFacade.getInstance ().SendNotification ("lSacrificeShowUIEffect", SacrificeUtil.GetEffectKeyStringWithType(((SacrificeBallType)currentIndex)));
    }
    
    /// <summary>
    /// Maps the avatar's name back to a ball index and selects that ball.
    /// </summary>
    private void OnAvatarDidClick(GameObject obj)
    {
        currentIndex = SacrificeUtil.GetIndexWithSpriteName(obj.name);

		// 飞舞神珠特效
		AppFacade.getInstance ().SendNotification ("lSacrificeShowUIEffect", SacrificeUtil.GetEffectKeyStringWithType(((SacrificeBallType)currentIndex)));
    }

    /// <summary>
    /// Exposes the selected ball index. Setting a new value sends "sSacrificeBallInfoReq" with it,
    /// which SacrificeCommand passes to the proxy's sBallInfo, and then calls BeginTweenAlpha;
    /// assigning the same value does nothing.
    /// </summary>
    public int currentIndex
    {
        get
        {
            return _currentIndex;
        }
        set
        {
            if(_currentIndex != value)
            {
                _currentIndex = value;
                AppFacade.getInstance().SendNotification("sSacrificeBallInfoReq", _currentIndex);
                BeginTweenAlpha();
            }
        }
    }

}

/*
 * Builds and refreshes the sacrifice info panel: background and frame, a normal and an advanced
 * sacrifice button, remaining-count and cost labels for each, the reward name and item image, and
 * a rule button. The selected ball index comes from GetCurrentIndexDelegate and falls back to 0
 * when it is not set. Both sacrifice paths send "sSacrificeResultInfoReq" with a SacrificeSendVO
 * (type 0 for normal, 1 for advanced), which SacrificeCommand hands to the proxy's sBallSacrifice.
 * UpdateInfoPanel fills the widgets from SacrificeUtil's static values and must run only after
 * CreateSubviews has created them.
 */
using UnityEngine;
using AssemblyCSharp;

public class SacrificeInfoPanel : MonoBehaviour {
    
    /// <summary>
    /// Supplies the selected ball index, which is read each time a request is sent or the panel is
    /// refreshed rather than stored here.
    /// </summary>
    public SacrificeBallPanelCurrentIndexEventHandler GetCurrentIndexDelegate;
    UIAtlasSimpleBg bgSprite;
    UIAtlasSimpleBg bgframe;
    UISprite nButton;
    AtlasButton aButton;
    UIAtlasSimpleBg nMultipleAward;
    UIAtlasSimpleBg aMultipleAward;
    UILabel nLeftLabel;
    UILabel aLeftLabel;
    UILabel awardLabel;
    UIAtlasSimpleBg introduceLabel;
    MoneyLabel nMoneyLabel;
    MoneyLabel aMoneyLabel;
    ToolImage awardImage;
  
    public void CreateSubviews()
    {
        // Each widget takes NGUITools.CalculateNextDepth when it is created, so widgets made later
        // draw over earlier ones; most are parented to bgSprite and placed relative to it.
        bgSprite = UICreate.createUIAtlasSimpleBg(this.gameObject,  UrlManager.ModuleAtlasPath("sacrificeAtlas", "sacrifice_bg", "uiatlas"), 499, -279, 1, 1, 0);
        bgSprite.name = "BgSprite";
		bgSprite.depth = NGUITools.CalculateNextDepth (this.gameObject);
        bgframe = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("sacrificeAtlas", "kuang", "uiatlas"), 500, -280, 1, 1, 0);
        bgframe.name = "BgFrame";
        bgframe.SetDimensions(953, 480);
        nButton = UICreate.createUISprite(bgSprite.gameObject, "Button_defaultImage", -255, -172, OnNormalButtonDidClick);
        nButton.SetDimensions(125,60);
		nButton.depth = NGUITools.CalculateNextDepth (this.gameObject);

		// The button caption sits one depth above the button so it renders on top.
		UILabel myText2 = UICreate.createLabel(nButton.gameObject,"[b]"+LanUtil.getValue(102203)+"[-]",-40,0,100,30);
		myText2.effectStyle = UILabel.Effect.Outline;
		myText2.depth = nButton.depth + 1;

		aButton = UICreate.createAtlasBtn (bgSprite.gameObject, UrlManager.ModuleAtlasPath("vip", "vip_normal", "uiatlas"), LanUtil.getValue(102204), 265, -172, 125, 60);
        aButton.name = "ButtonAdvanced";
        aButton.onClick = OnAdvancedButtonDidClick;
		aButton.SetDepth (NGUITools.CalculateNextDepth (this.gameObject));
        nMultipleAward = UICreate.createUIAtlasSimpleBg(bgSprite.gameObject, UrlManager.ModuleAtlasPath("sacrificeAtlas", "sacrifice_award_n", "uiatlas"), -370, -172, 1, 1, 0);
        nMultipleAward.name = "MultipleLabelNormal";
		nMultipleAward.depth =  NGUITools.CalculateNextDepth (this.gameObject);
        aMultipleAward = UICreate.createUIAtlasSimpleBg(bgSprite.gameObject, UrlManager.ModuleAtlasPath("sacrificeAtlas", "sacrifice_award_a", "uiatlas"), 380, -172, 1, 1, 0);
        aMultipleAward.name = "MultipleLabelAdvanced";
		aMultipleAward.depth = NGUITools.CalculateNextDepth (this.gameObject);

        nLeftLabel = UICreate.createLabel(bgSprite.gameObject, "label", 0, 0, 100, 30);
        nLeftLabel.name = "LeftTimesLabelNormal";
        // UpdateInfoPanel overwrites the starting counts and costs set below.
        nLeftLabel.text = string.Format(LanUtil.getValue(102200), "10");
        nLeftLabel.pivot = UIWidget.Pivot.Center;
        nLeftLabel.transform.localPosition = new Vector3(-250, -132, 0);
		nLeftLabel.depth = NGUITools.CalculateNextDepth (this.gameObject);
        aLeftLabel = UICreate.createLabel(bgSprite.gameObject, "label", 0, 0, 100, 30);
        aLeftLabel.name = "LeftTimesLabelAdvanced";
        aLeftLabel.text = string.Format(LanUtil.getValue(102200), "10");
        aLeftLabel.pivot = UIWidget.Pivot.Center;
        aLeftLabel.transform.localPosition = new Vector3(265, -132, 0);
		aLeftLabel.depth = NGUITools.CalculateNextDepth (this.gameObject);

        nMoneyLabel = UICreate.createMoneyLabel(bgSprite.gameObject, 2, -290, -215, -0.01f);
        nMoneyLabel.setText("1000");
        nMoneyLabel.setDepth(NGUITools.CalculateNextDepth(this.gameObject));
        aMoneyLabel = UICreate.createMoneyLabel(bgSprite.gameObject, 3, 230, -215, -0.01f);
        aMoneyLabel.setText("1000");
        aMoneyLabel.setDepth(NGUITools.CalculateNextDepth(this.gameObject));

        awardLabel = UICreate.createLabel(bgSprite.gameObject, "label", 0, 0, 100, 30);
        awardLabel.name = "AwardLabel";
        awardLabel.text = string.Format(LanUtil.getValue(102201), SacrificeUtil.GetColorBallNameWithType(SacrificeBallType.GOLD));
        awardLabel.pivot = UIWidget.Pivot.Center;
        awardLabel.transform.localPosition = new Vector3(0, -130, 0);
		awardLabel.depth = NGUITools.CalculateNextDepth (this.gameObject);

        // The collider matches the 84x24 sprite, so a click anywhere on the rule image opens the
        // description.
        introduceLabel = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("sacrificeAtlas", "ruledescription", "uiatlas"), 85, -75, 84, 24, 0);
        introduceLabel.name = "introduceLabel";
        introduceLabel.setDepth(NGUITools.CalculateNextDepth(this.gameObject));
        introduceLabel.gameObject.AddComponent<BoxCollider>().size = new Vector2(84, 24);
        UIEventListener.Get(introduceLabel.gameObject).onClick = OnIntroduceLabelDidClick;
        
        // Item icon for the reward; UpdateInfoPanel sets its value and whether it can be clicked.
        awardImage = UICreate.create<ToolImage>(bgSprite.gameObject, 0, 0, 0);
        awardImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        awardImage.transform.localPosition = new Vector3(0, -180, 0);
        awardImage.setPackImageDepth(NGUITools.CalculateNextDepth(this.gameObject));
        awardImage.cellType = PackCellType.PackCellType_Other;
        awardImage.name = "AwardImage";
    }

    /// <summary>
    /// Cleans the background, the award images and the advanced button, and only clears the fields
    /// for the labels and money labels; it then releases the shared sacrifice atlas resource.
    /// </summary>
    public void DestroySubviews()
    {
        if(bgSprite != null)
        {
            bgSprite.Clean();
            bgSprite = null;
        }

        if( aMultipleAward != null)
        { 
            aMultipleAward.Clean();
            aMultipleAward = null;
        }
        if( nMultipleAward != null)
        {
            nMultipleAward.Clean();
            nMultipleAward = null;
        }
        aLeftLabel = null;
        nLeftLabel = null;
        aMoneyLabel = null;
        nMoneyLabel = null;
        awardLabel = null;
        introduceLabel = null;
        if(aButton != null)
        {
            aButton.Clean();
            aButton = null;
        }
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("sacrificeAtlas","uiatlas"));
	
    }
    
    /// <summary>
    /// Checks the normal cost against bound gold first. If bound gold covers it, this plays the
    /// sound and sends. If bound gold plus gold together still fall short, it offers the recharge
    /// window. Otherwise it asks first and shows the shortfall; for example, a cost of 100 with 30
    /// bound gold shows 70.
    /// </summary>
    private void OnNormalButtonDidClick(GameObject obj)
    {
		if (SacrificeUtil.normal_consume > PlayerData.getInstance ().data.moneyData.bind_gold) {
			//绑金不足
				if (PlayerData.getInstance ().data.moneyData.gold + PlayerData.getInstance ().data.moneyData.bind_gold < SacrificeUtil.normal_consume) {

					// The static alert settings must be set before showWindow; the callback passed
					// to it is ShowRechargeWindow.
					MyAlert.cancelEnable = true;
					MyAlert.OK_STR = LanUtil.getValue(101909);
					MyAlert.CANCEL_STR = LanUtil.getValue(101910);
					MyAlert.getInstance ().showWindow (LanUtil.getValue(102217), this.ShowRechargeWindow);
				} else {
					bool noMoreShow = true;
					// Shows the prompt when no choice is stored for this key, or when the stored
					// value is false; "don't show again" sends at once.
					if(!NoMoreTipsWindow.tipsDic2.TryGetValue("SacrificeBindGoldNotEnough", out noMoreShow) || !noMoreShow)
					{
						string str = string.Format(LanUtil.getValue(102215), SacrificeUtil.normal_consume - PlayerData.getInstance().data.moneyData.bind_gold);
						NoMoreTipsWindow.boxShow = true;
						NoMoreTipsWindow.showPopup ("SacrificeBindGoldNotEnough", str, this.SendNormalSacrificeRequest,null, LanUtil.getValue (100205) ,LanUtil.getValue(102216));
					}
					else SendNormalSacrificeRequest();
				}
		} else {
			AudioManager.play("zhuhun",false);
			SendNormalSacrificeRequest();
		}
    }

	/// <summary>
	/// When charging is open, this closes the other windows and opens the payment window; otherwise
	/// it shows a notice.
	/// </summary>
	void ShowRechargeWindow()
	{
		if (MainWinUtil.isOpenCharge) {
			NewBieUtil.closeAllWin();
			AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("PayWindow", 0, 0, null));
		} else {
			OperateAlert.getInstance().show(LanUtil.getValue(102219));
		}
	}

    /// <summary>
    /// Sends a normal sacrifice (type 0) for the current ball and records the type in SacrificeUtil
    /// after sending.
    /// </summary>
    void SendNormalSacrificeRequest()
    {
        int index = 0;
        if(GetCurrentIndexDelegate != null)
        {
            index = GetCurrentIndexDelegate();
        }
        SacrificeSendVO sendVo = new SacrificeSendVO();
        sendVo.index = index;
        sendVo.type = 0;
        AppFacade.getInstance().SendNotification("sSacrificeResultInfoReq", sendVo);
		SacrificeUtil.sacrificeType = 0;
    }
    
    /// <summary>
    /// Sends an advanced sacrifice (type 1) with no currency check in this panel; the index falls
    /// back to 0 when no delegate is set.
    /// </summary>
    private void OnAdvancedButtonDidClick(GameObject obj)
    {
        int index = 0;
        if(GetCurrentIndexDelegate != null)
        {
            index = GetCurrentIndexDelegate();
        }
        SacrificeSendVO sendVo = new SacrificeSendVO();
        sendVo.index = index;
        sendVo.type = 1;
        AppFacade.getInstance().SendNotification("sSacrificeResultInfoReq", sendVo);
		SacrificeUtil.sacrificeType = 1;
    }
    
    private void OnIntroduceLabelDidClick(GameObject obj)
    {
        // Joins five rule lines with newlines for the intro window.
        string tips = LanUtil.getValue(102210) + "\n"+LanUtil.getValue(102211) + "\n"+LanUtil.getValue(102212) + "\n"+LanUtil.getValue(102213) + "\n"+LanUtil.getValue(102214);
        SacrificeIntroPanel.GetInstance().ShowWindow(LanUtil.getValue(102202),tips,null);
    }
    
    /// <summary>
    /// Refreshes the reward name, costs, remaining counts, button states and reward item for the
    /// current ball.
    /// </summary>
    public void UpdateInfoPanel()
    {
        int index = 0;
        if(GetCurrentIndexDelegate != null)
        {
            index = GetCurrentIndexDelegate();
        }
		awardLabel.text = string.Format(LanUtil.getValue(102201), SacrificeUtil.GetColorBallNameWithType((SacrificeBallType)index));
        nMoneyLabel.setText(MoneyConfig.makeMoneyString(SacrificeUtil.normal_consume, 2, true));
        aMoneyLabel.setText(MoneyConfig.makeMoneyString(SacrificeUtil.senior_consume, 3, true));
        // Negative remaining counts are shown as 0; for example, -1 shows 0.
        nLeftLabel.text = string.Format(LanUtil.getValue(102200), SacrificeUtil.normal_left_times < 0 ? 0 :SacrificeUtil.normal_left_times);
        aLeftLabel.text = string.Format(LanUtil.getValue(102200), SacrificeUtil.senior_left_times < 0 ? 0 :SacrificeUtil.senior_left_times);
        
        // With no normal attempts left, the button is tinted and its collider disabled so clicks
        // no longer reach OnNormalButtonDidClick.
        if(SacrificeUtil.normal_left_times > 0)
        {
            nButton.color = Color.white;
            nButton.GetComponent<BoxCollider>().enabled = true;
        }else
        {
            nButton.color = new Color(0, 255, 255, 255);
            nButton.GetComponent<BoxCollider>().enabled = false;
        }
        // The advanced button is greyed out when no advanced attempts remain.
        if(SacrificeUtil.senior_left_times > 0)
        {
            aButton.SetBtnGray(false);
        }else
        {
            aButton.SetBtnGray(true);
        }
        // The reward icon can be clicked only when money_amount is 0.
        awardImage.can_click = SacrificeUtil.money_amount == 0? true : false;   
        awardImage.Value = SacrificeUtil.toolVO;
    }
    
}

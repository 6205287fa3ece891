/*
 * Builds the hunter screen. OnStart sets the window size, and OnLaterStart draws a full background
 * and requests the module's atlas. Five clickable sprites are created only when that load calls
 * back into InitBtn. Each sprite's click either shows a rules popup, sends an enter request, or
 * opens the rank, award or shop module. On destroy the window releases an atlas resource before
 * the base teardown runs.
 */
using UnityEngine;

public class HunterWindow : Window
{
	private Button btnRank;
	
	private Button btnAward;
	
	private Button btnRule;
	
	private Button btnShop;

	private Button btnEnter;

	private SimpleBg centerBg;
	
	private UISprite rule;
	
	private UISprite enter;
	
	private UISprite rank;
	
	private UISprite award;
	
	private UISprite shop;

	private UIAtlas atlas = null;
	
	#region ui回调 
	protected override void OnStart ()
	{
		base.OnStart ();
		// Window is 1085x586; InitUI draws the background at 1125x626, which is 40 larger in each
		// direction.
		this.setSize (1085, 586);
	}
	
	protected override void OnLaterStart()
	{
		base.OnLaterStart();
		InitUI ();
	}
	
	/// <summary>
	/// Load callback from LoadModuleResource: the sprites need the loaded atlas, so they are built
	/// here rather than in InitUI. All five sit on y -475 at 108x112 and depth 1, above centerBg at
	/// depth 0.
	/// </summary>
	private void InitBtn(LoadParam param)
	{
		atlas = param.uiatlas;
		rule = UICreate.createUISprite (content, "rule", 80, -475, 
		                                new UIEventListener.VoidDelegate (
			(GameObject go) => {
			// Title text is wrapped in NGUI colour markup, where [rrggbb] starts the colour and
			// [-] ends it; the body text comes from another language key and the popup is 526x273.
			TipsPanel.getInstance().ShowWindow("[044d83]"+LanUtil.getValue(111100)+"[-]", LanUtil.getValue(110273), 526, 273, 20);
		}), atlas);
		
		rule.SetDimensions (108, 112);
		rule.depth = 1;
		rule.name = "rule";
		rule.MakePixelPerfect();
		
		enter = UICreate.createUISprite (content, "enter", 761, -475, 
		                                 new UIEventListener.VoidDelegate (
			(GameObject go) => {
			// Unlike the other buttons, this one sends a request notification rather than opening
			// a menu module.
			AppFacade.getInstance().SendNotification(GameCommand.S_ENTER_HUNTER);
		}), 
		                                 atlas);
		
		enter.SetDimensions (108, 112);
		enter.depth = 1;
		enter.name = "enter";
		enter.MakePixelPerfect();
		
		rank = UICreate.createUISprite (content, "rank", 1001, -475, 
		                                new UIEventListener.VoidDelegate (
			(GameObject go) => {
			// Rank, award and shop each open their module through MENU_OPEN with both extra params
			// set to 0.
			AppFacade.getInstance().SendNotification(CommandName.MENU_OPEN, new ModuleParam(ModuleName.HunterRank, 0, 0));
		}), atlas);
		
		rank.SetDimensions (108, 112);
		rank.depth = 1;
		rank.name = "rank";
		rank.MakePixelPerfect();
		
		award = UICreate.createUISprite (content, "award", 521, -475, 
		                                 new UIEventListener.VoidDelegate (
			(GameObject go) => {
			AppFacade.getInstance().SendNotification(CommandName.MENU_OPEN, new ModuleParam(ModuleName.HunterAward, 0, 0));
		}), 
		                                 atlas);
		
		award.SetDimensions (108, 112);
		award.depth = 1;
		award.name = "award";
		award.MakePixelPerfect();
		
		shop = UICreate.createUISprite (content, "shop", 881, -475, new UIEventListener.VoidDelegate (
			(GameObject go) => {
			AppFacade.getInstance().SendNotification(CommandName.MENU_OPEN, new ModuleParam(ModuleName.HunterShop, 0, 0));
		}), 
		                                atlas);
		
		shop.SetDimensions (108, 112);
		shop.depth = 1;
		shop.name = "shop";
		shop.MakePixelPerfect();
	}
	private void InitUI()
	{
		// Any "?" is stripped from the atlas path before loading, and InitBtn runs once the load
		// completes.
		LoadManager.getInstance ().LoadModuleResource (UrlManager.ModuleAtlasPath (ModuleName.Hunter, "", "uiatlas").Replace ("?", ""), InitBtn);
		// Placing the background at the negated window position cancels the window's own offset,
		// so the image stays at the parent's origin; for example, a window at (40, -20) puts the
		// background at (-40, 20).
		centerBg = UICreate.createSimpleBg (gameObject, UrlManager.GetImagesPath ("faction/hunterBg.png"), 
		                                       -(int)gameObject.transform.localPosition.x,- (int)gameObject.transform.localPosition.y, 1125, 626);
		centerBg.depth = 0;
		centerBg.name = "centerBg";
		// The default window background is hidden so that only the hunter image shows.
		if (bgSprite != null) bgSprite.gameObject.SetActive (false);
	}
	
	//充值
	private void onChargeClick (GameObject go)
	{
	}
	#endregion
	public override void destroy ()
	{
		// Resources are released before base.destroy tears down the window.
		LoadManager.getInstance ().removeResource (UrlManager.ModelPath (ModuleName.Hunter, "uiatlas"));
		base.destroy ();
	}
}

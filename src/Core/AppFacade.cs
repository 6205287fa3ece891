using PureMVC.Patterns;

/// <summary>
/// The game's facade: one instance, made on first use, holding every command and proxy of the tree.
/// </summary>
public class AppFacade : Facade
{
	static AppFacade instance;

	public static AppFacade getInstance()
	{
		if (instance == null)
		{
			instance = new AppFacade();
			instance.registerAll();
		}
		return instance;
	}

	/// <summary>Each command under every notification name its switch handles, and each proxy.</summary>
	void registerAll()
	{
		RegisterCommand(CommandName.MENU_OPEN, typeof(MenuCommand));
		RegisterCommand("sFightSoulInfo", typeof(FightSoulCommand));
		RegisterCommand("sFightSoulRefine", typeof(FightSoulCommand));
		RegisterCommand("sFightSoulUpgrade", typeof(FightSoulCommand));
		RegisterCommand("sLoveGiftInfo", typeof(LoveGiftCommand));
		RegisterCommand("sDrawLoveGift", typeof(LoveGiftCommand));
		RegisterCommand("sMoneyCatInfo", typeof(MoneyCatCommand));
		RegisterCommand("sMoneyCatConvert", typeof(MoneyCatCommand));
		RegisterCommand("sMoneyCatSlot", typeof(MoneyCatCommand));
		RegisterCommand("sBuyThings", typeof(PropSaleCommand));
		RegisterCommand("sSelectPage", typeof(PropSaleCommand));
		RegisterCommand("s_Open_PropSale", typeof(PropSaleCommand));
		RegisterCommand("sEnterRebateInfo", typeof(RebateCommand));
		RegisterCommand("sSpanRankInfo", typeof(SpanRankCommand));
		RegisterCommand("sSpanActivityInfo", typeof(SpanRankCommand));

		RegisterProxy(new FightSoulProxy());
		RegisterProxy(new HeartProxy());
		RegisterProxy(new LoveGiftProxy());
		RegisterProxy(new MoneyCatProxy());
		RegisterProxy(new PropSaleProxy());
		RegisterProxy(new RebateProxy());
		RegisterProxy(new SpanRankProxy());

		// Friends: recommendation, requests, adding
		RegisterCommand("sPushFrienResult", typeof(AssemblyCSharp.RecomFriendCommand));
		RegisterCommand("sAddFriendToList", typeof(FriendCommand));
		RegisterProxy(new AssemblyCSharp.RecomFriendProxy());
		RegisterMediator(new IconPanel());

		// Chat: buying horns
		RegisterCommand("sBuyHorn", typeof(ChatCommand));

		// Ranking boards
		RegisterCommand("sGetRankList", typeof(RankingCommand));
		RegisterCommand("sGetRankModel", typeof(RankingCommand));
		RegisterProxy(new RankingProxy());

		// Wing skins
		RegisterCommand("sGetWingIllusion", typeof(WingIllusionCommand));
		RegisterCommand("sSelectWingIllusion", typeof(WingIllusionCommand));
		RegisterCommand("sRelieveWingIllusion", typeof(WingIllusionCommand));
		RegisterProxy(new WingIllusionProxy());

		// Pet evolution
		RegisterCommand("sGetPetLIst", typeof(PetsEvolutionCommand));
		RegisterCommand("sEvolutionBtn", typeof(PetsEvolutionCommand));
		RegisterCommand("sResetBtn", typeof(PetsEvolutionCommand));
		RegisterProxy(new PetsEvolutionProxy());
	}
}

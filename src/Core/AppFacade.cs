/*
 * Builds the single facade that the game sends its notifications through. getInstance creates it
 * on the first call and fills it at once through registerAll. registerAll maps each request name
 * to the command type that handles it, and registers one instance of each feature's proxy.
 * Commands are registered by type, so PureMVC makes a fresh command object for every notification
 * it routes. One type often serves many names, so its Execute has to tell them apart by the
 * notification's name.
 */
using PureMVC.Patterns;

/// <summary>
/// The game's facade: one instance, made on first use, holding every command and proxy of the tree.
/// </summary>
public class AppFacade : Facade
{
	/// <summary>
	/// The one facade, null until the first getInstance call.
	/// </summary>
	static AppFacade instance;

	/// <summary>
	/// Every caller goes through this method, and the first call does the whole registration, so
	/// its cost lands on whichever code asks first.
	/// </summary>
	public static AppFacade getInstance()
	{
		if (instance == null)
		{
			// instance is set before registerAll runs, so a getInstance call made during
			// registration, from a proxy's constructor or OnRegister, gets this object back
			// instead of building and registering a second facade.
			instance = new AppFacade();
			instance.registerAll();
		}
		return instance;
	}

	/// <summary>Each command under every notification name its switch handles, and each proxy.</summary>
	void registerAll()
	{
		// MENU_OPEN is "menuOpen", the literal that the console's open command and
		// ItemDetailUtil.openDetail send with a ModuleParam, so MenuCommand receives every menu
		// request.
		RegisterCommand(CommandName.MENU_OPEN, typeof(MenuCommand));
		// The three fight-soul names share FightSoulCommand, which works out which request it got
		// from the notification's name.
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

		// Each proxy is built here once, at the first getInstance, so its state lives as long as
		// the facade does.
		RegisterProxy(new FightSoulProxy());
		// HeartProxy is registered in this block, while the heart method's commands are registered
		// further down with no proxy of their own, so moving or removing either side has to keep
		// the pair.
		RegisterProxy(new HeartProxy());
		RegisterProxy(new LoveGiftProxy());
		RegisterProxy(new MoneyCatProxy());
		RegisterProxy(new PropSaleProxy());
		RegisterProxy(new RebateProxy());
		RegisterProxy(new SpanRankProxy());

		// Shop and activity features (lucky spin, recharge lottery, lucky shop)
		RegisterCommand("sGetSpinInfo", typeof(LuckySpinCommand));
		// sCloseSpinWindow is a command too, so closing the spin window passes through
		// LuckySpinCommand just as its requests do.
		RegisterCommand("sLottery", typeof(LuckySpinCommand));
		RegisterCommand("sCloseSpinWindow", typeof(LuckySpinCommand));
		RegisterCommand("sRechargeLuckyInfo", typeof(RechargeLuckyCommand));
		RegisterCommand("sRechargeLuckyPrize", typeof(RechargeLuckyCommand));
		// GameCommand constants and string literals name notifications alike, and only the text
		// matters: S_SHOW_LUCKYSHOP is just "sShowLuckyShop", sent to RechargeLuckyCommand.
		RegisterCommand(GameCommand.S_SHOW_LUCKYSHOP, typeof(RechargeLuckyCommand));
		RegisterCommand("sBuyShopItem", typeof(RechargeLuckyCommand));
		RegisterProxy(new LuckySpinProxy());
		RegisterProxy(new RechargeLuckyProxy());
		// Cloak (PiFeng) and its carving
		RegisterCommand("sPiFengInfo", typeof(PiFengCommand));
		RegisterCommand("sUpgradePiFeng", typeof(PiFengCommand));
		RegisterCommand("sWearPiFeng", typeof(PiFengCommand));
		RegisterCommand("sPifengCarving", typeof(PiFengCommand));
		RegisterProxy(new PifengProxy());

		// Trail (Spoor) and its skins
		RegisterCommand("sSpoorInfo", typeof(SpoorCommand));
		RegisterCommand("sUpgradeSpoor", typeof(SpoorCommand));
		RegisterCommand("sWearSpoor", typeof(SpoorCommand));
		RegisterCommand("sSpoorIllusionInfo", typeof(SpoorCommand));
		RegisterCommand("sSetSpoorIllusion", typeof(SpoorCommand));
		RegisterProxy(new SpoorProxy());
		// Red envelopes
		foreach (string n in new[] { "sOpenRedEnvelope", "sNatchRedEnvelope", "sOpenRedEnvelopeRecord", "sRedEnvelopeDetail", "sCloseRedEnvelope" })
			RegisterCommand(n, typeof(RedEnvelopeCommand));
		RegisterProxy(new RedEnvelopeProxy());
		// First recharge, love gift and login gifts
		RegisterCommand("sGetChargeInfo", typeof(FirstChargeCommand));
		RegisterCommand("sGetChargeAward", typeof(FirstChargeCommand));
		RegisterCommand("sLoginGiftInfo", typeof(LoginGiftCommand));
		RegisterCommand("sGetLoginGift", typeof(LoginGiftCommand));
		RegisterProxy(new FirstChargeProxy());
		RegisterProxy(new LoginGiftProxy());
		// Exchange experience for cultivation
		foreach (string n in new[] { "sEnterExchange", "sDoExchange", "sQuickBuy", "sEnterChangeLife" })
			RegisterCommand(n, typeof(ExchangeCommand));
		RegisterProxy(new ExchangeProxy());
		// Hunter activity and the medal shop
		RegisterCommand(GameCommand.S_ENTER_HUNTER, typeof(HunterCommand));
		RegisterCommand(GameCommand.S_GETNPCSHOPINFO, typeof(NpcShopCommand));
		RegisterProxy(new HunterProxy());
		RegisterProxy(new NpcShopProxy());

		// Fashion box
		RegisterCommand("sShowFashion", typeof(FashionBoxCommand));
		RegisterCommand("sChooseFashion", typeof(FashionBoxCommand));
		RegisterProxy(new FashionBoxProxy());

		// Dungeons: magic tower, pickers, teams, HUD pushes.
		RegisterCommand("sGetWindowInfo", typeof(MagicTowerCommand));
		// sFuBenTeam, with a capital B, belongs to MagicTowerCommand, while the sFuben names below
		// go to FuBenCommand. Names match exactly, case included, so the two spellings are
		// separate notifications.
		RegisterCommand("sFuBenTeam", typeof(MagicTowerCommand));
		RegisterCommand("sSavePeople", typeof(MagicTowerCommand));
		RegisterCommand("sExchallengeFuben", typeof(FuBenCommand));
		RegisterCommand("sFubenTeamStart", typeof(FuBenCommand));
		RegisterCommand("sFubenInfo", typeof(FuBenCommand));
		RegisterCommand("sFubenMopup", typeof(FuBenCommand));
		RegisterCommand("sFubenResponseTeam", typeof(FuBenCommand));
		RegisterCommand("sEnterFieldFuben", typeof(FuBenCommand));
		RegisterCommand("sFubenExit", typeof(FuBenCommand));
		RegisterCommand("sFubenBuyStrength", typeof(FuBenCommand));
		RegisterCommand("sFiveSelectProperty", typeof(FuBenCommand));
		RegisterProxy(new MagicTowerProxy());
		RegisterProxy(new FuBenProxy());

		// Quest tracker.
		RegisterCommand("sTaskList", typeof(TaskCommand));
		RegisterProxy(new TaskProxy());

		// Talismans.
		RegisterCommand("sTalismanInfo", typeof(TalismanCommand));
		RegisterProxy(new TalismanProxy());
		// Masterpiece: upgrade, shapes, aptitude pills, soul skills
		RegisterCommand("sMasterPieceInfo", typeof(MasterpieceCommand));
		RegisterCommand("sUpgradeMasterpiece", typeof(MasterpieceCommand));
		RegisterCommand("sWearMasterpiece", typeof(MasterpieceCommand));
		RegisterCommand("sUseTalentDrug", typeof(MasterpieceCommand));
		RegisterCommand("sMasterpieceSoul", typeof(MasterpieceCommand));
		RegisterProxy(new MasterpieceProxy());
		// God ring
		foreach (string n in new[] { "sGodRingInfo", "selectUpgradeGodRingWay", "sUpgradeGodRing", "sWearGodRing" })
			RegisterCommand(n, typeof(GodRingCommand));
		RegisterProxy(new GodRingProxy());

		// Heart method
		foreach (string n in new[] { "sHeartInfo", "sUpgradeHeart", "sHeartSkillInfo", "sUpgradeHeartSkill" })
			RegisterCommand(n, typeof(HeartCommand));

		// Soul weapon
		foreach (string n in new[] { "sSoulWeaponInfo", "sSoulWeaponSkillInfo", "sSoulWeaponSkillUpgrade" })
			RegisterCommand(n, typeof(SoulWeaponCommand));
		RegisterProxy(new SoulWeaponProxy());

		// Sacrifice
		RegisterCommand("sSacrificeBallInfoReq", typeof(SacrificeCommand));
		RegisterCommand("sSacrificeResultInfoReq", typeof(SacrificeCommand));
		RegisterProxy(new SacrificePorxy());

		// Instrument
		foreach (string n in new[] { GameCommand.S_INSTRUMENT_INFO, GameCommand.S_INSTRUMENT_SMELT, GameCommand.S_INSTRUMENT_SEAL, GameCommand.S_INSTRUMENT_WEAR, GameCommand.SHOW_INSTRUMENT_NEW })
			RegisterCommand(n, typeof(InstrumentCommand));
		RegisterProxy(new InstrumentProxy());

		// Mount
		foreach (string n in new[] { "sGetMountInfo", "sSitonMount", "sGetOffMount", "sChooseMount", "sMountEvolution", "S_PANEL_MONEY", "sGetMounIllusion", "sSelectMountIllusion", "sRelieveMountIllusion" })
			RegisterCommand(n, typeof(MountCommand));
		RegisterProxy(new MountProxy());
		// Guild contest
		foreach (string n in new[] { "sFactionBid", "sFactionMyBidInfo", "sFactionWorthRank", "sFactionScoreRank", "sFactionMyRecord", "sPeakBidTurns" })
			RegisterCommand(n, typeof(FactionVsCommand));
		RegisterProxy(new FactionVsProxy());
		// Peak contest
		foreach (string n in new[] { "sPeakMyBidInfo", "sPeakWorthRank", "sPeakMyRecord", "sPeakRequestList", "sPeakTeamInfo" })
			RegisterCommand(n, typeof(PeakVsCommand));
		RegisterProxy(new PeakVsProxy());
		// Cross-server ladder
		foreach (string n in new[] { "sSpanLadderMyInfo", "sSpanLadderRanking", "sSpanLadderMatch", "sSpanLadderCancelMatch", "sSpanLadderHistory", "sSpanLadderDrawAward" })
			RegisterCommand(n, typeof(SpanLadderCommand));
		RegisterProxy(new SpanLadderProxy());

		// Friends: recommendation, requests, adding
		RegisterCommand("sPushFrienResult", typeof(AssemblyCSharp.RecomFriendCommand));
		RegisterCommand("sAddFriendToList", typeof(FriendCommand));
		RegisterProxy(new AssemblyCSharp.RecomFriendProxy());
		// IconPanel is the only mediator registered in this method, so it receives its
		// notifications from the first getInstance call on.
		RegisterMediator(new IconPanel());

		// Chat: buying horns
		RegisterCommand("sBuyHorn", typeof(ChatCommand));

		// Ranking boards
		RegisterCommand("sGetRankList", typeof(RankingCommand));
		RegisterCommand("sGetRankModel", typeof(RankingCommand));
		RegisterProxy(new RankingProxy());

		// Another player's info
		RegisterCommand("sGetOtherInfo", typeof(otherPlayerInfoCommand));
		RegisterCommand("sOtherPetMountInfo", typeof(otherPlayerInfoCommand));
		RegisterProxy(new OtherPlayerInforProxy());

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

		// Treasure draw, treasure hunt and the treasure pavilion
		foreach (string n in TreasureCommand.names)
			RegisterCommand(n, typeof(TreasureCommand));
		RegisterProxy(new TreasureProxy());
	}
}

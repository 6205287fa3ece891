/// <summary>Notification names: "s..." asks a command, "r..." carries a reply to the mediators.</summary>
public static class GameCommand
{
	/// <summary>
	/// S_ names are requests that AppFacade maps to commands; R_INSTRUMENT_INFO is a reply name,
	/// and no command is registered under it.
	/// </summary>
	public const string S_INSTRUMENT_INFO = "sInstrumentInfo";
	public const string R_INSTRUMENT_INFO = "rInstrumentInfo";
	public const string S_INSTRUMENT_SMELT = "sInstrumentSmelt";
	public const string S_INSTRUMENT_SEAL = "sInstrumentSeal";
	public const string S_INSTRUMENT_WEAR = "sInstrumentWear";
	/// <summary>
	/// SHOW_INSTRUMENT_NEW lacks the s prefix, yet it is registered to InstrumentCommand as well.
	/// </summary>
	public const string SHOW_INSTRUMENT_NEW = "showInstrumentNew";
	public const string INSTRUMENT_SMELT_PUTOUT = "InstrumentSmeltPutOut";
	public const string S_ENTER_HUNTER = "sEnterHunter";
	public const string S_GETNPCSHOPINFO = "sGetNpcShopInfo";
	public const string R_BUYBACK_OTHERLIST = "rBuybackOtherList";
	public const string S_SHOW_LUCKYSHOP = "sShowLuckyShop";
	public const string UPDATE_MONEY = "updateGold";
}

public static class CommandName
{
	/// <summary>
	/// Its text has to stay "menuOpen", because the console host and ItemDetailUtil send that
	/// literal rather than this constant.
	/// </summary>
	public const string MENU_OPEN = "menuOpen";
}

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The module table (module name -> window class name; any other window opens by its class name) and the
/// modules open now. A window class is looked up by name at run time, so a window enters the menu as soon
/// as its file enters the build.
/// </summary>
public class ModuleConfig
{
	static ModuleConfig instance;

	/// <summary>Modules the code opens by a name other than their window's class name; null: no window in this build.</summary>
	static readonly Dictionary<string, string> modules = new Dictionary<string, string> {
		{ "Treasure", "TreasureWindow" }, { "TreasureHunt", "TreasureHuntWindow" },
		{ "PropSale", "PropSaleWindow" }, { "SpanRank", "SpanRankWindow" },
		{ "RedEnvelope", "RedEnvelopWindow" }, { "RedEnvelopeRecord", "RedEnvelopeRecordWindow" },
		{ "MoneyCat", "MoneyCatWindow" }, { "RechargeLucky", "RechargeLuckyWindow" },
		{ "LuckyShop", "LuckyShopWindow" }, { "Hunter", "HunterWindow" }, { "HunterShop", "MedalShopWindow" },
		{ "MasterpieceSoul", "MasterpieceSoulWindow" },
		{ "wingIllusion", "wingIllusionWindow" }, { "peakVsRecord", "PeakVsRecordWindow" },
		{ "PiFeng", "PiFengWindow" }, { "PiFengCarving", "CarvingWindow" }, { "GodRing", "GodRingWindow" },
		{ "instrument", "InstrumentWindow" }, { "InstrumentSeal", "InstrumentSealWindow" },
		{ "InstrumentSmelt", "InstrumentSmeltWindow" }, { "fuBenTeam", "FuBenTeamWindow" },
		{ "fubenBuyWindow", "FubenBuyWindow" }, { "fubenList", "FuBenListWindow" }, { "talisman", "TalismanWindow" },
		{ "peakVS", "PeakVsRequestWindow" },
		{ "peakVsTeamInfo", "PeakVsTeamInfoWindow" }, { "SpanLadder", "SpanLadderWindow" },
		// Other parts of the program: no window of theirs in src/ and none that src/ names.
		{ "PayWindow", null }, { "friend", null }, { "BindGift", null }, { "BraveShop", null },
		{ "QuartetTaskWindow", null }, { "test", null }, { "panicBuying", null }, { "mount", null },
		{ "EquipResolve", null }, { "wingWindow", null }, { "cutePet", null },
		{ "choosePetWindow", null }, { "chooseFlowerWindow", null },
		{ "TreasurePreview", null }, { "TreasureStock", null },
		{ "TreasureHuntPreview", null }, { "TreasureHuntStock", null }, { "RedEnvelopeRule", null },
		{ "HunterRank", null }, { "HunterAward", null }, { "ItemDetail", null }, { "fubenOver", null },
	};

	/// <summary>The open windows by class name, so that a module's two names reach the same window.</summary>
	readonly Dictionary<string, Popup> open = new Dictionary<string, Popup> ();

	public static ModuleConfig getInstance ()
	{
		if (instance == null)
			instance = new ModuleConfig ();
		return instance;
	}

	/// <summary>The module's open window; with open true, a module not open yet is opened (null if it cannot be).</summary>
	public Popup getModule (string name, bool open)
	{
		Popup win;
		// A name not in the table is a window's class name.
		string cls;
		bool known = modules.TryGetValue (name, out cls);
		if (!known)
			cls = name;
		if (cls != null && this.open.TryGetValue (cls, out win) && win != null && win.isShow)
			return win;
		if (!open)
			return null;
		Type type = cls == null ? null : typeof (Popup).Assembly.GetType (cls);
		if (type == null || !typeof (Popup).IsAssignableFrom (type)) {
			if (known)
				Debug.Log ("menuOpen: module " + name + " is not in this build");
			else
				Debug.LogWarning ("menuOpen: unknown module " + name);
			return null;
		}
		win = (Popup)new GameObject (name).AddComponent (type);
		win.moduleName = name;
		this.open [cls] = win;
		win.show ();
		return win;
	}

	public void close (string name)
	{
		Popup win = getModule (name, false);
		if (win != null) {
			this.open.Remove (win.GetType ().FullName);
			win.destroy ();
		}
	}
}

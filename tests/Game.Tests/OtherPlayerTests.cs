/*
 * Opens the other player window for role 42 against scripted replies and checks the attributes tab
 * and the pet tab. Info holds the role reply left unclosed, so each test appends its own level and
 * the closing brackets; Pet is the pet tab's complete reply. Tests change single fields with
 * Replace to reach the other branches of the career, guild, level and aptitude texts.
 */
using Proto;
using Xunit;

public class OtherPlayerTests
{
	/// <summary>
	/// Ends after skill_list with a trailing comma, so a level field and the closers complete it.
	/// </summary>
	const string Info = "\"10100156\": [{\"id\": 50100156, \"fields\": {\"role_name\": \"Zed\", \"attack_lower\": 100, \"attack_upper\": 200, \"hit\": 30, \"max_blood\": 5000, " +
		"\"career\": 2, \"wind_attack_lower\": 1.5, \"wind_attack_upper\": 2.5, \"ice_defence_upper\": 4, \"vip_status\": 4, \"league_id\": 3, \"league_name\": \"天下\", \"fight_force\": 12345, " +
		"\"skill_list\": [{\"skill_id\": 101, \"skill_level\": 3}, {\"skill_id\": 102, \"skill_level\": 1}], ";
	const string Pet = "\"10100031\": [{\"id\": 50100031, \"fields\": {\"ability\": 2500, \"growth\": 25, \"beast_level\": 60, \"beast_force\": 9000, \"beast_name\": \"Fluffy\", " +
		"\"skill_set\": [2001], \"sky_soul\": 19, \"earth_soul\": 0, \"life_soul\": 5, \"attack\": 300, \"sky_value\": 11, \"life_value\": 33, \"earth_value\": 22, " +
		"\"mount_grade\": 3, \"mount_shape\": 305, \"beast_sort\": 21}}]";


	static GameHarness open (string script)
	{
		GameHarness game = new GameHarness (script);
		// The role id is set on the window's static field before opening, and both tab requests
		// carry it.
		OtherPlayerInfoWinodw.roleId = 42;
		game.Open ("OtherPlayerInfoWinodw");
		return game;
	}

	[Fact]
	public void TheAttributesTabShowsTheRolesReply ()
	{
		using (GameHarness game = open (Info + "\"level\": 2035}}]")) {
			Assert.Equal (42, ((Proto10100156)game.Request (10100156)).role_id);
			Assert.True (game.Until (() => game.Text ("forceText") == "12345"));
			Assert.Equal ("[FFFFFF]Zed[-]", game.Text ("nameText"));
			Assert.Equal ("攻击：100-200", game.Text ("attackText"));
			Assert.Equal ("生命：5000", game.Text ("hpText"));
			// A level of 1000 or more is split into its thousands and the rest, so 2035 reads as 2
			// and 35; the next test shows 999 staying whole.
			Assert.Equal ("等级：2转35级", game.Text ("lvlText"));
			Assert.Equal ("职业：法师", game.Text ("profession"));
			Assert.Equal ("仙盟：天下", game.Text ("factionNameText"));
			Assert.Equal ("风攻击：1.5-2.5", game.Text ("attackLabel0"));
			// Only the upper ice defence is given, so the lower bound shows as 0.
			Assert.Equal ("冰防御：0-4", game.Text ("defenceLabel4"));
			Assert.Equal ("vip4", game.Find ("vipSprite").GetComponent<UISprite> ().spriteName);
			Assert.Equal ("疾风斩", game.Text ("skill102/label"));
			Assert.Equal ("group", game.Find ("skill102/group").GetComponent<UISprite> ().spriteName);
		}
	}

	[Fact]
	public void LevelsUnderAThousandCareerThreeAndNoGuildHaveTheirOwnTexts ()
	{
		using (GameHarness game = open (Info.Replace ("\"career\": 2", "\"career\": 3").Replace ("\"league_id\": 3", "\"league_id\": 0") + "\"level\": 999}}]")) {
			Assert.True (game.Until (() => game.Text ("forceText") == "12345"));
			Assert.Equal ("等级：999级", game.Text ("lvlText"));
			Assert.Equal ("职业：弓手", game.Text ("profession"));
			Assert.Equal ("仙盟：无", game.Text ("factionNameText"));
		}
	}

	[Fact]
	public void ThePetTabShowsPetSoulsAndMount ()
	{
		using (GameHarness game = open (Pet)) {
			// The pet request is sent when this tab is clicked, not when the window opens.
			game.Click ("tab1");
			Assert.Equal (42, ((Proto10100031)game.Request (10100031)).role_id);
			Assert.True (game.Until (() => game.Text ("capabilitylab") == "战力：9000"));
			Assert.Equal ("资质：2500", game.Text ("aptitudeLab"));
			Assert.Equal ("[00deff]Fluffy", game.Text ("petNameLab"));
			Assert.Equal ("嗜血", game.Text ("PetSkillCell20/skillName"));
			Assert.Equal ("120", game.Text ("gongjiGrowAdd"));
			Assert.Equal ("petSoulStar3", game.Find ("Tempfeather2").GetComponent<UISprite> ().spriteName);
			Assert.Equal ("petSoulStar2", game.Find ("Tempfeather3").GetComponent<UISprite> ().spriteName);
			Assert.Null (game.Find ("Tempfeather8"));
			// An earth_soul of 0 reads as none.
			Assert.Equal ("无", game.Text ("landSoulText"));
			Assert.Null (game.Find ("skySoulText"));
			Assert.Equal ("11", game.Text ("gongjiSoulAdd"));
			Assert.Equal ("22", game.Text ("mingzhongSoulAdd"));
			Assert.Equal ("33", game.Text ("baojiSoulAdd"));
			Assert.Equal ("三阶", game.Text ("m_lvlLab"));
			Assert.Equal ("赤焰兽", game.Text ("m_nameLab"));
			Assert.Equal ("速度：30%", game.Text ("m_speedLab"));
			Assert.Equal ("闪避：45", game.Text ("m_dodgeLab"));
			// The attributes tab's name label is gone once the pet tab is shown.
			Assert.Null (game.Find ("nameText"));
		}
	}

	[Fact]
	public void APetUnderTheSecondAptitudeHasItsNameInTheFirstColor ()
	{
		using (GameHarness game = open (Pet.Replace ("\"ability\": 2500", "\"ability\": 500"))) {
			game.Click ("tab1");
			Assert.True (game.Until (() => game.Text ("aptitudeLab") == "资质：500"));
			// An ability of 500 instead of 2500 gives the first name colour.
			Assert.Equal ("[ffffff]Fluffy", game.Text ("petNameLab"));
		}
	}
}

/*
 * Builds a god ring detail panel with NGUI and fills it from a GodRingData. Start creates the
 * backgrounds, titles, labels, the forge button and a hidden star effect, reads MAX_LVL from
 * GodRingUtil's config, and builds the attribute order map, so it must run before setData. setData
 * stores the ring and refreshes the labels: the skill text for the current tier and, below the top
 * tier, the next one, then the attribute list and a force score, both read from config for the
 * ring's level. OnDestroy releases the atlas backgrounds kept in cleanList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
public class GodRingPanel : MonoBehaviour
{
	/// <summary>
	/// Atlas backgrounds made in Start; each needs an explicit Clean, which OnDestroy calls before
	/// clearing the list.
	/// </summary>
	private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
	private Dictionary<string, object> config;

	private UILabel lblForce;
	private UILabel lblProp;
	private UILabel lblSkillTips;
	private UILabel lblSkillTips2;
	private Button btnUpgrade;//铸炼
	private GodRingData data;
	private BoxCollider bc;//点击详情
	/// <summary>
	/// Fixed attribute order: it sets the line order in getPropText and the keys of every
	/// dictionary getPropDic returns, which getForce indexes directly.
	/// </summary>
	private List<string> propStringList = new List<string>() { "health", "attack", "defence", "crit", "toughness", "hit", "dodge" };
	/// <summary>
	/// Maps each attribute to its position plus 2, e.g. health→2 and dodge→8, and propText turns
	/// that into a language key.
	/// </summary>
	private Dictionary<string, int> propOrderDic = new Dictionary<string, int>();
	/// <summary>
	/// Static, so one value is shared by all panels; it is reassigned from config in each Start.
	/// </summary>
	public static int MAX_LVL;//最大等阶
	private int lastLvl = 0;

	private UIEffect starEffect;
	void Start()
	{
		UIAtlasSimpleBg bottomBg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("artifact", "force"), -53f, -44f, 1, 1);
		bottomBg.depth = 2;
		cleanList.Add(bottomBg);

		UISprite titleBgProp = UICreate.createUISprite(gameObject, "titleBg2", -1f, -85f);
		titleBgProp.SetDimensions(176, 34);
		titleBgProp.depth = 1;

		UISprite titleBg = UICreate.createUISprite(gameObject, "titleBg2", -1f, -227f);
		titleBg.SetDimensions(176, 34);
		titleBg.depth = 2;
		UILabel lablTitle = UICreate.createColorLabel(titleBg.gameObject, "神戒技能", -40, -1, 100, 30, 20);
		lablTitle.applyGradient = true;
		lablTitle.effectStyle = UILabel.Effect.Outline;
		lablTitle.depth = 3;

		UIAtlasSimpleBg bg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("masterpiece", "promoteBg"), -10, -251, 278, 466);
		bg.depth = 1;
		cleanList.Add(bg);

		UIAtlasSimpleBg attrBg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("artifact", "prop"), 2, -84, 1, 1, 0);
		attrBg.depth = 2;
		cleanList.Add(attrBg);
		lblSkillTips = UICreate.createLabel(gameObject, "", -114, -468, 100, 30, 20);
		lblSkillTips.effectStyle = UILabel.Effect.None;
		lblSkillTips.depth = 2;
		lblSkillTips.fontSize = 17;
		lblSkillTips.spacingY = 5;
		lblSkillTips.pivot = UIWidget.Pivot.TopLeft;
		lblSkillTips.transform.localPosition = new Vector3(-136, -250);
		lblSkillTips.overflowMethod = UILabel.Overflow.ClampContent;
		lblSkillTips.SetDimensions(266, 140);

		lblSkillTips2 = UICreate.createLabel(gameObject, "[00ff00]神戒阶数越高，技能越强力[-]", -121 , -399, 100, 30, 20);
		lblSkillTips2.effectStyle = UILabel.Effect.None;
		lblSkillTips2.depth = 2;

		lblForce = UICreate.createLabel(gameObject, "", -17, -46, 100, 30, 20);
		lblForce.fontSize = 28;
		lblForce.spacingX = 2;
		lblForce.applyGradient = true;
		lblForce.gradientTop = new Color32(240, 232, 85, 255);
		lblForce.gradientBottom = new Color32(218, 141, 30, 255);
		lblForce.name = "lblForce";
		lblForce.depth = 2;

		lblProp = UICreate.createLabel(gameObject, "", 0, 0);
		lblProp.effectStyle = UILabel.Effect.None;
		lblProp.alignment = NGUIText.Alignment.Left;
		lblProp.pivot = UIWidget.Pivot.Center;
		lblProp.transform.localPosition = new Vector3(-4, -156);
		lblProp.depth = 2;
		lblProp.name = "lblProp";

		btnUpgrade = UICreate.createButton(gameObject, "神戒铸炼", -2, -445, 125, 60, 24);
		btnUpgrade.name = "btnUpgrade";
		btnUpgrade.setDepth(2);
		btnUpgrade.onClick = upgrade;

		// setData compares against MAX_LVL, so calling it before Start would use zero or a stale
		// value.
		MAX_LVL = JsonUtil.getInt(GodRingUtil.getConfig(), "max_level");

		starEffect = UICreate.createEffect(gameObject, UrlManager.ModelPath("GUI_starMove", "effects/talismanEffect"));
		starEffect.gameObject.SetActive(false);

		//计算战力时用
		for (int i = 0; i < propStringList.Count; i++)
		{
			// With the offset of 2, "health" maps to 2 and propText builds key "104902".
			propOrderDic.Add(propStringList[i], i + 2);
		}
	}

	private void upgrade(GameObject go)
	{
		// Forging does not send a request here; it only opens the window's upgrade panel.
		GodRingWindow.getInstance().showUpgradePanel(true);
	}

	private void autoAndUpgrade()
	{
		Upgrade();
	}

	private void Upgrade()
	{
		Hashtable ht = new Hashtable();
		// Only the ring id 1 is put in the body.
		ht["id"] = 1;
		AppFacade.getInstance().SendNotification("sUpgradeGodRing", ht);
	}

	public void ClickDetail(GameObject go)
	{
		ToolVO vo = new ToolVO();
		// The ToolVO made above is replaced by the one PackVo returns; packType 4 and detail type
		// 12 are passed as they are.
		vo = MoreUtil.PackVo("201300011");
		vo.packType = 4;
		ItemDetailUtil.openDetail(12, vo);
	}


	void OnDestroy()
	{
		foreach (var item in cleanList)
		{
			item.Clean();
		}
		cleanList.Clear();
	}

	private int getLackByGold()
	{
		int lackCount = JsonUtil.getInt(GodRingUtil.getConfig(), "cost." + data.level + ".201300011");
		int countInBag = PackListUtil.getInstance().getVoInBag("201300011").counts;
		// Shortfall in items, clamped to zero when the bag holds enough.
		lackCount = lackCount > countInBag ? lackCount - countInBag : 0;

		int lackCopper = JsonUtil.getInt(GodRingUtil.getConfig(), "cost." + data.level + ".money.3");
		long ownCopper = PlayerData.getInstance().data.moneyData.bind_coppper + PlayerData.getInstance().data.moneyData.copper;
		long lackMoney = lackCopper > ownCopper ? lackCopper - ownCopper : 0;

		// Example: 3 items short at goldPrice 10 and 2500 copper short gives 3×10 +
		// ceil(2500/1000) = 30 + 3 = 33.
		return lackCount * MoreUtil.PackVo("201300011").goldPrice + Mathf.CeilToInt(lackMoney / 1000f);
	}

	internal void setData(GodRingData data, bool isUpgrade = false)
	{
		this.data = data;

		lblSkillTips.text = "当前等阶效果：" + GodRingUtil.getSkillDesc(data, true);
		// The next-tier line shows only while the last digit of id is below MAX_LVL/10 − 1, e.g.
		// with MAX_LVL 100, for digits 0–8.
		if (data.id % 10 < MAX_LVL / 10 - 1)
			lblSkillTips.text += "\n下一等阶效果：" + GodRingUtil.getSkillDesc(data, false);
		// Both labels use the current level's attributes; passing true makes getPropText label
		// each line with its name.
		lblProp.text = getPropText(getPropDic(data.level), true);
		lblForce.text = getForce(getPropDic(data.level)) + "";
	}

	private void disableStar()
	{
		starEffect.gameObject.SetActive(false);
	}

	private int getForce(Dictionary<string, int> proDic)
	{
		double force = 0;
		force += proDic["attack"]
			+ proDic["defence"]
			+ proDic["health"] / 50.0f
			+ proDic["hit"] * 2
			+ proDic["dodge"] * 2
			+ proDic["crit"]
			+ proDic["toughness"]
			+ proDic["attack"] * PlayerData.getInstance().data.damage
			+ proDic["defence"] * 2 * PlayerData.getInstance().data.reduction;
		// Example: attack 100, defence 50, health 1000, other attributes 0, damage and reduction 0
		// gives 100+50+20 = 170, doubled to 340; the int cast truncates any fraction.
		force *= 2;
		return (int)force;
	}

	private Dictionary<string, int> getUpgradeProp()
	{
		Dictionary<string, int> dic = new Dictionary<string, int>();
		foreach (string prop in propStringList)
		{
			// Gain per attribute from the current level to the next; both levels are read again
			// from config for each attribute.
			dic.Add(prop, getPropDic(data.level + 1)[prop] - getPropDic(data.level)[prop]);
		}
		return dic;
	}

	private Dictionary<string, int> getPropDic(int lvl)
	{
		Dictionary<string, int> dic = new Dictionary<string, int>();
		foreach (string prop in propStringList)
		{
			int count = JsonUtil.getInt(GodRingUtil.getConfig(),
				GodRingUtil.getGodRingType(data.id) + ".attr." + (lvl) + "." + prop);
			dic.Add(prop, count);
		}
		return dic;
	}

	private string getPropText(Dictionary<string, int> propList, bool need = true)
	{
		bool lineBreak = false;
		// With need false, the text starts with a green color tag and each line gets "+" in place
		// of a name; the closing "[-]" is added in both cases.
		string str = need ? "" : "[00ff00]";
		for (int i = 0; i < propStringList.Count; i++)
		{
			// Attributes that are absent or zero produce no line.
			if (!(propList.ContainsKey(propStringList[i]) && propList[propStringList[i]] != 0))
				continue;
			// lineBreak becomes true after the first written line, so each later line is preceded
			// by a newline.
			str = LanUtil.StringProfile(str, (lineBreak ? "\n" : ""),
				propText(propOrderDic[propStringList[i]], need), propList[propStringList[i]].ToString());
			lineBreak = true;
		}
		str += "[-]";
		return str;
	}

	private string propText(int index, bool need)
	{
		// Key is "10490" plus the order index, e.g. "104902" for health.
		if (need)
			return LanUtil.getValue("10490" + index);
		else
			return "+";
	}

}

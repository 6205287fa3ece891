/*
 * Shows one team member card. setData builds the background, an optional leader badge and three
 * labels, adds a head icon chosen by career, and fills in the name, level and force. A level above
 * 1000 is split into a thousands part and a remainder through a localized format string.
 */
using Proto;
using UnityEngine;

public class FactionMemberCell : MonoBehaviour
{
	public bool isLeader = false;
	private UILabel lblName;
	private UILabel lblLvl;
	private UILabel lblBattle;
	private UISprite headIcon;


	private void Start()
	{
	}

	private void initUI()
	{
		UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("factionVS", "bg3", "uiatlas"), 160, 0, 1, 1, 0f).SetDimensions(247, 74);
		if (isLeader) UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("factionVS", "team", "uiatlas"), -37f, 24f, 1, 1, 0f).depth = 2;
		lblName = UICreate.createNormalLabel(gameObject, "", 46, 29, 200, 30, 20);
		lblLvl = UICreate.createNormalLabel(gameObject, "", 46, 7, 200, 30, 20);
		lblBattle = UICreate.createNormalLabel(gameObject, "", 46, -12, 200, 30, 20);
	}

	public void setData(ProtoTeamer data)
	{
		// The leader badge is decided inside initUI, so isLeader must be set before setData is
		// called.
		initUI();
		// The icon is picked from role_career on the first call and kept afterward, even if a
		// later member has another career.
		if (headIcon == null) headIcon = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("factionVS", string.Concat("career_f_", data.role_career), "uiatlas"), 0f, 0f, 1, 1, 0f);
		lblName.text = "名称:" + data.role_name;
		lblLvl.text = "等级:" + transLvl(data.role_level);
		lblBattle.text = "战斗力:" + data.role_force;
	}

	private string transLvl(int lvl)
	{
		// For example, 1205 gives the format arguments 1 and 205, while 999 gives "999" followed
		// by the localized suffix.
		if (lvl > 1000) return string.Format(LanUtil.getValue("100362"), lvl / 1000, lvl % 1000);
		else return string.Concat(lvl % 1000, LanUtil.getValue("100363"));
	}
}

/*
 * Draws one side of a ladder match-up: a division label, a join-count label, a win-rate label and
 * a career picture. The layout is on the left when self is true and on the right otherwise. Start
 * builds the labels, so either setData overload must be called after Start. The player's own side
 * takes its picture from PlayerData in Start. The opponent's picture is placed only when
 * setData(Proto50102004) supplies the role info.
 */
using UnityEngine;
using AssemblyCSharp;
using Proto;

public class SLPlayerView : MonoBehaviour {
	private UILabel lblDivision;
	private UILabel lblJoin;
	private UILabel lblWinRate;
	private UILabel lbltimes;
	private GameObject labelGroup;
	private SimpleBg playerBg;
	private SimpleBg player;
	public bool self = true;
	
	private Vector3[,] positions = new Vector3[2,3]{
		{new Vector3(187,-210),	new Vector3(249,-210),	new Vector3(223,-216)},
		{new Vector3(744,-210),	new Vector3(722,-210),	new Vector3(702,-216)},
	};

	private ProtoLadderRank data;
		
	private void Start(){
		labelGroup = UICreate.createGameObject(gameObject,0,0,0);
		if(!self)
			labelGroup.transform.localPosition = new Vector3(435,-348);

		lblDivision = UICreate.createLabel(labelGroup.gameObject,"",12,-427,100,30,20);
		lblDivision.name = "lblDivision";
		lblDivision.depth = 2;
		lblDivision.effectStyle = UILabel.Effect.None;

		lblJoin = UICreate.createLabel(labelGroup.gameObject,"",172,-427,100,30,20);
		lblJoin.name = "lblJoin";
		lblJoin.depth = 2;
		lblJoin.effectStyle = UILabel.Effect.None;

		lblWinRate = UICreate.createLabel(labelGroup.gameObject,"",280,-427,100,30,20);
		lblWinRate.name = "lblWinRate";
		lblWinRate.depth = 2;
		lblWinRate.effectStyle = UILabel.Effect.None;
		lblWinRate.overflowMethod = UILabel.Overflow.ShrinkContent;
		lblWinRate.SetDimensions(200,20);
		if(self)
			setPicture();
	}
	
	private void setPicture(){
		// index is the career number and is used 1-based below, so only careers 1 to 3 fit the
		// three position columns. A larger value throws an index error.
		int index = self? PlayerData.getInstance().data.career : data.carrer;
		Vector3 pos = self ? new Vector3(215,-227) : new Vector3(711,-183); //这组图片没到中心点。我得做个修正。
	
		player = UICreate.createSimpleBg(gameObject,UrlManager.GetImagesPath(string.Format("spanLadder/career{0}.png",index)),-235,-28);
		player.depth = 2;
		// A 180 degree turn around Y mirrors the player's own image horizontally.
		if(self)
			player.transform.localEulerAngles = new Vector3(0,180);
		pos = positions[self?0:1,index - 1];
		player.transform.localPosition = pos;
	}

	public void setData(Proto50102000 data){
		lblDivision.text = SpanLadderUtil.getDivision(data.lvl,data.sub_lvl,data.score);
		lblJoin.text = LanUtil.getValue(112347) + "[00ff00]" + data.join + "[-]";
		// The win rate is an integer percentage truncated toward zero: 3 wins in 8 joins gives
		// 300/8, which is 37. Zero joins gives 0 instead of dividing by zero.
		int rate = data.join == 0 ? 0 : (int)((float)(100 * data.win) / (float)data.join);
		lblWinRate.text = string.Format(LanUtil.getValue(112319),rate);
	}

	public void setData(Proto50102004 _data){
		data = _data.role_info;

		lblDivision.text = SpanLadderUtil.getDivision(data.lvl,data.sub_lvl,data.score);
		// In this overload the win-rate label shows the role name and the join label shows the win
		// rate.
		lblWinRate.text = LanUtil.getValue(112349) + "[00ff00]" + data.role_name + "[-]";

		lblJoin.text = string.Format(LanUtil.getValue(112319),data.win_rate);

		setPicture();
	}
}

/*
 * Fills one side of a match result panel from a ProtoLadderFightResult: a win or lose image plus
 * lines for name, division, force, remaining blood, score change and honor. Start creates the
 * labels with placeholder text. setData may arrive before or after Start. setUI waits until the
 * labels exist (isCreate) and data is set, and it runs from whichever of the two comes last.
 */
using UnityEngine;
using Proto;

public class SLResultCell : MonoBehaviour {
	private UIAtlasSimpleBg winLose;
	private UISprite bg;
	private UILabel lblName;
	private UILabel lblDivision;
	private UILabel lblForce;
	private UILabel lblLeftBlood;
	private UILabel lblScore;
	private UILabel lblHonor;
	public bool isRight = false;
	private ProtoLadderFightResult data;
	
	private void Start(){
		string str = isRight ? "resultBg2":"resultBg1";
		bg = UICreate.createUISprite(gameObject,"defaultBaseboard1",isRight?-110:-110, 80,null,null);
		bg.SetDimensions(335,270);

		lblName = UICreate.createLabel(gameObject,"aaaa",-238,100,100,30,20);
		lblName.name = "lblName";
		lblName.effectStyle = UILabel.Effect.None;
		lblName.depth = 1;
		lblName.overflowMethod = UILabel.Overflow.ClampContent;
		lblName.SetDimensions(200,20);

		lblDivision = UICreate.createLabel(gameObject,"sdfa",-238,76,100,30,20);
		lblDivision.name = "lblDivision";
		lblDivision.effectStyle = UILabel.Effect.None;
		lblDivision.depth = 1;

		lblForce = UICreate.createLabel(gameObject,"asdf",-238,52,100,30,20);
		lblForce.name = "lblForce";
		lblForce.effectStyle = UILabel.Effect.None;
		lblForce.depth = 1;

		lblLeftBlood = UICreate.createLabel(gameObject,"afdas",-238,28,100,30,20);
		lblLeftBlood.name = "lblLeftBlood";
		lblLeftBlood.effectStyle = UILabel.Effect.None;
		lblLeftBlood.depth = 1;

		lblScore = UICreate.createLabel(gameObject,"sadfad",-238,4,100,30,20);
		lblScore.name = "lblScore";
		lblScore.effectStyle = UILabel.Effect.None;
		lblScore.depth = 1;

		lblHonor = UICreate.createLabel(gameObject,"adfasafd",-238,-20,100,30,20);
		lblHonor.name = "lblHonor";
		lblHonor.effectStyle = UILabel.Effect.None;
		lblHonor.depth = 1;
		
		isCreate = true;
		setUI();
	}


	/// <summary>
	/// This is set only at the end of Start, after every label exists, so setUI never writes to a
	/// label that is still null.
	/// </summary>
	private bool isCreate = false;
	
	internal void setData(ProtoLadderFightResult result){
		data = result;
		setUI();
	}
	
	private void setUI(){
		if(!isCreate || data == null)
			return ;
		// Only a result of 1 picks the win image, and any other value shows lose.
		string str = data.result==1? "win":"lose";
		winLose  = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("spanLadder",str,"uiatlas"), -110, 160,1,1);
		winLose.depth = 2;
		winLose.MakePixelPerfect();
		lblName.text = LanUtil.getValue(112341) + data.role_name;
		lblDivision.text = LanUtil.getValue(112342) + SpanLadderUtil.getDivision(data.lvl,data.sub_lvl);
		lblForce.text = LanUtil.getValue(112343)+data.force;
		lblLeftBlood.text = string.Format(LanUtil.getValue(112344),data.blood);
		// Zero and positive scores get an explicit plus sign: 15 is passed with "+", while -10 is
		// passed with an empty prefix because the number carries its own minus.
		lblScore.text = string.Format(LanUtil.getValue(112345),data.score >= 0 ? "+" : "",data.score);
		lblHonor.text = string.Format(LanUtil.getValue(112346),data.honor);
	}
}

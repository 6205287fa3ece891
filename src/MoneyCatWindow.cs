/*
 * Builds and runs a slot-machine style draw panel. initUI lays out the labels and sprites, five
 * clipped digit reels and a ring of light effects, then sends "sMoneyCatInfo". setData takes the
 * activity item, reads the current draw tier from second_sub and starts a one-second countdown. A
 * draw click sends "sMoneyCatSlot"; showAward then loads the result into the reels, and startDown
 * spins them while colliders are off and the effects cycle. When the tracked reel calls
 * tweenFinish, the window moves to the next tier, shows the stored records and the award window,
 * and turns input back on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Proto;
using System.Collections;
using AssemblyCSharp;

public class MoneyCatWindow : Window
{
	/// <summary>
	/// initUI fills the three record lists in parallel with five entries each, so index i in every
	/// list belongs to the same record row.
	/// </summary>
	private System.Collections.Generic.List<UILabel> recordNameList = new System.Collections.Generic.List<UILabel>();

	private System.Collections.Generic.List<UILabel> recordNumList = new System.Collections.Generic.List<UILabel>();

	private System.Collections.Generic.List<UIAtlasSimpleBg> recordIconList = new System.Collections.Generic.List<UIAtlasSimpleBg>();

	private UILabel lblNeedVip;

	private UILabel lblConvert;

	private UILabel lblTips;

	private UILabel lblCost;

	private UILabel lblTalk;

	private UILabel lblTimeLeftText;

	private UILabel lblTimeLeft;

	private UILabel lblActivityTime;

	private UILabel lblMaxAwardText;

	/// <summary>
	/// Filled only in destroy with the atlas sprites to release, then cleared.
	/// </summary>
	private System.Collections.Generic.List<UIAtlasSimpleBg> cleanList = new System.Collections.Generic.List<UIAtlasSimpleBg>();

	private CustomInlayButton closeBtn;

	private UIAtlasSimpleBg fishIcon;

	private UILabel fishNum;

	private UIAtlasSimpleBg title;

	private UIAtlasSimpleBg title2;

	private UIAtlasSimpleBg timeBg;

	private UIAtlasSimpleBg btnDrawUp;

	private UIAtlasSimpleBg btnDrawDown;

	private UIAtlasSimpleBg allBg;

	private UIAtlasSimpleBg catBg;

	/// <summary>
	/// Latest records passed to setRecord; tweenFinish shows them once the reels stop.
	/// </summary>
	private System.Collections.Generic.List<Proto.ProtoMoneyLuckRecord> recordList = new System.Collections.Generic.List<Proto.ProtoMoneyLuckRecord>();

	private System.Collections.Generic.Dictionary<string,object> config;

	/// <summary>
	/// Activity item from setData. Its second_sub is the index of the current tier in money_luck,
	/// and sub_value is the amount compared against each tier's cost.
	/// </summary>
	private Proto.PActTypeItem data;

	/// <summary>
	/// Amount won in the last draw, passed to MoneyCatAwardWindow in tweenFinish.
	/// </summary>
	private int awardFish = 0;

	/// <summary>
	/// The end value of the last rate_info entry in the current tier; its digit count decides how
	/// many reels setTweenData uses.
	/// </summary>
	private int maxAward = 0;

	/// <summary>
	/// Seconds until stop_tick, counted down by countDown; draw and convert clicks are refused at
	/// zero or below.
	/// </summary>
	private int timeLeft = 0;

	private int totalCount = 1;

	/// <summary>
	/// True from startDown until tweenFinish; while it is set, setRecord only stores its list.
	/// </summary>
	private bool isTweening = false;

	private GameObject tweenObj;

	private UIPanel panel;

	private System.Collections.Generic.List<UIEffect> tweenEffectList = new System.Collections.Generic.List<UIEffect>();

	/// <summary>
	/// Each row is the x, y position of one light effect created in initUI; the 19 rows give 19
	/// effects, which showTewwnEffect lights in this order.
	/// </summary>
	private int[,] effectPoint = new int[,]
	{
		{ 397, -246 },
		{ 402, -180 },
		{ 450, -141 },
		{ 518, -130 },
		{ 587, -124 },
		{ 657, -121 },
		{ 724, -126 },
		{ 795, -133 },
		{ 864, -145 },
		{ 890, -198 },
		{ 896, -266 },
		{ 893, -335 },
		{ 829, -347 },
		{ 754, -352 },
		{ 668, -352 },
		{ 580, -352 },
		{ 492, -352 },
		{ 428, -347 },
		{ 394, -308 }
	};

	/// <summary>
	/// Keeps showTewwnEffect looping and makes OnCloseClick do nothing; set in startDown, cleared
	/// in tweenFinish.
	/// </summary>
	private bool isShowEffect = false;

	private System.Collections.Generic.List<GameObject> tweenChildList = new System.Collections.Generic.List<GameObject>();

	/// <summary>
	/// One List&lt;Transform&gt; per reel, holding the ten digit sprites num0 to num9; stored as
	/// object and cast back in setData.
	/// </summary>
	private System.Collections.Generic.List<object> spriteObjectList = new System.Collections.Generic.List<object>();

	/// <summary>
	/// MoneyCatNumTween components added in setData, one per reel child, in left-to-right order.
	/// </summary>
	private System.Collections.Generic.List<MoneyCatNumTween> tweenList = new System.Collections.Generic.List<MoneyCatNumTween>();

	/// <summary>
	/// Colliders switched off during a spin so no other click gets through until tweenFinish: the
	/// draw button, the convert and tips links and the five record rows.
	/// </summary>
	private System.Collections.Generic.List<BoxCollider> disEnabledList = new System.Collections.Generic.List<BoxCollider>();

	/// <summary>
	/// Runs initUI before registering the mediator, then hides the window root.
	/// </summary>
	protected override void OnStart()
	{
		this.config = TreasureHuntUtil.getConfig();
		this.initUI();
		AppFacade.getInstance().RegisterMediator(new MoneyCatMediator(this));
		this.go.gameObject.SetActive(false);
		this.moduleName = null;
	}

	protected override void OnLaterStart()
	{
		base.OnLaterStart();
		base.setLocation(-507f, 330f, -10f);
	}

	private void initUI()
	{
		base.setSize(974, 535);
		this.hyOtherLabel.gameObject.SetActive(false);
		this.closeBtn = UICreate.createCustomInlayButton(this.content, "closeBtn", "closeBtn", "closeBtn2", "", 970, -30, new UIEventListener.VoidDelegate(this.OnCloseClick), "moneyCat", true);
		this.closeBtn.setDepth(10);
		// Placed relative to halfHeight, with depth -1 so it draws behind the other widgets.
		this.allBg = UICreate.createUIAtlasSimpleBg(this.imageContain, UrlManager.ModuleAtlasPath("moneyCat", "bg", "uiatlas"), 500f, (float)(- (float)(this.halfHeight + 63)), 1, 1, 0f);
		this.allBg.depth = -1;
		this.lblTalk = UICreate.createLabel(this.content, "", - 40, -120, 100, 30, 20);
		this.lblTalk.name = "lblTalk";
		this.lblTalk.pivot = UIWidget.Pivot.TopLeft;
		this.lblTalk.overflowMethod = UILabel.Overflow.ClampContent;
		this.lblTalk.spacingY = 2;
		this.lblTalk.SetDimensions(170, 130);
		this.lblTalk.effectStyle = UILabel.Effect.None;
		this.lblTalk.depth = 1;
		this.lblTalk.fontSize = 13;
		this.lblTimeLeft = UICreate.createLabel(this.content, "", 885, -60, 100, 30, 20);
		this.lblTimeLeft.name = "lblTimeLeft";
		this.lblTimeLeft.pivot = UIWidget.Pivot.TopRight;
		this.lblTimeLeft.fontSize = 18;
		this.lblTimeLeft.color = Color.green;
		this.lblTimeLeft.effectStyle = UILabel.Effect.Outline;
		this.lblTimeLeft.effectColor = new Color32(110, 35, 15, 255);
		this.lblTimeLeft.transform.localPosition = new Vector3(885f, -60f, 0f);
		this.lblTimeLeftText = UICreate.createLabel(this.lblTimeLeft.gameObject, LanUtil.getValue(112600), 695, -57, 100, 30, 20);
		this.lblTimeLeftText.name = "lblTimeLeftText";
		this.lblTimeLeftText.pivot = UIWidget.Pivot.TopRight;
		// The caption is a child of lblTimeLeft, whose pivot is TopRight, so shifting it left by
		// the label's width keeps it just left of the time text; countDown repeats this whenever
		// the width changes.
		this.lblTimeLeftText.transform.localPosition = new Vector3((float)(- (float)this.lblTimeLeft.width), 2f, 0f);
		this.lblTimeLeftText.color = new Color32(252, 226, 182, 255);
		this.lblTimeLeftText.effectStyle = UILabel.Effect.Outline;
		this.lblTimeLeftText.effectColor = new Color32(116, 39, 19, 255);
		this.timeBg = UICreate.createUIAtlasSimpleBg(this.lblTimeLeft.gameObject, UrlManager.ModuleAtlasPath("moneyCat", "titleBg", "uiatlas"), 140f, -265f, 118, 24, 0f);
		this.timeBg.name = "timeBg";
		this.timeBg.pivot = UIWidget.Pivot.TopRight;
		this.timeBg.transform.localPosition = new Vector3(0f, 4f, 0f);
		this.timeBg.SetDimensions(this.lblTimeLeft.width, 23);
		this.lblActivityTime = UICreate.createLabel(this.content, "", 315, -68, 100, 30, 20);
		this.lblActivityTime.name = "lblActivityTime";
		this.lblActivityTime.fontSize = 18;
		this.lblActivityTime.effectStyle = UILabel.Effect.None;
		this.lblActivityTime.effectStyle = UILabel.Effect.Outline;
		this.lblActivityTime.effectColor = new Color32(110, 35, 15, 255);
		this.lblMaxAwardText = UICreate.createLabel(this.content, LanUtil.getValue(112601), 775, -410, 100, 30, 20);
		this.lblMaxAwardText.fontSize = 16;
		this.lblMaxAwardText.effectStyle = UILabel.Effect.None;
		this.btnDrawUp = UICreate.createUIAtlasSimpleBg(this.imageContain, UrlManager.ModuleAtlasPath("moneyCat", "btn", "uiatlas"), 650f, -495f, 1, 1, 0f);
		this.btnDrawUp.depth = 2;
		// The draw sprite gets its own 164 by 124 collider and click listener; btnDrawDown, at the
		// same spot, has none and only shows the pressed state during a spin.
		BoxCollider boxCollider = this.btnDrawUp.gameObject.AddComponent<BoxCollider>();
		boxCollider.size = new Vector3(164f, 124f);
		boxCollider.center = Vector3.zero;
		this.btnDrawUp.gameObject.AddComponent<UIEventListener>().onClick = new UIEventListener.VoidDelegate(this.onDrawClick);
		this.disEnabledList.Add(boxCollider);
		this.btnDrawDown = UICreate.createUIAtlasSimpleBg(this.imageContain, UrlManager.ModuleAtlasPath("moneyCat", "btn_down", "uiatlas"), 650f, -495f, 1, 1, 0f);
		this.btnDrawDown.depth = 2;
		this.btnDrawDown.gameObject.SetActive(false);
		this.lblNeedVip = UICreate.createLabel(this.content, "", 0, 0, 100, 30, 20);
		this.lblNeedVip.depth = 3;
		this.lblNeedVip.name = "lblNeedVip";
		this.lblNeedVip.effectStyle = UILabel.Effect.Outline;
		this.lblNeedVip.effectColor = new Color32(186, 118, 64, 255);
		this.lblNeedVip.pivot = UIWidget.Pivot.Right;
		this.lblNeedVip.transform.localPosition = new Vector3(666f, -455f);
		this.fishIcon = UICreate.createUIAtlasSimpleBg(this.imageContain, UrlManager.ModuleAtlasPath("moneyCat", "driedFish", "uiatlas"), 805f, -485f, 1, 1, 0f);
		this.fishIcon.name = "fishIcon";
		this.fishIcon.depth = 2;
		this.fishNum = UICreate.createLabel(this.fishIcon.gameObject, "", 20, 0, 100, 30, 20);
		this.fishNum.pivot = UIWidget.Pivot.Left;
		this.fishNum.depth = 3;
		this.fishNum.name = "fishNum";
		this.fishNum.effectStyle = UILabel.Effect.None;
		this.fishNum.transform.localPosition = new Vector3(20f, 0f, 0f);
		this.lblConvert = UICreate.createHyLabel(this.content, LanUtil.getValue(112602), 854f, -510f, new UIEventListener.VoidDelegate(this.onConvertClick));
		this.lblConvert.name = "lblConvert";
		this.lblConvert.color = new Color32(71, 230, 33, 255);
		this.lblConvert.effectStyle = UILabel.Effect.Outline;
		this.lblConvert.effectColor = new Color32(186, 118, 64, 255);
		this.disEnabledList.Add(this.lblConvert.GetComponent<BoxCollider>());
		this.tweenObj = UICreate.createGameObject(this.content, 660f, -232f, 0f);
		this.tweenObj.name = "tweenObj";
		// Five reel columns 92.5 apart starting at x -195 (-195, -102.5, -10, 82.5, 175), each
		// holding ten stacked digit sprites.
		for (int i = 0; i < 5; i++)
		{
			GameObject gameObject = UICreate.createGameObject(this.tweenObj, -195f + i * 92.5f, 0f, 0f);
			gameObject.name = "tweenChild" + i;
			List<Transform> list = new List<Transform>();
			for (int j = 0; j < 10; j++)
			{
				Transform transform = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("moneyCat", "num" + j, "uiatlas"), 0f, 0f, 1, 1, 0f).transform;
				list.Add(transform);
			}
			this.spriteObjectList.Add(list);
			this.tweenChildList.Add(gameObject);
		}
		// Soft clipping on the reel parent hides the parts of the digit sprites that fall outside
		// the 454 by 126 region.
		this.panel = this.tweenObj.AddComponent<UIPanel>();
		// One above the parent's depth so the reels draw over the window.
		this.panel.depth = this.getParentDepth() + 1;
		this.panel.clipping = UIDrawCall.Clipping.SoftClip;
		this.panel.baseClipRegion = new Vector4(-21f, 0f, 454f, 126f);
		this.panel.clipOffset = Vector2.zero;
		this.lblTips = UICreate.createHyLabel(this.content, LanUtil.getValue(112603), 445f, -510f, new UIEventListener.VoidDelegate(this.onTipsClick));
		this.lblTips.name = "lblTips";
		this.lblTips.color = new Color32(71, 230, 33, 255);
		this.lblTips.effectStyle = UILabel.Effect.Outline;
		this.lblTips.effectColor = new Color32(186, 118, 64, 255);
		this.disEnabledList.Add(this.lblTips.GetComponent<BoxCollider>());
		this.lblCost = UICreate.createLabel(this.content, "", 0, 0, 100, 30, 20);
		this.lblCost.name = "lblCost";
		this.lblCost.pivot = UIWidget.Pivot.Left;
		this.lblCost.transform.localPosition = new Vector3(400f, -430f);
		this.lblCost.fontSize = 20;
		this.lblCost.effectStyle = UILabel.Effect.None;
		this.title = UICreate.createUIAtlasSimpleBg(this.imageContain, UrlManager.ModuleAtlasPath("moneyCat", "title", "uiatlas"), 500f, -80f, 1, 1, 0f);
		this.catBg = UICreate.createUIAtlasSimpleBg(this.imageContain, UrlManager.ModuleAtlasPath("moneyCat", "cat", "uiatlas"), 40f, -200f, 1, 1, 0f);
		// Five record rows, each with a clickable name label (260 by 26 collider plus
		// chatLinkEvent), a count label and a hidden fish icon; setRecord later moves the icon and
		// count under the name.
		for (int i = 0; i < 5; i++)
		{
			UILabel uILabel = UICreate.createLabel(this.content, "", 0, 0, 100, 30, 20);
			uILabel.effectStyle = UILabel.Effect.None;
			uILabel.depth = 3;
			uILabel.pivot = UIWidget.Pivot.Left;
			this.recordNameList.Add(uILabel);
			boxCollider = uILabel.gameObject.AddComponent<BoxCollider>();
			boxCollider.size = new Vector3(260f, 26f, 0f);
			boxCollider.center = new Vector3(0f, 0f, 0f);
			chatLinkEvent chatLinkEvent = uILabel.gameObject.AddComponent<chatLinkEvent>();
			chatLinkEvent.SetMoneyCat();
			chatLinkEvent.parent = uILabel.gameObject;
			this.disEnabledList.Add(boxCollider);
			UILabel uILabel2 = UICreate.createLabel(this.content, "", 0, 0, 100, 30, 20);
			uILabel2.effectStyle = UILabel.Effect.None;
			uILabel2.depth = 3;
			uILabel2.pivot = UIWidget.Pivot.Left;
			this.recordNumList.Add(uILabel2);
			UIAtlasSimpleBg uIAtlasSimpleBg = UICreate.createUIAtlasSimpleBg(this.imageContain, UrlManager.ModuleAtlasPath("moneyCat", "driedFish", "uiatlas"), 60f, (float)(-6 + i * -30), 1, 1, 0f);
			uIAtlasSimpleBg.name = "recordIcon" + i;
			uIAtlasSimpleBg.depth = 2;
			uIAtlasSimpleBg.pivot = UIWidget.Pivot.Left;
			uIAtlasSimpleBg.gameObject.SetActive(false);
			this.recordIconList.Add(uIAtlasSimpleBg);
		}
		// The guard stops the effects from being created twice; the count is effectPoint.Length /
		// 2 because Length counts both columns of the 2D array.
		if (this.tweenEffectList.Count <= 0)
		{
			for (int i = 0; i < this.effectPoint.Length / 2; i++)
			{
				UIEffect uIEffect = UICreate.createEffect(this.content, UrlManager.ModelPath("GUI_cat_light", "effects/moneyCat"), (float)this.effectPoint[i, 0], (float)this.effectPoint[i, 1], 0f, null);
				uIEffect.gameObject.SetActive(false);
				this.tweenEffectList.Add(uIEffect);
			}
		}
		// Sent last, after every widget exists.
		AppFacade.getInstance().SendNotification("sMoneyCatInfo");
	}

	/// <summary>
	/// Sets each reel's target digit, starting from the right. With five reels and _maxAward 800,
	/// num is 5 - 3 = 2. For 123, reels 4, 3 and 2 get 3, 2 and 1, and reels 1 and 0 get -1. For 5,
	/// reel 4 gets 5, reels 3 and 2 get 0, and reels 1 and 0 get -1.
	/// </summary>
	private void setTweenData(int _tweenNum, int _maxAward)
	{
		this.awardFish = _tweenNum;
		int num = this.tweenList.Count - _maxAward.ToString().Length;
		for (int i = this.tweenList.Count - 1; i >= 0; i--)
		{
			if (_tweenNum == -1)
			{
				this.tweenList[i].TargetNum = ((num <= i) ? 0 : -1);
			}
			else if (_tweenNum.ToString().Length >= 2)
			{
				this.tweenList[i].TargetNum = _tweenNum % 10;
				_tweenNum /= 10;
			}
			else
			{
				this.tweenList[i].TargetNum = _tweenNum;
				_tweenNum = -1;
			}
		}
		// Only reel num, the leftmost reel covering maxAward's digits, reports completion;
		// initTweenNum gave it the largest MoveTime among those reels.
		this.tweenList[num].callback = new MoneyCatNumTween.FinishedCallback(this.tweenFinish);
	}

	private void startDown()
	{
		// Set first so setRecord calls that arrive during the spin are held back.
		this.isTweening = true;
		this.lblNeedVip.gameObject.SetActive(false);
		this.btnDrawUp.gameObject.SetActive(false);
		this.btnDrawDown.gameObject.SetActive(true);
		for (int i = 0; i < this.tweenList.Count; i++)
		{
			this.tweenList[i].moveDown();
		}
		for (int i = 0; i < this.disEnabledList.Count; i++)
		{
			this.disEnabledList[i].enabled = false;
		}
		this.isShowEffect = true;
		// Started by name so the coroutine can stop itself by the same name.
		base.StartCoroutine("showTewwnEffect");
		AudioManager.play("moneycat", false);
	}

	/// <summary>
	/// Replays the effects one after another every 0.03 s and wraps to the first after the last, so
	/// one lap of 19 takes about 0.57 s. isShowEffect is checked only between steps, so the loop
	/// ends within one step after tweenFinish clears it.
	/// </summary>
	private IEnumerator showTewwnEffect()
	{
		int i = 0;
		while (this.isShowEffect)
		{
			// Turning the object off and on restarts an effect that is still playing.
			this.tweenEffectList[i].gameObject.SetActive(false);
			this.tweenEffectList[i].gameObject.SetActive(true);
			yield return new WaitForSeconds(0.03f);
			i++;
			if (i >= this.tweenEffectList.Count)
			{
				i = 0;
			}
		}
		yield return 1;
		this.StopCoroutine("showTewwnEffect");
		yield break;
	}

	/// <summary>
	/// Runs as the tracked reel's callback. updateData moves second_sub to the next tier before the
	/// stored records are drawn and the award window opens.
	/// </summary>
	private void tweenFinish()
	{
		this.isTweening = false;
		this.updateData();
		this.setRecord(this.recordList);
		this.lblNeedVip.gameObject.SetActive(true);
		this.btnDrawUp.gameObject.SetActive(true);
		this.btnDrawDown.gameObject.SetActive(false);
		MoneyCatAwardWindow.getInstance().showWindow(this.awardFish);
		this.isShowEffect = false;
		AudioManager.stop("moneycat");
		for (int i = 0; i < this.disEnabledList.Count; i++)
		{
			this.disEnabledList[i].enabled = true;
		}
	}

	private void onDrawClick(GameObject go)
	{
		// Only setData and countDown change timeLeft, so once it reaches zero no draw request is
		// sent.
		if (this.timeLeft <= 0)
		{
			OperateAlert.getInstance().show(LanUtil.getValue(106751));
			return;
		}
		AppFacade.getInstance().SendNotification("sMoneyCatSlot");
	}

	private void onConvertClick(GameObject go)
	{
		if (this.timeLeft <= 0)
		{
			OperateAlert.getInstance().show(LanUtil.getValue(106751));
			return;
		}
		// num is the first rate element divided by the second. With sub_value 100 and
		// source_gold_rate {2, 1}, num is 2 and the exchange window gets 100, Math.Floor(100 / 2)
		// = 50 and both rate parts.
		float num = (float)this.data.source_gold_rate[0] / (float)this.data.source_gold_rate[1];
		MoneyCatExchangeWindow.getInstance().showWindow(Convert.ToInt32(this.data.sub_value), Convert.ToInt32(Math.Floor((double)((float)this.data.sub_value / num))), (float)this.data.source_gold_rate[0], (float)this.data.source_gold_rate[1]);
	}

	private void onTipsClick(GameObject go)
	{
		IntroduceWindow.getInstance(this.data.content, -1L).show();
	}

	private void OnCloseClick(GameObject go)
	{
		// Closing is ignored while the spin effects run.
		if (this.isShowEffect)
		{
			return;
		}
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("MoneyCat", 0, 2, null));
	}

	/// <summary>
	/// Adds one MoneyCatNumTween per reel child, resets them, then reads the tier at index
	/// second_sub. Past the last tier, lblCost shows a fixed text and the index is clamped to the
	/// last tier, so the VIP and max-award lines still read a valid entry. Otherwise the balance is
	/// drawn red when the cost exceeds sub_value.
	/// </summary>
	internal void setData(Proto.PActTypeItem _data)
	{
		for (int j = 0; j < this.tweenChildList.Count; j++)
		{
			MoneyCatNumTween moneyCatNumTween = this.tweenChildList[j].AddComponent<MoneyCatNumTween>();
			moneyCatNumTween.PosX = this.tweenChildList[j].transform.localPosition.x;
			moneyCatNumTween.Sprites = (this.spriteObjectList[j] as List<Transform>);
			moneyCatNumTween.Distance = 100f;
			this.tweenList.Add(moneyCatNumTween);
		}
		this.initTweenNum();
		// Cancelled before the restart below so repeated setData calls leave only one countdown
		// running.
		base.CancelInvoke("countDown");
		this.data = _data;
		int i = Convert.ToInt32(this.data.second_sub);
		this.totalCount = this.data.money_luck.Count;
		if (i >= this.totalCount)
		{
			this.lblCost.text = LanUtil.getValue(112604);
			this.lblCost.transform.localPosition = new Vector3(400f, -430f);
			i = this.totalCount - 1;
		}
		else
		{
			string text = (this.data.money_luck[i].cost <= this.data.sub_value) ? "[f0e3cb]" : "[ff0000]";
			this.lblCost.text = string.Format(LanUtil.getValue(112605), "[00ff00]" + this.data.money_luck[i].cost + "[-]/", text + this.data.sub_value + "[-]");
			this.lblCost.transform.localPosition = new Vector3(363f, -430f);
		}
		this.lblActivityTime.text = string.Format(LanUtil.getValue(112606), TimeTransform.getInstance().transSeconds10((long)this.data.start_tick), TimeTransform.getInstance().transSeconds10((long)this.data.stop_tick));
		// Remaining time is stop_tick minus times; for example, 5000 and 4400 give 600.
		this.timeLeft = Convert.ToInt32((long)this.data.stop_tick - (long)this.data.times);
		this.lblTimeLeft.text = TimeTransform.getInstance().transSeconds1((long)this.timeLeft, true);
		this.lblTalk.text = string.Concat(new object[]
		{
			LanUtil.getValue(112607),
			this.data.gold_source_rate[0],
			LanUtil.getValue(112608),
			this.data.gold_source_rate[1],
			LanUtil.getValue(112609)
		});
		// A vip_type under 100 is shown as it is; from 100 up, the shown number is the last two
		// digits plus one, so 7 gives 7 and 105 gives 6.
		this.lblNeedVip.text = string.Format(LanUtil.getValue(112610), (int)this.data.money_luck[i].vip_type % 100 + (int)((this.data.money_luck[i].vip_type >= 100) ? 1 : 0));
		int index = this.data.money_luck[i].rate_info.Count - 1;
		// rate_info must hold at least one entry, since its last end is taken as the highest
		// award.
		this.maxAward = (int)this.data.money_luck[i].rate_info[index].end;
		this.fishNum.text = "[f0e3cb]" + this.maxAward + "[-]";
		base.InvokeRepeating("countDown", 0f, 1f);
	}

	/// <summary>
	/// Called after each spin. It increments second_sub in place on data, then redraws the cost,
	/// VIP and max-award lines for the new tier with the same clamp as setData. With three tiers
	/// and second_sub 2, it becomes 3, lblCost shows the fixed text and tier 2 is reused.
	/// </summary>
	internal void updateData()
	{
		int num = Convert.ToInt32(this.data.second_sub += 1L);
		this.totalCount = this.data.money_luck.Count;
		string text;
		if (num >= this.totalCount)
		{
			this.lblCost.text = LanUtil.getValue(112604);
			this.lblCost.transform.localPosition = new Vector3(400f, -430f);
			num = this.totalCount - 1;
		}
		else
		{
			text = ((this.data.money_luck[num].cost <= this.data.sub_value) ? "[f0e3cb]" : "[ff0000]");
			this.lblCost.text = string.Format(LanUtil.getValue(112605), "[00ff00]" + this.data.money_luck[num].cost + "[-]/", text + this.data.sub_value + "[-]");
			this.lblCost.transform.localPosition = new Vector3(363f, -430f);
		}
		this.lblNeedVip.text = string.Format(LanUtil.getValue(112610), (int)this.data.money_luck[num].vip_type % 100 + (int)((this.data.money_luck[num].vip_type >= 100) ? 1 : 0));
		int index = this.data.money_luck[num].rate_info.Count - 1;
		this.maxAward = (int)this.data.money_luck[num].rate_info[index].end;
		this.fishNum.text = "[f0e3cb]" + this.maxAward + "[-]";
	}

	/// <summary>
	/// Stores the new balance and redraws only lblCost; unlike updateData, it does not move
	/// second_sub.
	/// </summary>
	internal void updateFishData(int leftSource)
	{
		this.data.sub_value = (long)leftSource;
		int i = Convert.ToInt32(this.data.second_sub);
		this.totalCount = this.data.money_luck.Count;
		if (i >= this.totalCount)
		{
			this.lblCost.text = LanUtil.getValue(112604);
			this.lblCost.transform.localPosition = new Vector3(400f, -430f);
			i = this.totalCount - 1;
		}
		else
		{
			string text = (this.data.money_luck[i].cost <= this.data.sub_value) ? "[f0e3cb]" : "[ff0000]";
			this.lblCost.text = string.Format(LanUtil.getValue(112605), "[00ff00]" + this.data.money_luck[i].cost + "[-]/", text + this.data.sub_value + "[-]");
			this.lblCost.transform.localPosition = new Vector3(363f, -430f);
		}
	}

	internal void initTweenNum()
	{
		for (int i = 0; i < this.tweenList.Count; i++)
		{
			this.tweenList[i].StartNum = 0;
			this.tweenList[i].TargetNum = 0;
			this.tweenList[i].SetSpritePosition(0);
			// MoveTime falls from left to right: with five reels, reel 0 gets 5 and reel 4 gets 1.
			this.tweenList[i].MoveTime = this.tweenList.Count - i;
		}
	}

	/// <summary>
	/// Called once a second by the InvokeRepeating in setData.
	/// </summary>
	private void countDown()
	{
		if (this.timeLeft > 0)
		{
			this.timeLeft--;
			this.lblTimeLeft.text = TimeTransform.getInstance().transSeconds3((long)this.timeLeft, true);
		}
		else
		{
			this.lblTimeLeft.text = LanUtil.getValue(106751);
		}
		// Redone every tick because the label's width changes with the formatted time.
		this.lblTimeLeftText.transform.localPosition = new Vector3((float)(- (float)this.lblTimeLeft.width), 2f, 0f);
		this.timeBg.SetDimensions(this.lblTimeLeft.width, 23);
	}

	public void setRecord(System.Collections.Generic.List<Proto.ProtoMoneyLuckRecord> list)
	{
		// The list is kept for tweenFinish; while the reels spin it is only stored so the result
		// is not revealed early.
		this.recordList = list;
		if (this.isTweening)
		{
			return;
		}
		this.initRecord();
		// Newest first, on a copy. It may hold at most five entries, one per record row.
		list = new System.Collections.Generic.List<Proto.ProtoMoneyLuckRecord>(list);
		list.Reverse();
		for (int i = 0; i < list.Count; i++)
		{
			string text = LanUtil.getValue(112611);
			// The row index i is passed to the format along with role_id and name, and is also
			// stored as the label's object name.
			text = string.Format(text, list[i].role_id, list[i].name, i);
			this.recordNameList[i].text = text;
			this.recordNameList[i].name = i.ToString();
			this.recordNameList[i].pivot = UIWidget.Pivot.Left;
			// Rows start at y -285 and step down 30 per row.
			this.recordNameList[i].transform.localPosition = new Vector3(50f, (float)(-285 + i * -30), 0f);
			this.recordNameList[i].pivot = UIWidget.Pivot.Right;
			if (this.recordNameList[i].text != "")
			{
				// The icon and count become children of the name label, so they sit 10 and 50
				// units from it and move with it.
				this.recordIconList[i].transform.parent = this.recordNameList[i].transform;
				this.recordIconList[i].transform.localPosition = new Vector3(10f, 0f, 0f);
				this.recordIconList[i].gameObject.SetActive(true);
				this.recordNumList[i].transform.parent = this.recordNameList[i].transform;
				this.recordNumList[i].transform.localPosition = new Vector3(50f, 0f, 0f);
				this.recordNumList[i].text = list[i].count.ToString();
			}
		}
	}

	/// <summary>
	/// Blanks all five rows before a redraw so rows beyond a shorter list stay empty.
	/// </summary>
	private void initRecord()
	{
		for (int i = 0; i < this.recordIconList.Count; i++)
		{
			this.recordNameList[i].text = "";
			this.recordIconList[i].gameObject.SetActive(false);
			this.recordNumList[i].text = "";
		}
	}

	public void setExchangeData(Proto.Proto51400016 msg)
	{
		this.updateFishData(msg.left_source);
	}

	public void showAward(Proto.Proto51400017 msg)
	{
		// The new balance is stored first; the reels then get targets sized against the current
		// maxAward, and the spin starts.
		this.data.sub_value = (long)msg.left;
		this.setTweenData(msg.count, this.maxAward);
		this.startDown();
	}

	/// <summary>
	/// Cancels the countdown, releases each atlas sprite, unloads the atlas resource and removes
	/// the mediator before the base destroy.
	/// </summary>
	public override void destroy()
	{
		base.CancelInvoke("countDown");
		this.cleanList.Add(this.fishIcon);
		this.cleanList.Add(this.title);
		this.cleanList.Add(this.title2);
		this.cleanList.Add(this.btnDrawUp);
		this.cleanList.Add(this.btnDrawDown);
		this.cleanList.Add(this.allBg);
		this.cleanList.Add(this.catBg);
		this.cleanList.Add(this.timeBg);
		this.cleanList.AddRange(this.recordIconList.ToArray());
		for (int i = 0; i < this.cleanList.Count; i++)
		{
			// Entries that were never assigned are skipped.
			if (this.cleanList[i] != null)
			{
				this.cleanList[i].Clean();
			}
		}
		this.cleanList.Clear();
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("moneyCat", "uiatlas"));
		AppFacade.getInstance().RemoveMediator(MoneyCatMediator.NAME);
		base.destroy();
	}
}

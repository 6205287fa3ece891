/*
 * Shows a shared alert dialog whose layout comes from static settings that callers set before
 * showWindow and that destroy resets to defaults for the next alert. showWindow stores the text,
 * callbacks and size, and initUI builds the label, title and buttons from them when the window
 * starts. Confirm runs callback, cancel runs closeBack, and any other close runs closeBack only
 * while the cancel text is the default one. An alert without a confirm callback closes itself
 * after a countdown.
 */
using UnityEngine;
using AssemblyCSharp;

public class MyAlert : Window
{
	public static string OK_STR = LanUtil.getValue (101210);
	public static string CANCEL_STR = LanUtil.getValue (101211);
	/// <summary>
	/// Static, so the label is shared across instances and showWindow can change its text on a
	/// window that has already started.
	/// </summary>
	private static UILabel desLabel;
	private UILabel titlelabel;
	public static int spaceY = 0;	// 说明文字行间距
	public static int buttonWidth = 85;
	public static bool showClose = true;
	public static int txtHeight = 106;
	public static int txtYOffset = 0;
	public static NGUIText.Alignment align = NGUIText.Alignment.Center;
	private static string descString = "";
	private static string titleStr = "";
	public delegate void ConfirmCallback ();
	public static ConfirmCallback callback; 
	public static ConfirmCallback closeBack;	// 关闭 回调
	public static ConfirmCallback btnCloseBack;	// 按钮 回调

	public static bool isWinShow = false; // 标示是否显示
	public static bool cancelEnable = false;
	public static bool okBtnLeft = true;
	Button okBtn;	// align center when no cancel button
	bool _isColor;
	int ReaderQValue = 0;
	public int closeTime = 8;

	protected override void OnStart ()
	{
		// Empty button texts fall back to the default labels.
		if (string.IsNullOrEmpty (OK_STR))
			OK_STR = LanUtil.getValue (101210);
		if (string.IsNullOrEmpty (CANCEL_STR))
			CANCEL_STR = LanUtil.getValue (101211);
		initUI ();
		setBGStyle ("cellbg1");
	}

	int fontSize;

	private void initUI ()
	{
		
		closeBtn.gameObject.SetActive ((showClose));
		gameObject.name = "myAlert";		// 名字
		setSize (w, h);						// 大小
		if (_isColor == false)
			desLabel = UICreate.createBlackLabel (content, "label", 0, 0, 100, 30); // 说明文字
		else {
			desLabel = UICreate.createLabel (content, "label", 0, 0, 100, 30); // 说明文字
			desLabel.effectStyle = UILabel.Effect.None;
		}
		desLabel.gameObject.AddComponent<HreflLabel> ();//文字跳转
		desLabel.text = descString; 
		desLabel.name = "desLabel";
		desLabel.pivot = UIWidget.Pivot.Center;
		desLabel.alignment = align;
		desLabel.fontSize = fontSize;
		desLabel.multiLine = true;
		desLabel.spacingY = spaceY;
		desLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
		desLabel.SetDimensions (w - 65, txtHeight);
		// For h of 200 the text centre sits at y -55, otherwise at -70, and both are shifted by
		// txtYOffset.
		desLabel.transform.localPosition = new Vector3 ((w / 2), (h == 200 ? -55f : -70f) + txtYOffset, 0);
		
		
		titlelabel = UICreate.createBlackLabel (content, "", 150, 23, 100, 30);
		titlelabel.name = "Titlelabel";
		titlelabel.fontSize = 26;
		titlelabel.text = titleStr; 
		titlelabel.pivot = UIWidget.Pivot.Center;
		titlelabel.alignment = NGUIText.Alignment.Center;
		titlelabel.transform.localPosition = new Vector3 (w / 2, 15);

		okBtn = UICreate.createButton (content, "button", 0, 0, 125, 60, 24); // 确定按钮
		okBtn.setText (OK_STR);
		okBtn.setLocation (w / 2, -155, -10);
		okBtn.setSize (125, 60);
		okBtn.isClickSound = true;
		okBtn.onClick = onBtnClick;
		okBtn.gameObject.SetActive (callback != null ? true : false);//当不需要回调只有一个按钮的时候，屏蔽回调


		// 取消按钮

		Button cancelBtn = UICreate.createButton (content, "button", 0, 0, 125, 60, 24); // 取消按钮
		cancelBtn.setText (CANCEL_STR);
		cancelBtn.setLocation (w / 2, -155, -10);
		cancelBtn.setSize (125, 60);
		cancelBtn.isClickSound = true;
		cancelBtn.onClick = onCancelBtnClick;
		cancelBtn.gameObject.SetActive (cancelEnable);

		// With two buttons and the default width of 400 they sit at x 100 and 300; okBtnLeft
		// decides which one is on the left.
		if (cancelEnable) {
			if (okBtnLeft) {
				okBtn.setLocation (w / 4, -155, -10);
				cancelBtn.setLocation (w * 3 / 4, -155, -10);
			} else {
				okBtn.setLocation (w * 3 / 4, -155, -10);
				cancelBtn.setLocation (w / 4, -155, -10);
			}
		}
		
		
		if(NewBieUtil.IsGuiding("tips_ok")){
			NewBieUtil.ShowGuiding((INewBieButton)okBtn,NewBieUtil.callBack,1,0.01f);
			NewBieUtil.GuideOver();
		}
	}

	protected override void OnLaterStart ()
	{
		base.OnLaterStart ();
		// A non-zero ReaderQValue from showWindow takes the place of the default render queue.
		this.updateReaderQ (ReaderQValue == 0 ? 3460 : ReaderQValue);
		this.setPanelLocation (new Vector3 (0, 0, -150f));
		setLocation (-w / 2, h / 2, -400f);
		z = -500;
		okBtn.updateLabelZ (0);
		// setCloseBtnDepth adds 2 more, so a parent depth of 10 leaves the frame panel at depth
		// 17.
		setParentDepth (PopupUtil.getNewDepth ());
		setCloseBtnDepth (getParentDepth () + 5);
	}
	
	public void showWindow (string desc, ConfirmCallback _callback = null, string title = "", ConfirmCallback _closeBack = null, int ReaderQValue = 0, bool isColor = false, int fontsize = 24, int w = 400, int h = 250, ConfirmCallback _btnCloseBack = null)
	{
		// The fields below are set after show; initUI reads w, h, fontSize and _isColor in Start,
		// which Unity runs after this call returns, so a new window is built with these values
		// while one already started only gets its texts changed.
		show ();
		this.ReaderQValue = ReaderQValue;
		isWinShow = true;
		callback = _callback;
		closeBack = _closeBack;
		btnCloseBack = _btnCloseBack;
		descString = desc;
		_isColor = isColor;
		
		titleStr = title;
		fontSize = fontsize;
		//修改文本内容
		if (desLabel != null)
			desLabel.text = descString;
		if (titlelabel != null)
			titlelabel.text = titleStr;
		//单按钮时自动销毁
		if (_callback == null) {//self destroy
			// Without a confirm callback the OK button stays hidden, so this countdown can close
			// the alert without any click.
			if (closeTime > 0 && !IsInvoking ("CloseCountDown")) 
				InvokeRepeating ("CloseCountDown", 1f, 1);
		}
		this.h = h;
		this.w = w;//set _size

	}

	void CloseCountDown ()
	{
		// Called once a second starting one second in; from 8, closeTime reaches -1 on the ninth
		// call, so the alert closes about nine seconds after showWindow.
		if ((closeTime = closeTime - 1) < 0) {
			if (IsInvoking ("CloseCountDown")) CancelInvoke ("CloseCountDown");
			destroy ();
		}
	}

	void onBtnClick (GameObject gameObject)
	{
		if (callback != null) {
			callback ();
		}
		// Cleared so destroy does not treat a confirm as a close.
		closeBack = null;
		destroy ();
	}

	private void onCancelBtnClick (GameObject gameObject)
	{
		if (closeBack != null) {
			closeBack ();
			// Cleared so the destroy below does not run it a second time.
			closeBack = null;
		}
		destroy ();
	}

	public override void destroy ()
	{
		// A window that is not showing returns here, so a second destroy neither reruns closeBack
		// nor resets the settings.
		if (!isShow)
			return;

		if (closeBack != null) {
			// A cancel text set by the caller keeps closeBack from running on closes that do not
			// come through the cancel button.
			if (CANCEL_STR == LanUtil.getValue (101211)) {
				closeBack ();
			}
		}
		closeTime = 8;
		CancelInvoke ();
		spaceY = 0;
		buttonWidth = 85;
		isWinShow = false;
		showClose = true;
		align = NGUIText.Alignment.Center;
		OK_STR = LanUtil.getValue (101210);
		CANCEL_STR = LanUtil.getValue (101211);
		cancelEnable = false;
		okBtnLeft = true;
		txtHeight = 106;
		txtYOffset = 0;
		if (desLabel != null)
			desLabel.text = "";
		descString = "";
		if (titlelabel != null)
			titlelabel.text = "";
		titleStr = "";
		callback = null;
		closeBack = null;
		
		if(NewBieUtil.IsGuiding("tips_ok")){
			NewBieUtil.GuideOver();
		}
		base.destroy ();
	}
	
	private static MyAlert instance;

	public static MyAlert getInstance ()
	{//单例模式
		if (instance == null) {
			GameObject window = new GameObject ();
			instance = window.AddComponent<MyAlert> ();
			window.name = "myAlert";//设置名字
		}
		
		return instance;
	}
}

/*
 * Popup that lets the player pick a quantity and confirm a horn purchase. initUI builds a quantity
 * field with reduce, add and +10 buttons plus a confirm button, all routed through onBtnClick by
 * GameObject name. Confirming sends the "sBuyHorn" notification with the current quantity and then
 * destroys the window. getInstance lazily creates the hosting GameObject, and OnStart builds the
 * layout when Unity starts the component.
 */
using UnityEngine;

public class BuyHornWidnow : Window {

    /// <summary>
    /// Written only by getInstance, which hands back this same component on later calls while it
    /// still exists.
    /// </summary>
    public static BuyHornWidnow instance;
    private UILabel lblTitle;

    private AssemblyCSharp.CustomInlayButton add;
    private AssemblyCSharp.CustomInlayButton reduce;
    private AssemblyCSharp.CustomInlayButton batchAdd;
    private AssemblyCSharp.NumTextInput numInput;
    /// <summary>
    /// Runs once Unity starts the component that getInstance added, so the widgets exist only after
    /// the first frame, not right after getInstance returns.
    /// </summary>
    protected override void OnStart()
	{
		setBGStyle("cellbg1");
		initUI();
		z = -700;
        updateReaderQ(3420);
	}
	
	public void showWindow()
    {
       
		show ();
	}

	private void initUI()
    {
        setSize(345, 191);
        content.transform.localPosition = new Vector3(0, 107, 0);
        titleLabel = UICreate.createLabel(content, LanUtil.getValue(110238), 33, -151, 100, 30, 20);
		titleLabel.name = "titleLabel";
		titleLabel.fontSize = 24;
		titleLabel.color = Color.black;
		titleLabel.depth = 1;
		titleLabel.effectStyle = UILabel.Effect.None;

        // onBtnClick tells the buttons apart by GameObject name, so the names given here (add,
        // reduce, batchAdd, and mybutton below) must match its case labels.
        add = UICreate.createCustomInlayButton(content, "add", "add", "add", "", 195, -200, onBtnClick, "mall");
        add.setSize(35, 35);
        add.setDepth(2);
        numInput = UICreate.CreateNumTextInput(content, "numInput", 95, 25, 77, -200, clampInputValue);
        numInput._depth = 2;
        // Starts at 1, which is the lowest value the reduce button will step down to.
        numInput.text = 1;
        numInput.setMax(999);
        reduce = UICreate.createCustomInlayButton(content, "reduce", "reduce", "reduce", "", 55, -200, onBtnClick, "mall");
        reduce.setSize(35, 35);
        reduce.setDepth(2);
        batchAdd = UICreate.createCustomInlayButton(content, "batchAdd", "batchAdd", "batchAdd", "", 265, -200, onBtnClick, "mall", false);
        batchAdd.setText(LanUtil.getValue(100929));
        batchAdd.setSize(90, 35);
        batchAdd.setTextlabelPosition(Vector3.zero);
        batchAdd.setTextlabelColor(Color.white);
        batchAdd.setDepth(2);
        
        Button btn = UICreate.createButton(content, "mybutton", 0,0, 125, 60, 24);
        btn.setText(LanUtil.getValue("100928"));
        btn.setLocation(170, -258, -10);
        btn.onClick = onBtnClick;

	}


    private void clampInputValue()
    {

    }

    /// <summary>
    /// Steps the quantity according to the button. At 1, reduce leaves it at 1; from 1, batchAdd
    /// gives 11 and add gives 2.
    /// </summary>
    private void onBtnClick(GameObject go)
    {
        switch (go.name)
        {
            case "add":
                numInput.text += 1; break;
            case "reduce":
                if (numInput.text > 1)
                    numInput.text -= 1;
                break;
            case "batchAdd":
                numInput.text += 10;
                break;
            case "mybutton":
                // The quantity is read at click time, so it includes every step taken before
                // confirming.
                AppFacade.getInstance().SendNotification("sBuyHorn", numInput.text);
                this.destroy();
                break;
        }
    }
    public static BuyHornWidnow getInstance()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject();
            instance = obj.AddComponent<BuyHornWidnow>();
            obj.name = "ToolUseWindow";
        }
        return instance;
    }
}

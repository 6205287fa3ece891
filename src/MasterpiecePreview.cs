/*
 * Lazily created singleton window that previews one item on a rotating model of the player.
 * showWindow stores the ProtoPairObj and shows the window. OnStart builds the backdrop, builds a
 * RotationPlayer from the player's data and previews the item with the name from config. destroy
 * releases the model, clears the parent click handler and restores the main window's model.
 */
using UnityEngine;
using Proto;
using AssemblyCSharp;


public class MasterpiecePreview:Window
{
	
	
	private RotationPlayer rotationPlayer;
	
	private static MasterpiecePreview instance;
	
	
	private ProtoPairObj mp;
	private UISprite bg;
	
	private UILabel lblName;
	
	public static MasterpiecePreview getInstance()
	{
		if(instance == null)
		{
			GameObject instanceObj = new GameObject();
			instance = instanceObj.AddComponent<MasterpiecePreview>();
			instanceObj.name = "MasterpiecePreview";
		}
		return instance;
	}



	public void showWindow(ProtoPairObj mp)
	{
		this.mp = mp;
		show();
	}



	protected override void OnStart ()
	{
		z = -300;
		
		setSize(974,535);
		gb.gameObject.SetActive(false);
		btnExit.gameObject.SetActive(false);
		bg = UICreate.createUISprite(this.content,"defaultBaseboard2", 414, -274,null,null,0);
		bg.SetDimensions(310,450);
		

		UISprite tipBg = UICreate.createUISprite(bg.gameObject,"defaultBaseboard6", 0, 0,null,null,0);
		tipBg.depth = 1;
		tipBg.SetDimensions(300,440);
		
		UISprite playerBg = UICreate.createUISprite(bg.gameObject,"playerBg", 0, 0,null,null,0);
		playerBg.depth = 3;
		// Nudges the player backdrop for careers 1–3; any other career leaves it at (0,0).
		switch (PlayerData.getInstance().data.career) {
		case 1:
			playerBg.transform.localPosition = new Vector3 (10, -44, 0);
			break;
		case 2:
			playerBg.transform.localPosition = new Vector3 (16, -44, 0);
			break;
		case 3:
			playerBg.transform.localPosition = new Vector3 (11, -49, 0);
			break;
		}
		
		if(transform.parent != null)
			UIEventListener.Get(transform.parent.gameObject).onClick = delegate(GameObject go) {
			destroy();
		};
		
		// The model is built only when this component has none, from the player's identity and
		// equipment with name, wings and level cleared.
		if(rotationPlayer == null)
		{
			UsData pData = new UsData();
			pData.cid = PlayerData.getInstance().data.cid;
			pData.srcCid = PlayerData.getInstance().data.srcCid;
			pData.category = PlayerData.getInstance().data.category;
			pData.career = PlayerData.getInstance().data.career;
			pData.nickname = "";
			pData.hp = 1;
			pData.kind = AnKind.USER; 
			pData.equipList = PlayerData.getInstance().data.equipList;
			pData.IsUI = true;
			pData.wingId = 0;
			pData.lvl = 0;
			
			rotationPlayer = new RotationPlayer(content,"",pData);
			// Career 3 sits 10 units lower than the others.
			rotationPlayer.setLocation(415,PlayerData.getInstance().data.career == 3?-455:-445,-200);
		}
		
		rotationPlayer.previewMasterpiece(mp);
		
		// The display name comes from config key "<obj_value>.cname".
		string name = JsonUtil.getString(MasterpieceUtil.getConfig(),mp.obj_value + ".cname");
		
		lblName = UICreate.createLabel(this.gameObject,name,367, -139, 100, 30, 20);
		lblName.effectStyle = UILabel.Effect.None;
		lblName.fontSize = 24;
		lblName.depth = 4;
		
		UISprite titleBg = UICreate.createUISprite(bg.gameObject,"titleBg2",2, 187,null,null,0);
		titleBg.SetDimensions(220,33);
		titleBg.depth = 3;
		
		
	}
	
	public override void destroy ()
	{
		base.destroy();
		if(rotationPlayer != null)
		{
			rotationPlayer.destroy();
			
		}
		
		if(MasterpieceWindow.instance != null)
			MasterpieceWindow.instance.showModel();
		UIEventListener.Get(gameObject.transform.parent.gameObject).onClick = null;
	}

}

/*
 * Drives a side panel for a two-camp battle scene that shows building health, summons, three
 * capture points and a countdown title, and can slide out of view. getInstance creates one panel
 * at positions derived from MainPanel.topLeft, and Unity's Start then builds the widgets. show
 * starts trySetData, which waits until the labels exist, copies the pending
 * MountainKingUtil.infoMsg into them, consumes that message and starts a once-per-second
 * countdown. Clicking a building or point label walks the player along a route read from the scene
 * config, and dispose stops the timers and clears the shared instance.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
namespace AssemblyCSharp {
public class MountainKingInfoPanel : MonoBehaviour
{
	private UISprite bg;
	private UISprite bgtitle;
	private UIAtlasSimpleBg line1;
	private UIAtlasSimpleBg line2;
	private UILabel lblTitle;
	private UILabel lblFaction;
	private UILabel lblBuilding;
	private UILabel lblMonster;
	private UILabel lblOwn;
	private UILabel lblEnemy;
	private UILabel lblOwnBuilding;
	private UILabel lblEnemyBuilding;
	private UILabel lblOwnMonster;
	private UILabel lblEnemyMonster;
	private UILabel lblPoint1;
	private UILabel lblPoint2;
	private UILabel lblPoint3;
	private UILabel lblPoint1State;
	private UILabel lblPoint2State;
	private UILabel lblPoint3State;
	protected ArrowsIcon leftArrowsIcon;
	/// <summary>
	/// Seconds remaining in the title countdown; countDown shows it and then decrements it once per
	/// InvokeRepeating tick.
	/// </summary>
	private int leftTime = 0;

	/// <summary>
	/// Set both by the constructor and by getInstance; null means no panel exists, which dispose
	/// restores.
	/// </summary>
	public static MountainKingInfoPanel thisInstance;
	public MountainKingInfoPanel() {
		thisInstance = this;
	}
	
	/// <summary>
	/// Visible position; hideY is set equal to showY, so hiding slides the panel only horizontally.
	/// </summary>
	private static int showX;
	private static int showY;
	
	private static int hideX;
	private static int hideY;

	public static MountainKingInfoPanel getInstance(){
		if(thisInstance == null){

			// Example: with topLeft at x = -400, the panel shows at x = -404 and hides at x =
			// -658, 254 units further left.
			showX = (int)MainPanel.topLeft.transform.localPosition.x - 4;
			hideY = showY = (int)(MainPanel.topLeft.transform.localPosition.y-115);

			hideX = (int)(MainPanel.topLeft.transform.localPosition.x - 258);

			thisInstance = UICreate.create <MountainKingInfoPanel>(DataUtils.getMainPanelGo,showX,showY);
			thisInstance.gameObject.name = "MountainKingInfoPanel";
		}
		return thisInstance;
	}

	/// <summary>
	/// Passing false destroys the panel. The coroutine is started by name so that
	/// StopCoroutine("trySetData") in trySetData and dispose can stop it.
	/// </summary>
	public void show(bool isShow){
		if(!isShow){
			if(thisInstance != null){
				thisInstance.dispose();
			}
		}
		if (MountainKingUtil.infoMsg != null) {
						StartCoroutine("trySetData");
				}
	}

	void Start ()
	{
		initUI ();
	}

	/// <summary>
	/// Rows sit at y = -102 (headers), -135 (own camp), -165 (enemy camp) and -205, -235, -265
	/// (three points). Clickable labels get a BoxCollider so that NGUI's UIEventListener can route
	/// their clicks to rote.
	/// </summary>
	protected void initUI(){

		bg = UICreate.createUISprite(this.gameObject,"task_bg",0,0);
		bg.pivot = UIWidget.Pivot.TopLeft;
		bg.SetDimensions(248,235);
		bg.transform.localPosition = new Vector3(-2,-50);
		
		bgtitle = UICreate.createUISprite(this.gameObject,"titleBg2",0,0);
		bgtitle.type = UISprite.Type.Sliced;
		bgtitle.transform.localPosition = new Vector3(133,-69);
		bgtitle.SetDimensions(235,31);
		bgtitle.depth = bg.depth + 1;
		
		
		line1 = UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("fubenAtlas","seporate","uiatlas"),149f,-257,210,10);
		line1.setLocation(130f,-117);
		line1.setDepth(3);

		line2 = UICreate.createUIAtlasSimpleBg(this.gameObject,UrlManager.ModuleAtlasPath("fubenAtlas","seporate","uiatlas"),149f,-257,210,10);
		line2.setLocation(130f,-183);
		line2.setDepth(3);
		
		
		lblTitle = UICreate.createLabel (gameObject,"", 8,-69,100,30);
		lblTitle.color = Color.yellow;
		lblTitle.gameObject.name = "lblTitle";


		lblFaction = UICreate.createLabel (gameObject,LanUtil.getValue (111700), 8,-102,100,30);
		lblFaction.gameObject.name = "lblFaction";
		lblBuilding = UICreate.createLabel (gameObject,LanUtil.getValue (111701), 82,-102,100,30);
		lblBuilding.gameObject.name = "lblBuilding";
		lblMonster = UICreate.createLabel (gameObject,LanUtil.getValue (111702), 186,-102,100,30);
		lblMonster.gameObject.name = "lblMonster";
		
		lblOwn = UICreate.createLabel (gameObject,LanUtil.getValue (111703), 8,-135,100,30);
		lblOwn.color = Color.green;
		lblOwnBuilding = UICreate.createLabel (gameObject,"0%", 107,-135,100,30);
		lblOwnBuilding.pivot = UIWidget.Pivot.Center;
		lblOwnBuilding.color = Color.green;
		// The 230-wide box is centred on the centred label, so a click anywhere along the row hits
		// it.
		BoxCollider bc1 = lblOwnBuilding.gameObject.AddComponent<BoxCollider>();
		bc1.center = Vector3.zero;
		bc1.size = new Vector3(230,lblOwnBuilding.height);
		UIEventListener lis1 = UIEventListener.Get(lblOwnBuilding.gameObject);
		lis1.onClick = rote;
		
		lblOwnMonster = UICreate.createLabel (gameObject,"", 186,-135,100,30);
		lblOwnMonster.color = Color.green;
		
		lblEnemy = UICreate.createLabel (gameObject,LanUtil.getValue (111704), 8,-165,100,30);
		lblEnemy.color = Color.red;
		lblEnemyBuilding = UICreate.createLabel (gameObject,"0%", 107,-165,100,30);
		lblEnemyBuilding.pivot = UIWidget.Pivot.Center;
		lblEnemyBuilding.color = Color.red;
		BoxCollider bc2 = lblEnemyBuilding.gameObject.AddComponent<BoxCollider>();
		bc2.center = Vector3.zero;
		bc2.size = new Vector3(230,lblEnemyBuilding.height);
		UIEventListener lis2 = UIEventListener.Get(lblEnemyBuilding.gameObject);
		lis2.onClick = rote;

		lblEnemyMonster = UICreate.createLabel (gameObject,"", 186,-165,100,30);
		lblEnemyMonster.color = Color.red;
		
		
		lblPoint1 = UICreate.createLabel (gameObject,LanUtil.getValue (111706), 8,-205,100,30);
		// rote uses this object name as the route key in the scene config.
		lblPoint1.name = "point1";
		BoxCollider bc3 = lblPoint1.gameObject.AddComponent<BoxCollider>();
		// The 204-wide box is shifted 100 units along x so it covers the row to the right of the
		// label's origin.
		bc3.center = new Vector3(100,0);
		bc3.size = new Vector3(204,lblPoint1.height);
		UIEventListener lis3 = UIEventListener.Get(lblPoint1.gameObject);
		lis3.onClick = rote;
		
		lblPoint2 = UICreate.createLabel (gameObject,LanUtil.getValue (111715), 8,-235,100,30);
		lblPoint2.name = "point2";
		BoxCollider bc4 = lblPoint2.gameObject.AddComponent<BoxCollider>();
		bc4.center = new Vector3(100,0);
		bc4.size = new Vector3(204,lblPoint2.height);
		UIEventListener lis4 = UIEventListener.Get(lblPoint2.gameObject);
		lis4.onClick = rote;
		
		lblPoint3 = UICreate.createLabel (gameObject,LanUtil.getValue (111716), 8,-265,100,30);
		lblPoint3.name = "point3";
		BoxCollider bc5 = lblPoint3.gameObject.AddComponent<BoxCollider>();
		bc5.center = new Vector3(100,0);
		bc5.size = new Vector3(204,lblPoint3.height);
		UIEventListener lis5 = UIEventListener.Get(lblPoint3.gameObject);
		lis5.onClick = rote;

		// Each state label starts with text 111709, the same text setPoints uses for value 0.
		lblPoint1State = UICreate.createLabel (gameObject,LanUtil.getValue (111709), 176,-205,100,30);
		lblPoint1State.pivot = UIWidget.Pivot.Center;
		lblPoint1State.transform.localPosition = new Vector3(180,-205);

		lblPoint2State = UICreate.createLabel (gameObject,LanUtil.getValue (111709), 176,-235,100,30);
		lblPoint2State.pivot = UIWidget.Pivot.Center;
		lblPoint2State.transform.localPosition = new Vector3(180,-235);

		lblPoint3State = UICreate.createLabel (gameObject,LanUtil.getValue (111709), 176,-265,100,30);
		lblPoint3State.pivot = UIWidget.Pivot.Center;
		lblPoint3State.transform.localPosition = new Vector3(180,-265);
		
		// The arrow toggles the panel through onLeftArrowsChange.
		leftArrowsIcon = new ArrowsIcon(this.gameObject,1);
		leftArrowsIcon.setLocation(243, -64, -1);
		leftArrowsIcon.onChange = new ArrowsIcon.changeCallback(onLeftArrowsChange);
		leftArrowsIcon.setData(new List<CustomInlayButton>());
		leftArrowsIcon.setDepth(1);

	}

	/// <summary>
	/// Does nothing while a thing with id 100 or 101 exists. For a building it renames the two
	/// building labels so the player's own camp maps to its route key (camp 1 owns "build1"). When
	/// the player is past the other building's posX2 threshold (x &gt;= it for build1, x &lt;= it
	/// for build2), it builds a two-leg path through the posX2/posY2 waypoint; otherwise, and for
	/// points, it moves straight to posX/posY.
	/// </summary>
	void rote(GameObject obj)
	{
		for(int i= 0;i<2;i++)
		{
			ThingPlayer t = ThingUtil.getThingById (100 + i);
			if(t != null)
				return;	
		}
		if(PlayerData.getInstance ().data.camp_id == 1){
			lblOwnBuilding.name = "build1";
			lblEnemyBuilding.name = "build2";
		}else{
			lblOwnBuilding.name = "build2";
			lblEnemyBuilding.name = "build1";
		}
		Vector2 newPoint = default(Vector2);
		Vector2 newPoint2 = default(Vector2);
		// Every clickable label's name here has at least five characters, so Substring(0,5) does
		// not throw for them.
		if(obj.name.Substring(0,5) == "build")
		{
			Vector2 myPosition = GlobalVar.player.currentPoint;
			int x2 = 0;
			bool until = false;
			if(obj.name == "build1")
			{
				x2 = JsonUtil.getInt (MountainKingUtil.sceneConfig,"40010.route.build2.posX2");
				if(myPosition.x >= x2)
				{
					until = true;
				}
			}else{
				x2 = JsonUtil.getInt (MountainKingUtil.sceneConfig,"40010.route.build1.posX2");
				if(myPosition.x <= x2)
				{
					until = true;
				}
			}
			
			if(until)
			{
				newPoint.x = JsonUtil.getInt (MountainKingUtil.sceneConfig,"40010.route." + obj.name + ".posX");
				newPoint.y = JsonUtil.getInt (MountainKingUtil.sceneConfig,"40010.route." + obj.name + ".posY");
				newPoint2.x = JsonUtil.getInt (MountainKingUtil.sceneConfig,"40010.route." + obj.name + ".posX2");
				newPoint2.y = JsonUtil.getInt (MountainKingUtil.sceneConfig,"40010.route." + obj.name + ".posY2");
				
				// Records the final target on the world map before the walk starts.
				WorldMapUtil.setEndVo(new BaseVo(){posX = (int)newPoint.x,posY = (int)newPoint.y,sceneId = PlayerData.getInstance().data.sceneId});
				GlobalVar.player.changePath();
				// Both legs share newPoint2; the duplicate first node of the second leg is
				// dropped, and so is the first node of the joined path, the current position. If
				// either path is null the player is treated as already arrived.
				ArrayList array = MoveUtil.gotoPoint (myPosition, newPoint2);
				ArrayList array2 = MoveUtil.gotoPoint (newPoint2, newPoint);
				if (array != null && array2 != null) {
					array2.RemoveAt (0);
					array.AddRange (array2);
					array.RemoveAt (0);
					GlobalVar.player.walking (array);
				} else
					GlobalVar.player.onReachTarget ();
				return;
			}
		}
		newPoint.x = JsonUtil.getInt (MountainKingUtil.sceneConfig,"40010.route." + obj.name + ".posX");
		newPoint.y = JsonUtil.getInt (MountainKingUtil.sceneConfig,"40010.route." + obj.name + ".posY");
		GlobalVar.player.moveToObject (newPoint, RolePlayer.SCENE);
	}

	void onLeftArrowsChange(bool isHide)
	{
		showEverything (!isHide);
	}

	/// <summary>
	/// Both directions tween over 0.5 s in local space; the arrow moves to x = 280 when the panel
	/// is hidden.
	/// </summary>
	public void showEverything(bool isShow)
	{
		
		if(isShow)
		{
			iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(showX,showY,0), "time", 0.5f, "islocal", true,
			                                           "oncomplete", "SwithOutEnd"));
			leftArrowsIcon.setLocation(243, -64, -1);
		}else{
			iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(hideX,hideY,0), "time", 0.5f, "islocal", true,
			                                           "oncomplete", "SwithOutEnd"));
			leftArrowsIcon.setLocation(280, -64, -1);
		}
		
	}

	/// <summary>
	/// An id of 0 means no boss and is skipped. Health is shown as a whole percent, e.g. hp 350 of
	/// maxHp 1000 gives "35%". campID 1 fills the own label only when the player's camp_id is 1.
	/// </summary>
	public void setBossBlood(long bossID,int campID)
	{
		if(bossID == 0)return ;
		AnData ad = ThingUtil.getThingById (bossID).data as AnData;
		string hpV = (((float)((float)ad.hp / (float)ad.maxHp)) * 100f).ToString ("0") + "%";
		if(PlayerData.getInstance ().data.camp_id == 1)
		{
			if(campID == 1)
			{
				lblOwnBuilding.text = hpV;
			}else{
				lblEnemyBuilding.text = hpV;
			}
		}else{
			if(campID == 1)
			{
				lblEnemyBuilding.text = hpV;
			}else{
				lblOwnBuilding.text = hpV;
			}
		}
	}

	/// <summary>
	/// A nonzero count shows text 111705, an empty string otherwise; summom1 belongs to camp 1 and
	/// summom2 to camp 2.
	/// </summary>
	public void setSummoms(int summom1,int summom2)
	{	
		if(PlayerData.getInstance ().data.camp_id == 1)
		{
			lblOwnMonster.text = summom1 == 0 ? "":LanUtil.getValue(111705);
			lblEnemyMonster.text = summom2 == 0 ? "":LanUtil.getValue(111705);	
		}else{
			lblOwnMonster.text = summom2 == 0 ? "":LanUtil.getValue(111705);
			lblEnemyMonster.text = summom1 == 0 ? "":LanUtil.getValue(111705);	
		}
	}

	/// <summary>
	/// A point value of 0 shows neutral white text; 1 means camp 1 and any other value camp 2. The
	/// player's own camp shows green with text 111707, the other camp red with 111708.
	/// </summary>
	public void setPoints(int point1,int point2,int point3)
	{
		if(PlayerData.getInstance ().data.camp_id == 1){
			lblPoint1State.text = point1 == 0 ? LanUtil.getValue (111709):(point1 == 1? LanUtil.getValue(111707) : LanUtil.getValue(111708));
			lblPoint1State.color = point1 == 0 ? Color.white:(point1 == 1 ? Color.green : Color.red);

			lblPoint2State.text = point2 == 0 ? LanUtil.getValue (111709):(point2 == 1? LanUtil.getValue(111707) : LanUtil.getValue(111708));
			lblPoint2State.color = point2 == 0 ? Color.white:(point2 == 1 ? Color.green : Color.red);
			
			lblPoint3State.text = point3 == 0 ? LanUtil.getValue (111709):(point3 == 1? LanUtil.getValue(111707) : LanUtil.getValue(111708));
			lblPoint3State.color = point3 == 0 ? Color.white:(point3 == 1 ? Color.green : Color.red);
		}else{
			lblPoint1State.text = point1 == 0 ? LanUtil.getValue (111709):(point1 == 1? LanUtil.getValue(111708) : LanUtil.getValue(111707));
			lblPoint1State.color = point1 == 0 ? Color.white:(point1 == 1 ? Color.red : Color.green);

			lblPoint2State.text = point2 == 0 ? LanUtil.getValue (111709):(point2 == 1? LanUtil.getValue(111708) : LanUtil.getValue(111707));
			lblPoint2State.color = point2 == 0 ? Color.white:(point2 == 1 ? Color.red : Color.green);
			
			lblPoint3State.text = point3 == 0 ? LanUtil.getValue (111709):(point3 == 1? LanUtil.getValue(111708) : LanUtil.getValue(111707));
			lblPoint3State.color = point3 == 0 ? Color.white:(point3 == 1 ? Color.red : Color.green);
		}
	}

	/// <summary>
	/// Values of zero or below are ignored, so the title keeps its last text.
	/// </summary>
	public void setTime(int _leftTime)
	{
		if(_leftTime > 0)
		{
			leftTime = _leftTime;
			string stime = TimeTransform.getInstance().transSeconds6(leftTime);
			lblTitle.text = string.Format(LanUtil.getValue("101414"),stime);
		}
	}

	/// <summary>
	/// Shows the value before decrementing: starting at 3, the title reads 3, 2, 1 and then stops
	/// changing once leftTime reaches 0.
	/// </summary>
	void countDown()
	{
		if(leftTime > 0)
		{
			setTime(leftTime);
			leftTime -- ;

		}
	}

	/// <summary>
	/// The labels are created in Start, which may not have run when show starts this coroutine, so
	/// it waits a frame at a time until all eight exist.
	/// </summary>
	IEnumerator trySetData()
	{
		// Unity's bool conversion is false for a null or destroyed object.
		while(!lblOwnBuilding || !lblEnemyBuilding || !lblOwnMonster || !lblEnemyMonster || !lblPoint1State || !lblPoint2State || !lblPoint3State || !lblTitle)
		{
			yield return 1;
		}
		Proto.Proto80401601 msg = MountainKingUtil.infoMsg;
		if(msg.boss_id.Count > 0)
		{
			// When the lists are non-empty, the first two boss ids map to camps 1 and 2 and the
			// first three gather entries map to points 1 to 3.
			setBossBlood (msg.boss_id [0], 1); 
			setBossBlood (msg.boss_id [1], 2); 
		}
		if(msg.summon.Count > 0)
		{
			setSummoms (msg.summon [0], msg.summon [1]);
		}
		if(msg.gather_info.Count > 0)
		{
			setPoints ((int)msg.gather_info[0].obj_value,(int)msg.gather_info[1].obj_value,(int)msg.gather_info[2].obj_value);
		}
		setTime (msg.left_tick);
		// The message is disposed and cleared so it is applied only once.
		if (MountainKingUtil.infoMsg != null) {
			MountainKingUtil.infoMsg.Dispose ();
			MountainKingUtil.infoMsg = null;
				}
		// Cancelling first keeps a single countdown running; the first tick runs at once.
		CancelInvoke ("countDown");
		InvokeRepeating ("countDown", 0, 1.0f);
		StopCoroutine ("trySetData");

	}

	/// <summary>
	/// Stops both timers before destroying the object and clears thisInstance so getInstance
	/// creates a new panel.
	/// </summary>
	public void dispose(){
			StopCoroutine ("trySetData");
			CancelInvoke("countDown");
			GameObject.Destroy(this.gameObject);
			LoadManager.UnloadUnusedAssets();
			thisInstance = null;
	}
	

}
}

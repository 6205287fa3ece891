/*
 * Shows a resource panel for up to three leagues and drives the surrounding match scene once a
 * second. setData keeps the latest Proto80400325 and redraws the labels only after Start has built
 * them; Start replays any earlier data and then schedules check. changeBody records an object id
 * per league, and check uses that map and each league's occupy flag to restyle those objects,
 * labels up to three matching monsters by league, and ticks a countdown shown as two digit
 * sprites. occupy draws a stretched link effect between two objects, and interrupt removes it.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;

public class FactionVsInfoPanel : MonoBehaviour {

	/// <summary>
	/// Points to the last panel constructed; any panel's OnDestroy sets it back to null.
	/// </summary>
	public static FactionVsInfoPanel instance ;
	UILabel lblName1,lblName2,lblName3;
	UISprite num1,num2;
	Proto80400325 data;
	GameObject effectContainer;
	/// <summary>
	/// -1 means not yet seeded. The first setData copies left_time into it, and check decrements it
	/// once per tick while it is above zero.
	/// </summary>
	int countDown = -1;
	/// <summary>
	/// League id to the object id from the latest changeBody for that league; a later message for
	/// the same league overwrites the entry.
	/// </summary>
	Dictionary<long,long> dic = new Dictionary<long, long>();
	Dictionary<long,short> dic2 = new Dictionary<long, short>();//判断是否收集到神兽

	public FactionVsInfoPanel () 
	{
		instance = this;
	}

	void Start () 
	{
		UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("factionVS","bg3","uiatlas"), 0, 0, 1, 1).setSize(360, 132);
		UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("factionVS","res_info","uiatlas"), 0, 46, 1, 1);
		lblName1 = UICreate.createNormalLabel(gameObject, "",-145, 16, 300,30, 20, 1);
		lblName2 = UICreate.createNormalLabel(gameObject, "",-145, -10, 300,30, 20, 1);
		lblName3 = UICreate.createNormalLabel(gameObject, "",-145, -35, 300,30, 20, 1);
		// A setData call made before Start only stored its data because the labels did not exist
		// yet, so it is replayed here.
		if(data != null)
			setData(data);
		// check first runs after 2 seconds, then every second.
		InvokeRepeating("check", 2, 1);

	}

	public void setData(Proto80400325 data)
	{
		this.data = data;
		// Only the first call seeds the countdown, so later updates with a new left_time do not
		// reset it.
		if(countDown == -1)
			countDown = data.left_time;
		if (lblName1 == null)
			return;
		setLabel(lblName1,0);
		setLabel(lblName2,1);
		setLabel(lblName3,2);

		// The digit sprites are built once, as tens and units of countDown; for example 37 loads
		// sprites "3" and "7".
		if(countDown > 0 && num1 == null)
		{
			num1 = UICreate.createUIAtlasSimpleBg(DataUtils.getMainUIGo, UrlManager.ModuleAtlasPath("peakVS2",""+countDown/10,"uiatlas"), -21,-3, 1, 1);
			num2 = UICreate.createUIAtlasSimpleBg(DataUtils.getMainUIGo, UrlManager.ModuleAtlasPath("peakVS2",""+countDown%10,"uiatlas"), 21,-3, 1, 1);

			FuBenUtil.getInstance().changeMpt(70301, 1);
			GlobalVar.thingContainer.genrateEffect();
		}		
	}
	/// <summary>
	/// Fills one label from league_list[index], or empties it when the list is shorter. The
	/// player's own league, matched by id or by faction name, is green and the others red. The
	/// label's GameObject is renamed to the league id, which getCid later compares against.
	/// </summary>
	void setLabel(UILabel lbl,int index)
	{
		if(data.league_list.Count > index)
		{
			if(data.league_list[index].id == FactionVSData.factionId || data.league_list[index].name == PlayerData.getInstance().data.factionVo.name)
				lbl.text = string.Format("[{0}]{1}:{2}[-]","00ff00",data.league_list[index].name,data.league_list[index].resource);
			else
				lbl.text = string.Format("[{0}]{1}:{2}[-]","ff0000",data.league_list[index].name,data.league_list[index].resource);

			if(data.league_list[index].occupy == 1)
				lbl.text = lbl.text+"[faf71c](资源占领者)[-]";

			lbl.name = data.league_list[index].id+"";
		}else
		{
			lbl.text = string.Empty;
		}

	}
	public void changeBody(Proto80400323 msg)
	{
		dic[msg.league] = msg.id;

	}

	/// <summary>
	/// Picks a cid by which of the three labels carries this league id, checked in label order,
	/// with a fallback for an id on none of them.
	/// </summary>
	string getCid(long id)
	{
		if(id+"" == lblName1.name)
			return "505000032";
		else if(id+"" == lblName2.name)
			return "505000033";
		else if(id+"" == lblName3.name)
			return "505000034";
		else
			return "5050000321";
	}

	/// <summary>
	/// State 0 only cancels the role's link. Any other state draws a link from the role's object to
	/// the occupied one, but returns early, before cancelling an old link, if either object or its
	/// avatar is missing.
	/// </summary>
	public void occupy(Proto80400322 msg)
	{
		if(msg.state == 0){
			interrupt(msg.role);
		}else
		{

			ThingPlayer obj1 = ThingUtil.getThingById(msg.id);	// 被占领的
			ThingPlayer obj2 = ThingUtil.getThingById(msg.role);
			if(effectContainer == null)
				effectContainer = UICreate.createGameObject(DataUtils.getThingGo, 0,0,0);
			
			if(obj1 == null || obj1.avatar == null || obj2 == null || obj2.avatar == null )
				return;
			// Positions are taken on the ground plane, from x and z.
			Vector2 v1 = new Vector2(obj1.avatar.transform.localPosition.x, obj1.avatar.transform.localPosition.z);
			Vector2 v2 = new Vector2(obj2.avatar.transform.localPosition.x, obj2.avatar.transform.localPosition.z);
			float len = Vector2.Distance(v1,v2);
			
			// The arctangent is turned from radians to degrees, then mapped to a y rotation by
			// which side v1 lies on; for example v1 straight along +x from v2 gives atan 0 and a
			// rotation of 90.
			float rate = 57.29578f * Mathf.Atan( (v1.y-v2.y )/ (v1.x-v2.x) );
			if(v1.x - v2.x < 0)
				rate = -(90 + rate);
			else
				rate = 90 - rate;
			
			// Removing the role's earlier link first lets the new link replace it.
			interrupt(msg.role);

			GameObject vertGo = UICreate.createGameObject(effectContainer, 0, 0, 0);
			// Named by role id so interrupt can find and destroy it.
			vertGo.name = msg.role+"";

			UIEffect eff = UICreate.createEffect(vertGo, UrlManager.ModelPath("lianXian","effects"),v2.x,-145,v2.y);

			// The z scale is distance divided by 95, so objects 190 units apart give a scale of 2.
			eff.transform.localScale = new Vector3(1,1,len/95);
			eff.transform.localEulerAngles = new Vector3(0,rate,0);
			// Only the effect is destroyed after 5 seconds; its named holder stays until interrupt
			// removes it.
			Destroy(eff.gameObject,5);

			if(obj2 == GlobalVar.player)
			{
				obj2.data.px = (int)v2.x;
				obj2.data.py = (int)v2.y;
				SkillPrepare.getInstance().show(GlobalVar.player,6);
				Transform trans = DataUtils.getThingGo.transform.Find("collect_bg2");
				trans.parent = DataUtils.getMainUIGo.transform;
				trans.localEulerAngles = Vector3.zero;
				trans.localScale = Vector3.one;
				trans.localPosition = new Vector3(-80,150);
			}


		}
	}
	/// <summary>
	/// Destroys the link holder named after this id, and stops the prepare bar when the id is the
	/// local player's.
	/// </summary>
	void interrupt(long id)
	{
		if(effectContainer!=null && effectContainer.transform.Find(id+"") != null)
			Destroy(effectContainer.transform.Find(id+"").gameObject);
		if(id == PlayerData.getInstance().data.roleId )
			SkillPrepare.getInstance().stop();
	}


	void check()
	{
		// Leaving the faction match destroys this panel and the link container.
		if(!FuBenUtil.isFactionVS())
		{
			Destroy(gameObject);
			Destroy(effectContainer);
		}

		// For each occupied league with a recorded object whose cid differs, the cid, srcCid and
		// nickname are reset. An object already displayed is removed and added again, so it is
		// rebuilt with the new cid.
		for(int i=0;i<data.league_list.Count;i++){
			if(data.league_list[i].occupy != 1 || !dic.ContainsKey(data.league_list[i].id))
				continue;
			ThingPlayer th = ThingUtil.getThingById(dic[data.league_list[i].id]);
			if(th != null && th.data.cid != getCid(data.league_list[i].id))
			{
				th.data.cid = getCid(data.league_list[i].id);
				th.data.srcCid = th.data.cid;
				th.data.nickname = string.Format("能源水晶[{0}仙盟占领]",data.league_list[i].name);
				if(th.self != null){
					//保险起见，重走一次流程
					ThingUtil.removeThing(th.data.roleId);
					ThingUtil.addAnimal(th.data as AnData);
				}
			}
		}

		int i2;
		ThingPlayer th2;
		// Each tick inspects one monster. One with any of the three cids is named after the league
		// whose id equals its flag, red with a prefix for other leagues. Each role id is handled
		// once, and the search stops after three.
		if(dic2.Keys.Count < 3)
		{
			
			th2 = ThingUtil.getThingById(TabThing.getInstance().nextThingId(AnKind.MONSTER));
			if(th2 != null && !dic2.ContainsKey(th2.data.roleId) && (th2.data.cid == "506000031" || th2.data.cid == "506000032" || th2.data.cid == "506000033"))
			{
				dic2[th2.data.roleId] = 1;


				for(i2=0;i2<data.league_list.Count;i2++){
					
					if(th2.data.flag == data.league_list[i2].id)
					{
						if(th2.data.flag != FactionVSData.factionId)
							th2.data.nickname = string.Format("[ff0000]神兽({0}_{1})",data.league_list[i2].prev,data.league_list[i2].name);
						else
							th2.data.nickname = string.Format("神兽({0})",data.league_list[i2].name);
						th2.updateDisplayName(th2.data.nickname);
					}
				}
			}
		}

		
		// While positive, the two digits show the remaining seconds.
		if(countDown > 0)
		{

			num1.gameObject.SetActive(countDown!=0);
			num2.gameObject.SetActive(countDown!=0);
			num1.spriteName = ""+countDown/10;
			num2.spriteName = ""+countDown%10;
			num1.MakePixelPerfect();
			num2.MakePixelPerfect();
			countDown--;
		}
		else{
			// Unity reports a destroyed component as null, so this cleanup runs once. It undoes
			// the +1 from setData and removes things 100 to 102.
			if(num1 != null){
				Destroy(num1.gameObject);
				Destroy(num2.gameObject);
				FuBenUtil.getInstance().changeMpt(70301, -1);
				ThingUtil.removeThing(100);
				ThingUtil.removeThing(101);
				ThingUtil.removeThing(102);
			}
		}


		// While hp is zero and no death window exists, the window is opened.
		if(PlayerData.getInstance().data.hp == 0 && PlayerDeadWindow3.instance == null)
			PlayerDeadWindow3.getInstance().showWindow(10,2);

	}

	/// <summary>
	/// The countdown sprites hang under the main UI, not under this panel, so they are destroyed
	/// here explicitly.
	/// </summary>
	void OnDestroy()
	{
		instance = null;
		if(num1 != null)
		{
			Destroy(num1.gameObject);
			Destroy(num2.gameObject);
		}
		LoadManager.getInstance().RemoveResourceNow(UrlManager.ModelPath("peakVS2","uiatlas"));
		LoadManager.getInstance().RemoveResourceNow(UrlManager.ModelPath("factionVS","uiatlas"));
	}
}

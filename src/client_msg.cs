/*
 * Builds the carving screen for the treasure item: five carving slots on the left and a horizontal
 * list of carving items from the bag on the right. Clicking a list cell sends "sPifengCarving"
 * with the bag index, the target slot and type 1; PiFengCommand routes it to the proxy. The
 * "rPifengCarving" reply reaches CarvingMediator, which passes the inserted list to
 * CarvingWindow.rUpgrade. That method fills the slots, rebuilds the bag list and recomputes the
 * force total. PiFengWindow holds the shared state: the player's level, which gates slot
 * unlocking, and clothInfo, the last inserted list, which is replayed when the window opens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using PureMVC.Patterns;

/// <summary>
/// One carving slot widget. It is created by CarvingWindow, set up once with initUI, filled by
/// refresh and emptied by carvingOut; vo is non-null only while a carving item sits in the slot.
/// </summary>
public class CarvingHole : MonoBehaviour{
	
	private UIAtlasSimpleBg holeIcon;
	private UIAtlasSimpleBg skillGrid;
	private UIAtlasSimpleBg wjhUI; //雕刻雕纹
	private UILabel effLbl; //激活效果or解锁条件
	private UILabel nameLbl;
	
	public int holeId=0; //槽位id
	public int unLockLvl=0; //解锁等级
	public ToolVO vo; //装备雕纹道具
	
	private List<UIAtlasSimpleBg> cleanList=new List<UIAtlasSimpleBg>();
	
	/// <summary>
	/// Must run before refresh or carvingOut, since it creates every widget those methods touch.
	/// The slot name, lock text and images all come from the "hole.&lt;holeId&gt;.*" entries in the
	/// pifeng config.
	/// </summary>
	public void initUI(int hid,int lvl){
		holeId=hid;
		unLockLvl=lvl;
		// For example, a current level of 10 against an unlock level of 15 gives a locked slot.
		// The "wjhicon" grid, the red lockDes text and the config "wjh" image are then shown; an
		// unlocked slot shows the "yijihuo" grid and empty text.
		bool actived=(PiFengWindow.currAct.lvl>=unLockLvl)?true:false; //判断是否激活
		
		string cname=JsonUtil.getString(PiFengUtil.getConfig(),"hole."+holeId+".cname"); //雕刻槽位名称
		holeIcon=UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath("pifeng","wjhicon","uiatlas"),0,0);
		holeIcon.depth=2;
		skillGrid=UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath("pifeng",(actived)?"yijihuo":"wjhicon","uiatlas"),0,0);
		skillGrid.depth=2;
		
		effLbl=UICreate.createLabel(gameObject,(actived)?"":JsonUtil.getString(PiFengUtil.getConfig(),"hole."+holeId+".lockDes"),0,0,100,30,20);
		effLbl.pivot=UIWidget.Pivot.Center;
		effLbl.transform.localPosition=new Vector3(0,-80,0);
		effLbl.color=(actived)?new Color(1,1,1):new Color(1,0,0);
		effLbl.depth=1;
		effLbl.fontSize=18;
		
		wjhUI=UICreate.createUIAtlasSimpleBg(gameObject,(actived)?"":UrlManager.ModuleAtlasPath("pifeng",JsonUtil.getString(PiFengUtil.getConfig(),"hole."+holeId+".wjh"),"uiatlas"),0,0);
		wjhUI.depth=2;
		
		nameLbl=UICreate.createLabel(gameObject,JsonUtil.getString(PiFengUtil.getConfig(),"hole."+holeId+".name"),0,0,100,30,20);
		nameLbl.pivot=UIWidget.Pivot.Center;
		nameLbl.transform.localPosition=Vector3.zero;
		nameLbl.depth=3;
		
		// The collider is sized from the icon so clicks on the icon area reach the listener.
		BoxCollider bo=holeIcon.gameObject.AddComponent<BoxCollider>();
		bo.size=new Vector3(holeIcon.width,holeIcon.height);
		// The closure captures actived as it was at this call, so the click rule follows the level
		// at initialization. A locked slot shows an alert; an unlocked slot opens item details
		// only while a carving item is set.
		UIEventListener.Get(bo.gameObject).onClick =delegate(GameObject go){
			if(!actived){OperateAlert.getInstance().show(LanUtil.getValue(112400));return;}
			if(vo!=null)ItemDetailUtil.openDetail(41,vo);
		};
	}
	
	//取下
	public void carvingOut(){
		// The widgets are put back to the empty-slot look: no carving image, no effect text and
		// the slot name recentred.
		wjhUI.Url="";
		effLbl.text="";
		nameLbl.text=JsonUtil.getString(PiFengUtil.getConfig(),"hole."+holeId+".name");
		nameLbl.transform.localPosition=Vector3.zero;
		
		// Clearing vo makes getForce skip this slot and makes clicks stop opening details.
		vo=null;
	}
	
	
	public void refresh(Proto.ClothInsertInfo cloth=null){
		if(cloth.id==0)return;
		// The carving item is rebuilt from the inserted id, and the slot image is switched to the
		// config "cname" entry for this slot.
		vo=MoreUtil.PackVo(cloth.id.ToString());
		wjhUI.Url=UrlManager.ModuleAtlasPath("pifeng",JsonUtil.getString(PiFengUtil.getConfig(),"hole."+holeId+".cname"),"uiatlas");
		wjhUI.depth=2;
		
		nameLbl.text=vo.name;
		nameLbl.color=new Color(1f,0.82f,0);
		nameLbl.transform.localPosition=new Vector3(0,-58,0);
		
		// The effect text is drawn green. Its y drops 9 units per attribute so longer lists stay
		// below the name: 3 attributes give y = -80 - 27 = -107.
		effLbl.text=string.Format("[00ff00]{0}",getAttribute(vo));
		
		//五号位描述特殊处理
		if(holeId==4)effLbl.transform.localPosition=new Vector3(-5,-80-9*vo.allEmentList.Count,0);
		else
		effLbl.transform.localPosition=new Vector3(0,-80-9*vo.allEmentList.Count,0);
	}
	
	//设置雕纹
	public void setWJH(int i){
		// Each case 0 to 4 adds another collider and click listener with the same lock and detail
		// rule as initUI. Any other value adds nothing.
		bool actived=(PiFengWindow.currAct.lvl>=unLockLvl)?true:false;
		switch(i){
			case 0:
				BoxCollider bo=holeIcon.gameObject.AddComponent<BoxCollider>();
				bo.size=new Vector3(holeIcon.width,holeIcon.height);
				UIEventListener.Get(bo.gameObject).onClick =delegate(GameObject go){
					if(!actived){OperateAlert.getInstance().show(LanUtil.getValue(112400));return;}
					if(vo!=null)ItemDetailUtil.openDetail(41,vo);
				};
				break;
			case 1:
				BoxCollider bo1=holeIcon.gameObject.AddComponent<BoxCollider>();
				bo1.size=new Vector3(holeIcon.width,holeIcon.height);
				UIEventListener.Get(bo1.gameObject).onClick =delegate(GameObject go){
					if(!actived){OperateAlert.getInstance().show(LanUtil.getValue(112400));return;}
					if(vo!=null)ItemDetailUtil.openDetail(41,vo);
				};
				break;
			case 2:
				BoxCollider bo2=holeIcon.gameObject.AddComponent<BoxCollider>();
				bo2.size=new Vector3(holeIcon.width,holeIcon.height);
				UIEventListener.Get(bo2.gameObject).onClick =delegate(GameObject go){
					if(!actived){OperateAlert.getInstance().show(LanUtil.getValue(112400));return;}
					if(vo!=null)ItemDetailUtil.openDetail(41,vo);
				};
				break;
			case 3:
				BoxCollider bo3=holeIcon.gameObject.AddComponent<BoxCollider>();
				bo3.size=new Vector3(holeIcon.width,holeIcon.height);
				UIEventListener.Get(bo3.gameObject).onClick =delegate(GameObject go){
					if(!actived){OperateAlert.getInstance().show(LanUtil.getValue(112400));return;}
					if(vo!=null)ItemDetailUtil.openDetail(41,vo);
				};
				break;
			case 4:
				BoxCollider bo4=holeIcon.gameObject.AddComponent<BoxCollider>();
				bo4.size=new Vector3(holeIcon.width,holeIcon.height);
				UIEventListener.Get(bo4.gameObject).onClick =delegate(GameObject go){
					if(!actived){OperateAlert.getInstance().show(LanUtil.getValue(112400));return;}
					if(vo!=null)ItemDetailUtil.openDetail(41,vo);
				};
				break;
		}
	}

	
	/**
	*get attribute data
	*/
	public string getAttribute(ToolVO bo){
		// allEmentList is preferred over proList when both exist. Each entry is read as [key,
		// value] and becomes one "name：value" line.
		if(bo==null)return "";
		string str="";
		if(bo.allEmentList!=null){
			for(int i=0;i<bo.allEmentList.Count;i++){
				List<object> item=bo.allEmentList[i] as List<object>;
				// Only these two keys get a percent sign: ["all_element_attack_multi", 5] becomes
				// "<name>：5%\n".
				if(item[0].ToString()=="all_element_attack_multi" || item[0].ToString()=="all_element_defence_multi"){
					str+=IntensifyUtil.switchProStringToName(item[0].ToString())+"："+item[1]+"%\n";
				}else{
					str+=IntensifyUtil.switchProStringToName(item[0].ToString())+"："+item[1]+"\n";
				}
			}
		}else if(bo.proList!=null){
			for(int i=0;i<bo.proList.Count;i++){
				List<object> item=bo.proList[i] as List<object>;
				str+=IntensifyUtil.switchProStringToName(item[0].ToString())+"："+item[1]+"\n";
			}
		}
		return str;
	}
}
/// <summary>
/// One row of the bag list, showing a carving item's icon, its reordered name, a tip line and a
/// count. Clicking the row asks the server to carve the item into its matching slot.
/// </summary>
public class CarvingItemCell: DragListCell {
	
	private UISprite cellBg; //背景
	private ToolImage toolImage;
	private UILabel nameLabel;
	private UILabel tipLabel;
	private UILabel numLabel;  //物品数量
	private ToolVO vo;
	
	protected override void createChildren ()
	{
		onClick = onAllClick;
		base.createChildren ();
		GameObject cell= new GameObject();
		toolImage = cell.AddComponent<ToolImage>();
		cell.name="toolImage";
		cell.transform.parent =transform;
		toolImage.setSize( PackUtil.packImageWidth, PackUtil.packImageHeight );
		toolImage.setLocation( -5, 0, 0 );
		toolImage.setPackImageDepth(3);
		toolImage.showItemCount=false;
		toolImage.cellType=12;
		
		nameLabel = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
		nameLabel.depth = 2;
		nameLabel.pivot = UIWidget.Pivot.Center;
		nameLabel.name = "nameLabel";
		nameLabel.transform.localPosition = new Vector3(108, 10);
		
		cellBg=UICreate.createUISprite(gameObject,"defaultBaseboard3",82.5f,0);
		cellBg.SetDimensions(275,95);
		cellBg.name="cellBg";
		cellBg.depth=0;
		
		tipLabel = UICreate.createLabel(gameObject, LanUtil.getValue(112401), 78, -22, 100, 30, 20);
		tipLabel.depth = 2;
		tipLabel.name = "tipLabel";
		
		numLabel=UICreate.createLabel(gameObject,"",0,0,100,30,20);    //数量
		numLabel.pivot=UIWidget.Pivot.BottomRight;
		numLabel.depth=6;
		numLabel.transform.localPosition=new Vector3(24,-32,0);
		numLabel.name="numLabel";
		
	}
	
	/// <summary>
	/// The slot index sent here is 1-based, taken from the item id; a 0 means the id matched no
	/// slot.
	/// </summary>
	private void onAllClick(GameObject go){
		Hashtable data=new Hashtable();
		data["pkg_index"]=vo.index;
		data["hole_index"]=getHoleIndex(int.Parse(vo.id));
		data["type"]=1; //雕刻
		
		AppFacade.getInstance().SendNotification("sPifengCarving",data);
	}
	
	//根据道具id得到是对应那个位置的雕刻道具 1-5
	private int getHoleIndex(int id){
		int index=0;
		// Dividing by 10 drops the last digit of the id. For example, 201600103 / 10 = 20160010,
		// which selects slot 1; the ids built in CarvingWindow ("201600{i}0{j}") always map to
		// slot i.
		switch(id/10){
			case 20160010:
			index=1;
			break;
			case 20160020:
			index=2;
			break;
			case 20160030:
			index=3;
			break;
			case 20160040:
			index=4;
			break;
			case 20160050:
			index=5;
			break;
		}
		return index;
	}
	
	/**
	*为了实现杯、碗、悬链三个模块只有一个属性使用不同物品的效果，将物品名字倒过来展示
	*例：杯子 进攻雕纹 名字显示为 雕纹进攻 
	*/
	private string getName(string name){
		// The first two characters are moved to the end after " * ". For a six-character name,
		// Substring(2,4) is followed by " * " and Substring(0,2).
		return name.Substring(2,name.Length-2)+" * "+name.Substring(0,2);
	}
		
	protected override void setData (object data){
		base.setData(data);
		this.vo=data as ToolVO;
		toolImage.Value = vo;
		// The name colour is looked up in ToolUtil.QuasInt by the item's color value.
		nameLabel.text =FontConfig.makeColorStr(getName(vo.name),ToolUtil.QuasInt[vo.color]);
		numLabel.text = vo.counts.ToString();
	}
	
	//清除
	public override void clean ()
	{
		// The image is cleaned and dropped after the base cleanup, so a later setData would need
		// createChildren to run again.
		base.clean ();
		if(toolImage!=null){
			toolImage.Clean();
			toolImage=null;
		}
		
	}
}
/// <summary>
/// Forwards the server's carving reply to the open CarvingWindow. It is registered in
/// CarvingWindow.OnStart and removed by name in destroy.
/// </summary>
public class CarvingMediator : Mediator {
	public new const string NAME="CarvingMediator";
	public CarvingMediator( object viewComonent ) : base (NAME, viewComonent){
	}
	
	public CarvingWindow view {
		get { return ( ViewComponent as CarvingWindow ); }
	}
	
	public override IList< string> ListNotificationInterests(){
		IList< string> list = new List< string>();
		list.Add("rPifengCarving"); 
		return list;
	}
	
	public override void HandleNotification(PureMVC.Interfaces.INotification notification){
		string name = notification.Name;
		object body = notification.Body;
		switch (name){
			case "rPifengCarving":
				// The body must be a Proto51401722; its insert list drives every slot refresh.
				view.rUpgrade((body as Proto.Proto51401722).insert);
				break;
		}
		
	}	
	
}// end CarvingMediator


/*
 * 宝物雕刻 界面
*/
public class CarvingWindow : Window {
	/// <summary>
	/// Set in OnStart so other code can reach the open window.
	/// </summary>
	public static CarvingWindow instance;
	private DragList dragList;  //雕刻道具背包
	private UILabel lblForce; //战力
	private UILabel upgradeSL; //获取途径
	private List<UIAtlasSimpleBg> cleanList=new List<UIAtlasSimpleBg>();
	private List<CarvingHole> holeList=new List<CarvingHole>();
	
	/// <summary>
	/// Screen positions for slots 0 to 4, one {x, y} pair per slot. These indexes match holeId and
	/// holeList.
	/// </summary>
	private int[,] points={{187,-200},{462,-200},{187,-427},{462,-427},{328,-324}};
	
	
	/// <summary>
	/// The UI is built later in the coroutine, while the mediator is registered right away so
	/// replies can be received.
	/// </summary>
	protected override void OnStart(){
		instance=this;
		StartCoroutine(updateUI());
		AppFacade.getInstance().RegisterMediator(new CarvingMediator(this));
		
		setSize(974,535);
	}

	private IEnumerator updateUI(){
		//加载宝物界面
		while (!PiFengWindow.GetInstance().updateUI || PiFengWindow.GetInstance().pifengModel.pifeng==null) {
			yield return 0;
		}
		initUI();
	}
	
	
	private void initUI(){
		List<object> forceList = new List<object>();
		// This scans 5 × 9 = 45 item ids, "201600101" through "201600509", and keeps only those
		// with a positive bag count. reFreshDragList repeats the same scan.
		for(int i=1;i<6;i++){
			for(int j=1;j<10;j++){
				string id=string.Format("201600{0}0{1}",i,j);
				ToolVO toolInfo=PackListUtil.getInstance().getVoInBag(id);
				if(toolInfo.counts>0){
					forceList.Add(toolInfo);
				}
			}
		}
	
		forceList.Sort(new CarvingSort());
		
		dragList=new DragList(gameObject,new Vector4(80f,-150,280,444),DragList.Horizontal,"dragList");
		dragList.setCell<CarvingItemCell>(100,270,1,1,82f);
		dragList.setLocation(724,-175,-2);
		dragList.setBarVisible(false);
		dragList.depth=getParentDepth()+1;
		dragList.setListData(forceList);
		
		UISprite bg=UICreate.createUISprite(gameObject,"defaultBaseboard1",330,-328);
		bg.SetDimensions(605,477);
		UISprite bg3=UICreate.createUISprite(gameObject,"defaultBaseboard2",805,-327);
		bg3.SetDimensions(329,474);
		
		SimpleBg bg2=UICreate.createSimpleBg(imageContain,UrlManager.GetImagesPath("pifeng/carving_bg.png"),325,-325,0,0,0);
		
		
		//宝物强度
		UIAtlasSimpleBg li=UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath("artifact","force","uiatlas"),99,-122);
		li.depth=1;
		cleanList.Add(li);
		lblForce=UICreate.createLabel(li.gameObject,"0",37,-3,100,30,20);
		lblForce.fontSize=28;
		lblForce.spacingX=2;
		lblForce.applyGradient=true;
		lblForce.gradientTop=new Color32(240, 232, 85, 255);
		lblForce.gradientBottom=new Color32(218, 141, 30, 255);
		lblForce.name="lblForce";
		lblForce.depth=1;
		
		//雕刻道具获取途径
		upgradeSL=UICreate.createLabel(gameObject,LanUtil.getValue(112402),63,-540,100,30,20);
		upgradeSL.fontSize=20;
		upgradeSL.color=new Color32(72, 255, 0, 255);
		BoxCollider boxCollider12 = upgradeSL.gameObject.AddComponent<BoxCollider>();
		boxCollider12.size = new Vector3(upgradeSL.width, upgradeSL.height);
		boxCollider12.center=new Vector3(40,0,0);
		UIEventListener.Get(boxCollider12.gameObject).onClick = delegate(GameObject go) {
			// The three menuOpen notifications are sent in this order after
			// CompoundWindow.defaultType is set to 4.
			if(MainWinUtil.IsOpenedFunction("CompoundWindow", true)){
				CompoundWindow.defaultType = 4;
				AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("CompoundWindow", 0, 0));
				AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("PiFeng", 0, 2));
				AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("PiFengCarving", 0, 2));
			}
		};//获取途径
		
		//创建5个雕纹镶嵌位置
		List<int> lvl=new List<int>();
		for(int j=0;j<5;j++){
			// Unlock levels are read for slots 0 to 4 before any slot is created, so lvl[i] lines
			// up with slot i.
			int l=JsonUtil.getInt(PiFengUtil.getConfig(),"hole."+j+".unlockLvl");//解锁等级
			lvl.Add(l);
		}
		for (int i=0; i<5; i++) {
			// Each slot is placed from points, initialized with its id and unlock level, then
			// given its click setup through setWJH.
			CarvingHole texiao=UICreate.create<CarvingHole>(gameObject,points[i,0],points[i,1]);
			texiao.name="hole"+i;
			texiao.initUI(i,lvl[i]);
			texiao.setWJH(i); //设置该镶嵌
			holeList.Add(texiao);
		}
		
		//检测雕纹星星是否已经显示在道具上
		if(PiFengWindow.clothInfo!=null && PiFengWindow.clothInfo.Count>0){
			rUpgrade(PiFengWindow.clothInfo);
		}
		PiFengWindow.GetInstance().hideModel();
	}
	
	/*接受雕纹镶嵌
	 * object[0]-->List<ClothInsertInfo>
	 */
	internal void rUpgrade(List<Proto.ClothInsertInfo> obj){
		
		// The list is stored on PiFengWindow so a later opening of this window can replay it.
		PiFengWindow.clothInfo=obj;
		
		for(int i=0;i<obj.Count;i++){
			// Server slot indexes run from 1 to 5 and are shifted to 0 to 4 for holeList. Slots
			// missing from the list keep their current display.
			int index=obj[i].index-1; //0-4
			holeList[index].refresh(obj[i]);//将雕纹刷出
			
		}
		
		reFreshDragList(); //物品背包刷新
		
		lblForce.text=getForce().ToString();
	}
	
	//物品背包刷新
	private void reFreshDragList(){
		List<object> forceList = new List<object>();
		for(int i=1;i<6;i++){
			for(int j=1;j<10;j++){
				string id=string.Format("201600{0}0{1}",i,j);
				ToolVO toolInfo=PackListUtil.getInstance().getVoInBag(id);
				if(toolInfo.counts>0){
					forceList.Add(toolInfo);
				}
			}
		}
		
		forceList.Sort(new CarvingSort());
		
		dragList.setListData(forceList);
		
		//刷新战力
		lblForce.text=getForce().ToString();
	}
	
	//刷新取下
	public void onCarvingOut(int index){
		holeList[index].carvingOut();
		//刷新战力
		lblForce.text=getForce().ToString();
	}
	
	//获取当前战力
	private int getForce(){
		// Adds GetSumForce over the slots that hold an item and truncates the total to int. With
		// no slots, or only empty ones, the result is 0.
		double value=0; //战力
		
		if(holeList.Count>0){
			for(int i=0;i<holeList.Count;i++){
				ToolVO vo=holeList[i].vo; //雕纹
				if(holeList[i].vo==null)continue;
				value+=InstrumentUtil.GetInstance().GetSumForce(holeList[i].vo);
			}
			return (int)value;
		}
		return 0;
	}
	
	public override void destroy (){
		// The mediator is removed before the base teardown. The PiFengWindow model hidden at the
		// end of initUI is shown again if that window still exists.
		AppFacade.getInstance().RemoveMediator("CarvingMediator");
		base.destroy ();
		if (PiFengWindow.GetInstance() != null)PiFengWindow.GetInstance().showModel();
	}
}// end CarvingWindow


//宝物
public class PiFengCommand : SimpleCommand{
	
	private PifengProxy proxy;
	public override void Execute (PureMVC.Interfaces.INotification notification){
		base.Execute (notification);
		string name=notification.Name;
		object body=notification.Body;
		// The proxy is looked up on first use and cached for later notifications.
		if(proxy==null){
			proxy=Facade.RetrieveProxy (PifengProxy.NAME) as PifengProxy;
		}
		switch(name){
			case "sPiFengInfo":
				proxy.sPiFengInfo();
				break;				
			case "sUpgradePiFeng":
				proxy.sUpgradePiFeng(body);
				break;				
			case "sWearPiFeng":
				proxy.sWearPiFeng(body);
				break;
			case "sPifengCarving":
				proxy.sUpgradePiFengCorving(body);
				break;
		}
	}
}//end PiFengCommand



/// <summary>
/// Routes treasure replies and the carving tips request to PiFengWindow.
/// </summary>
public class PiFengMediator : Mediator {
	public new const string NAME="PiFengMediator";
	public PiFengMediator( object viewComponent ) : base (NAME, viewComponent){
	} 

	public PiFengWindow view {
		get { return ( ViewComponent as PiFengWindow ); }
	}

	public override IList< string> ListNotificationInterests(){
		IList< string> list = new List< string>();
		list.Add("rPiFengInfo");
		list.Add("rUpgradePiFeng");
		list.Add("rWearPiFeng");
		list.Add("showPiFengCarvingTips");
		return list;
	}

	public override void HandleNotification(PureMVC.Interfaces.INotification notification){
		string name = notification.Name;
		object body = notification.Body;
		switch (name){
			case "rPiFengInfo":
				view.setData(body);
				break;
			case "rUpgradePiFeng":
				view.rUpgrade(body as Proto.Proto51401721);
				break;
			case "rWearPiFeng":
				// The body must be a boxed int here; any other type throws at the cast.
				view.rWear((int)body);
				break;
			case "showPiFengCarvingTips":
				view.ShowCarvingTips();
				break;
		}
	}
}// end PiFengMediator

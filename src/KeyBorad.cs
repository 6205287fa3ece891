/*
 * Polls developer keyboard shortcuts every frame on desktop builds. Shift+T/U/F and F4, F5 and F10
 * send a "menuOpen" notification naming a module. Shift+B toggles UserPlayer.isShow, F2 opens all
 * modules and refreshes icons, and F3 turns the camera and plays action 10003. F9, F11 and F12
 * toggle hooking, start the skill guide and show the scene's first-visit tip.
 */
using AssemblyCSharp;
using System.Collections.Generic;
using Proto;
using NewBieUtil = AssemblyCSharp.NewBieUtil;
using UnityEngine;

public class KeyBorad : MonoBehaviour
{
	private bool isShow = false;

	private bool beStop = false;

	private bool show = false;

	private string fun = "";

	private void Start ()
	{
	}

	private void complete (LoadParam param)
	{
		AssetBundle assetbundle = param.assetbundle;
	}

	private void Update ()
	{
		// Once beStop is set on Android or iPhone, this early return skips the platform check, so
		// the component stays inert for the rest of its life.
		if ( beStop )
			return;
		if ( RuntimePlatform.Android == Application.platform || RuntimePlatform.IPhonePlayer == Application.platform ) {
			beStop = true;
		} else {
			beStop = false;
		}
		// GetKey reads the held Shift, while GetKeyUp is true only on the frame T is released, so
		// each release fires once.
		if ( Input.GetKey( KeyCode.LeftShift ) && Input.GetKeyUp( KeyCode.T ) ) {
			AppFacade.getInstance().SendNotification( "menuOpen", new ModuleParam( "test" ) );
		}
		if ( Input.GetKey( KeyCode.LeftShift ) && Input.GetKeyUp( KeyCode.B ) ) {
			UserPlayer.isShow = !UserPlayer.isShow;
		}
		if ( Input.GetKey( KeyCode.LeftShift ) && Input.GetKeyUp( KeyCode.U ) ) {
			AppFacade.getInstance().SendNotification( "menuOpen", new ModuleParam( "panicBuying" ) );
		}
		if ( Input.GetKeyUp( KeyCode.F1 ) ) {
			show = !show;
		}
		// 坐骑
		if ( Input.GetKeyUp( KeyCode.F ) && Input.GetKey( KeyCode.LeftShift ) ) {
			AppFacade.getInstance().SendNotification( "menuOpen", new ModuleParam( "mount" ) );
		}
		if ( Input.GetKeyUp( KeyCode.F2 ) ) {
			// isFirstInit is set before openAllModule, and the icon refresh runs only if that call
			// leaves it true; the flag is then cleared.
			MainWinUtil.isFirstInit = true;
			MainWinUtil.openAllModule();
			if ( MainWinUtil.isFirstInit ) {
				MainWinUtil.isFirstInit = false;
				ExpPanel.getInstance().updateOpenIconData();
				GlobalVar.mainPanel.topRightP.updateOpenIconData();
			}
		}
		// 动作
		if ( Input.GetKeyUp( KeyCode.F3 ) ) {
			// Rotates the main camera to these Euler angles over 8 seconds while the player plays
			// action 10003.
			iTween.RotateTo( GameWorld.main_camera.gameObject, new Vector3( -40.0f, 140.0f, 180.0f ), 8.0f );
			GlobalVar.player.animationControl.SetAction( 10003, 0 );
		}
		// 乐器
		if ( Input.GetKeyUp( KeyCode.F4 ) ) {
			AppFacade.getInstance().SendNotification( "menuOpen", new ModuleParam( "InstrumentSeal" ) );
		}
		if ( Input.GetKeyUp( KeyCode.F5 ) ) {
			AppFacade.getInstance().SendNotification( "menuOpen", new ModuleParam( "SpanLadder" ) );
		}
		if ( Input.GetKeyUp( KeyCode.F9 ) ) {
			HookControl.Instance.HookChange();
		}
		if ( Input.GetKeyUp( KeyCode.F10 ) ) {
			AppFacade.getInstance().SendNotification( "menuOpen", new ModuleParam( "EquipResolve" ) );
		}
		if ( Input.GetKeyUp( KeyCode.F11 ) ) {
			NewBieUtil.GuideOpeningFunction( "skill" );
		}

		if ( Input.GetKeyUp( KeyCode.F12 ) ) {
			int cur = PlayerData.getInstance().data.sceneId;
			// The tip is shown only when IsNeedTip returns true for the current scene id.
			if( FirstTipDialog.IsNeedTip( cur ) )
				FirstTipDialog.Show( cur );
		}
	}

	private void loadCompleted (LoadParam param)
	{
		AssetBundle assetbundle = param.assetbundle;
		// Parents the loaded prefab under the child "Anchor" with unit scale and local position
		// (1, 1, 1), then attaches an AnimationListener.
		GameObject t = GameObject.Instantiate( assetbundle.Load( "506000016", typeof(GameObject) ) ) as GameObject;
		t.transform.parent = transform.Find( "Anchor" );
		t.transform.localRotation = new Quaternion();
		t.transform.localScale = Vector3.one;
		t.transform.localPosition = Vector3.one;
		t.AddComponent<AnimationListener>();
	}

	private void OnGUI ()
	{
	}

	private void setdata ()
	{
		// Builds a reply with one entry (id 1, level 0, process 0) and sends it as the
		// "rMasterPieceInfo" notification, so that notification's listeners receive this data.
		ProtoFairyAct p = new ProtoFairyAct();
		p.id = 1;
		p.lvl = 0;
		p.process = 0;

		Proto51401707 s = new Proto51401707();
		List<ProtoFairyAct> l = new List<ProtoFairyAct>();
		l.Add( p );
		s.fairy_info = l;
		s.pre_act_id = 1;
		s.select_icon = 1;
		AppFacade.getInstance().SendNotification( "rMasterPieceInfo", s );
	}
}

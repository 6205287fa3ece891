using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>The minimap of the main UI (no map is drawn here).</summary>
	public class MiniMapPanel : MonoBehaviour
	{
		private static MiniMapPanel inst;
		public static MiniMapPanel instance {
			get { return inst != null ? inst : inst = UICreate.create<MiniMapPanel> (DataUtils.getMainPanelGo, 0, 0, 0); }
		}
	}

	/// <summary>The countdown before a dungeon starts; instance is set while it is open.</summary>
	public class FubenCountDownPanel2 : MonoBehaviour
	{
		public static FubenCountDownPanel2 instance;
		void Awake () { instance = this; }
		void OnDestroy () { instance = null; }
	}

	public class LoadingScreen : MonoBehaviour
	{
		// A scene is loading.
		public static bool isShow;
	}

	/// <summary>The on-screen stick: the direction it is pushed.</summary>
	public class Joystick
	{
		public static Vector2 position;
	}

	/// <summary>The panel of the main UI's extra module icons.</summary>
	public class ExpPanel : MonoBehaviour
	{
		private static ExpPanel instance;
		public static bool isShow;

		public static ExpPanel getInstance ()
		{
			return instance != null ? instance : instance = UICreate.create<ExpPanel> (DataUtils.getMainPanelGo, 0, 0, 0);
		}

		public void hide ()
		{
			isShow = false;
			gameObject.SetActive (false);
		}

		// Its icons are modules of the main UI that this build does not draw.
		public void updateOpenIconData () { }
	}
}

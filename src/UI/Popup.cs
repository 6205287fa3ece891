using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Base of the windows: show() puts the window under its own parent (a panel under DataUtils' window
/// root, kept and reused by the next window of that name) and registers it with MainWinUtil;
/// destroy() destroys the window's object and tells MainWinUtil.
/// </summary>
public class Popup : MonoBehaviour
{
	public int w, h;
	public float z;
	public bool isModel, isHaveModel, isShow, isDispose;
	public string moduleName;
	/// <summary>Set when a resize came before the frame existed; Window.Update applies it.</summary>
	protected bool gd;

	// Other names some windows use for the frame's parts, found under the parent (see Window.createChildren).
	protected Button closeButton { get { return part<Button> ("frameGo/closeButton"); } }
	protected Button x_close { get { return closeButton; } }
	protected Button btnExit { get { return closeButton; } }
	protected UISprite titleBar { get { return part<UISprite> ("frameGo/titleSprite"); } }
	protected UISprite title { get { return titleBar; } }
	protected UISprite dimmerBg { get { return part<UISprite> ("Background"); } }
	protected UISprite gb { get { return dimmerBg; } }
	protected UISprite mainBaseboard { get { return dimmerBg; } }
	protected UISprite mask { get { return dimmerBg; } }
	protected UISprite scroll { get { return hidden<UISprite> ("scroll"); } }
	protected UISprite helpIcon { get { return hidden<UISprite> ("helpIcon"); } }
	protected UISprite cutoffRule { get { return hidden<UISprite> ("cutoffRule"); } }
	protected UISprite go { get { return hidden<UISprite> ("go"); } }
	protected UILabel hyOtherLabel { get { return hidden<UILabel> ("hyOtherLabel"); } }
	protected int halfHeight { get { return h / 2; } }

	private T part<T> (string path)
	{
		Transform t = transform.parent == null ? null : transform.parent.Find (path);
		return t == null ? default (T) : t.GetComponent<T> ();
	}

	// A part the frame does not have: a hidden widget, made on first use.
	private T hidden<T> (string name) where T : UIWidget
	{
		Transform t = transform.Find (name);
		if (t != null)
			return t.GetComponent<T> ();
		T s = NGUITools.AddWidget<T> (gameObject);
		s.name = name;
		s.gameObject.SetActive (false);
		return s;
	}

	public virtual void show ()
	{
		if (gameObject.name == "New Game Object")
			gameObject.name = GetType ().Name;
		if (transform.parent == null) {
			Transform root = DataUtils.getWindowUIGo.transform, p = root.Find (gameObject.name + "Parent");
			if (p == null) {
				p = UICreate.createGameObject (root.gameObject, 0, 0, z).transform;
				p.name = gameObject.name + "Parent";
				p.gameObject.AddComponent<UIPanel> ().depth = PopupUtil.getNewDepth ();
			}
			transform.parent = p;
		}
		gameObject.SetActive (true);
		isShow = true;
		MainWinUtil.openWin (gameObject.name, this);
	}

	public virtual void destroy ()
	{
		if (isShow)
			MainWinUtil.closeWin (gameObject.name);
		isShow = false;
		isDispose = true;
		Destroy (gameObject);
	}

	protected virtual void OnLaterStart ()
	{
	}

	public GameObject getParent ()
	{
		return transform.parent == null ? null : transform.parent.gameObject;
	}

	public int getParentDepth ()
	{
		UIPanel p = getParent () == null ? null : getParent ().GetComponent<UIPanel> ();
		return p == null ? 0 : p.depth;
	}

	public void setParentDepth (int d)
	{
		UIPanel p = getParent () == null ? null : getParent ().GetComponent<UIPanel> ();
		if (p != null)
			p.depth = d;
	}

	/// <summary>Render queues only order drawing, which the stand-in does not do: the value is kept.</summary>
	public int readerQ;

	public void resetReaderQ ()
	{
		readerQ = 0;
	}

	public void updateReaderQ (int q)
	{
		readerQ = q;
	}

	public void setPanelLocation (Vector3 pos)
	{
		if (getParent () != null)
			getParent ().transform.localPosition = pos;
	}
}

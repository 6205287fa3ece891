using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A sprite from a module atlas given by its path; the sprite, and the object, are named after the
/// path's sprite. No art is shipped, so the atlas stays blank.
/// </summary>
public class UIAtlasSimpleBg : UISprite
{
	private string url;

	/// <summary>The sprite after "?" in an atlas path (UrlManager.ModuleAtlasPath), else the file's name.</summary>
	public static string spriteOf (string url)
	{
		if (url.Contains ("?"))
			return url.Substring (url.IndexOf ('?') + 1);
		string s = url.Substring (url.LastIndexOf ('/') + 1);
		return s.IndexOf ('.') > 0 ? s.Substring (0, s.IndexOf ('.')) : s;
	}

	public string Url {
		get { return url; }
		set {
			url = value;
			spriteName = string.IsNullOrEmpty (value) ? "" : spriteOf (value);
			if (spriteName != "")
				name = spriteName;
		}
	}

	/// <summary>Lets go of the atlas.</summary>
	public void Clean ()
	{
		atlas = null;
	}

	public void setGray (bool gray)
	{
		color = gray ? Color.gray : Color.white;
	}

	public void setActive (bool on)
	{
		gameObject.SetActive (on);
	}

	public void SetLocScale (float x, float y, float z)
	{
		transform.localScale = new Vector3 (x, y, z);
	}

	public void setDepth (int d)
	{
		depth = d;
	}

	public void setLocation (float x, float y, float z = 0)
	{
		transform.localPosition = new Vector3 (x, y, z);
	}

	public void setSize (int w, int h)
	{
		SetDimensions (w, h);
	}
}

/// <summary>A filled bar sprite from a module atlas.</summary>
public class UIAtlasUIFilledSprite : UIAtlasSimpleBg
{
	public void setFillAmount (float f)
	{
		fillAmount = f;
	}

	public void setFillDirection (FillDirection d)
	{
		type = Type.Filled;
		fillDirection = d;
	}

	public void setInvertFill (bool on)
	{
		invert = on;
	}
}

/// <summary>A background image loaded from a path; loadOverFun runs once it has loaded (a blank placeholder).</summary>
public class SimpleBg : UIWidget
{
	public Action<string> loadOverFun;
	public string url;

	void Start ()
	{
		if (loadOverFun != null)
			loadOverFun (url);
	}

	public void Unload ()
	{
		url = null;
	}

	public void setGray (bool gray)
	{
		color = gray ? Color.gray : Color.white;
	}

	public void setLocation (float x, float y, float z = 0)
	{
		transform.localPosition = new Vector3 (x, y, z);
	}

	public void setSize (int w, int h)
	{
		SetDimensions (w, h);
	}
}

/// <summary>An image loaded from a path, as a widget.</summary>
public class Image : UIWidget
{
	public string Url;
	public bool enable = true;

	public void setSize (int w, int h)
	{
		SetDimensions (w, h);
	}
}

/// <summary>A number drawn with one sprite per digit, named prefix + digit.</summary>
public class NumberImage : MonoBehaviour
{
	public string prefix = "";
	public int numWidth = 30;

	public void setNum (int num, string atlasName)
	{
		foreach (Transform t in transform)
			Destroy (t.gameObject);
		string s = num.ToString ();
		for (int i = 0; i < s.Length; i++)
			UICreate.createUISprite (gameObject, prefix + s [i], i * numWidth, 0);
	}
}

/// <summary>The sprite of a VIP level.</summary>
public class VIPSprite : UISprite
{
	public void SetType (int vipType, bool gray)
	{
		spriteName = "vip" + vipType;
		color = gray ? Color.gray : Color.white;
	}

	public void setDepth (int d)
	{
		depth = d;
	}
}

/// <summary>An effect model loaded from a path; content is the loaded model (an empty object, as no art is shipped).</summary>
public class UIEffect : MonoBehaviour
{
	public GameObject content;
	public Action onLoad;
	private string mUrl;

	public string url {
		get { return mUrl; }
		set {
			mUrl = value;
			if (content != null)
				Destroy (content);
			content = UICreate.createGameObject (gameObject, 0, 0, 0);
			content.name = UIAtlasSimpleBg.spriteOf (value ?? "");
		}
	}

	// Loading ends on the next frame, as a load does.
	void Start ()
	{
		if (onLoad != null)
			onLoad ();
	}
}

/// <summary>Marks a label whose [url] links can be clicked.</summary>
public class HreflLabel : MonoBehaviour
{
}

/// <summary>One page dot of a paged list.</summary>
public class MailPagePrb : MonoBehaviour
{
	private UISprite dot;
	private bool chosen;

	void Awake ()
	{
		dot = NGUITools.AddWidget<UISprite> (gameObject);
		dot.atlas = MyUISettings.atlas;
	}

	public void setChoose (bool on)
	{
		chosen = on;
	}

	public void ResetSpriteShape (string normal, string select)
	{
		dot.spriteName = chosen ? select : normal;
	}
}

/// <summary>An arrow that folds a row of icons away and back; onChange tells whether they are now hidden.</summary>
public class ArrowsIcon
{
	public delegate void changeCallback (bool isHide);

	public changeCallback onChange;
	private readonly Button arrow;
	private List<AssemblyCSharp.CustomInlayButton> icons = new List<AssemblyCSharp.CustomInlayButton> ();
	private bool isHide;

	public ArrowsIcon (GameObject parent, int dir)
	{
		arrow = UICreate.createButton (parent, "", 0, 0, 40, 40, 20);
		arrow.name = "arrowsIcon";
		arrow.styleName = dir == 1 ? "arrow_left" : "arrow_right";
		arrow.onClick = delegate {
			isHide = !isHide;
			foreach (AssemblyCSharp.CustomInlayButton b in icons)
				b.gameObject.SetActive (!isHide);
			if (onChange != null)
				onChange (isHide);
		};
	}

	public void setData (List<AssemblyCSharp.CustomInlayButton> list)
	{
		icons = list;
	}

	public void setLocation (float x, float y, float z = 0)
	{
		arrow.setLocation (x, y, z);
	}

	public void setDepth (int d)
	{
		arrow.setDepth (d);
	}
}

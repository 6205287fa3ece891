// Stand-in for NGUI (UI library): the widgets and panels, kept as plain state (size, depth, colour,
// text, sprite name, clipping). Nothing is drawn; a label measures its text roughly to size itself.
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public int depth;
	public int width = 100, height = 100;
	public Pivot pivot = Pivot.Center;
	public Color color = Color.white;

	public float alpha { get { return color.a; } set { color.a = value; } }

	public void SetDimensions (int w, int h) { width = w; height = h; }
	public void SetDimensions (float w, float h, float z) { SetDimensions ((int)w, (int)h); }

	/// <summary>
	/// The base widget's MakePixelPerfect does nothing in this stub; in NGUI it rounds the widget's
	/// local position to whole pixels.
	/// </summary>
	public virtual void MakePixelPerfect () { }
}

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	private string mText = "";
	private int mFontSize = 16;
	private Overflow mOverflow;
	public FontStyle fontStyle;
	public Effect effectStyle;
	public Color effectColor = Color.black;
	public int spacingX, spacingY;
	public bool multiLine = true, applyGradient;
	public Color gradientTop = Color.white, gradientBottom = new Color (0.7f, 0.7f, 0.7f);
	public NGUIText.Alignment alignment;

	public string text { get { return mText; } set { mText = value ?? ""; fit (); } }
	public int fontSize { get { return mFontSize; } set { mFontSize = value; fit (); } }
	public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; fit (); } }

	/// <summary>The text's size: ASCII characters half the font size wide, others the full size.</summary>
	public Vector2 printedSize {
		get {
			string s = Regex.Replace (mText, @"\[([0-9a-fA-F]{6}|-|/?[bius]|/?sub|/?sup|/?url[^\]]*)\]", "");
			float w = 0, lineW = 0;
			int lines = 1;
			bool wrap = mOverflow != Overflow.ResizeFreely && multiLine;
			foreach (char c in s) {
				float cw = (c < 128 ? mFontSize / 2f : mFontSize) + spacingX;
				if (c == '\n' || (wrap && lineW + cw > width && lineW > 0)) {
					lines++;
					lineW = 0;
					if (c == '\n')
						continue;
				}
				lineW += cw;
				w = Math.Max (w, lineW);
			}
			return new Vector2 (w, lines * (mFontSize + spacingY) - spacingY);
		}
	}

	private void fit ()
	{
		if (mOverflow == Overflow.ResizeFreely)
			SetDimensions (Math.Max (2, (int)Math.Ceiling (printedSize.x)), (int)printedSize.y);
		else if (mOverflow == Overflow.ResizeHeight)
			height = (int)printedSize.y;
	}

	public override void MakePixelPerfect () { fit (); }
}

public class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

	public Type type;
	public FillDirection fillDirection = FillDirection.Radial360;
	public float fillAmount = 1f;
	public bool invert;
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UISlicedSprite : UISprite
{
	public UISlicedSprite () { type = Type.Sliced; }
}

public class UISpriteData { }

/// <summary>An atlas without art: it holds no sprite, so every lookup answers null (a blank placeholder).</summary>
public class UIAtlas : MonoBehaviour
{
	public Texture texture;

	public UISpriteData GetSprite (string name) { return null; }
}

public class UIDrawCall
{
	public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }
}

public class UIPanel : MonoBehaviour
{
	public int depth;
	public UIDrawCall.Clipping clipping;
	public Vector4 baseClipRegion;
	public Vector2 clipSoftness = new Vector2 (4, 4), clipOffset;

	public Vector4 clipRange { get { return baseClipRegion; } set { baseClipRegion = value; } }
	/// <summary>
	/// Refresh does nothing in this stub, since nothing is drawn; NGUI's UIPanel.Refresh rebuilds
	/// the panel's draw calls.
	/// </summary>
	public void Refresh () { }
}

/*
 * Builds every widget as a child of a given parent, through a few shared helpers. createGameObject
 * makes a positioned child, and create<T> adds a component named after its type. widget<T> adds an
 * NGUI widget with a name and position, and clickable adds a collider and click handler only when
 * a handler is given. Buttons pass through button<T>, which applies default style, size, font,
 * text and depth before each variant overrides its own parts. Module-atlas sprites pass through
 * atlasSprite, which sets the path first and then chooses between a fixed size and the sprite's
 * own size.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Builds each widget as a named GameObject under its parent: a sprite after its sprite, a button
/// after its text (or "button"), a label "label"; callers rename them as they need.
/// </summary>
public static class UICreate
{
	public static GameObject createGameObject (GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		// NGUITools.AddChild parents the new object under parent and gives it the parent's layer;
		// the position is set afterwards.
		GameObject go = NGUITools.AddChild (parent);
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	public static T create<T> (GameObject parent, float x = 0, float y = 0, float z = 0) where T : Component
	{
		GameObject go = createGameObject (parent, x, y, z);
		// Names the object after the component type, such as "ProgressBar". Adding the component
		// to an active object runs its Awake at once, so children built there, like NumTextInput's
		// label, exist when this returns.
		go.name = typeof (T).Name;
		return go.AddComponent<T> ();
	}

	private static T widget<T> (GameObject parent, string name, float x, float y, float z = 0) where T : UIWidget
	{
		T w = NGUITools.AddWidget<T> (parent);
		w.name = name;
		w.transform.localPosition = new Vector3 (x, y, z);
		return w;
	}

	private static void clickable (UIWidget w, UIEventListener.VoidDelegate onClick)
	{
		// Without a handler, no collider is added and the widget does not catch clicks.
		if (onClick == null)
			return;
		// The collider is sized from the widget's width and height at this moment and does not
		// follow later resizes.
		w.gameObject.AddComponent<BoxCollider> ().size = new Vector3 (w.width, w.height, 0);
		UIEventListener.Get (w.gameObject).onClick = onClick;
	}

	public static UILabel createLabel (GameObject parent, string text = "", float x = 0, float y = 0, int w = 100, int h = 30, int fontSize = 20)
	{
		UILabel l = widget<UILabel> (parent, "label", x, y);
		// A top-left pivot makes x and y the label's top-left corner.
		l.pivot = UIWidget.Pivot.TopLeft;
		l.SetDimensions (w, h);
		l.fontSize = fontSize;
		// Every label starts outlined; createNormalLabel removes the outline.
		l.effectStyle = UILabel.Effect.Outline;
		l.text = text;
		return l;
	}

	public static UILabel createColorLabel (GameObject parent, string text = "", float x = 0, float y = 0, int w = 100, int h = 30, int fontSize = 20)
	{
		return createLabel (parent, text, x, y, w, h, fontSize);
	}

	public static UILabel createNormalLabel (GameObject parent, string text = "", float x = 0, float y = 0, int w = 100, int h = 30, int fontSize = 20, int spacingY = 0)
	{
		UILabel l = createLabel (parent, text, x, y, w, h, fontSize);
		l.effectStyle = UILabel.Effect.None;
		l.spacingY = spacingY;
		return l;
	}

	public static UILabel createBlackLabel (GameObject parent, string text = "", float x = 0, float y = 0, int w = 100, int h = 30, int fontSize = 20)
	{
		// Builds on createNormalLabel, so black labels have no outline.
		UILabel l = createNormalLabel (parent, text, x, y, w, h, fontSize);
		l.color = Color.black;
		return l;
	}

	/// <summary>A label to click, as a link.</summary>
	public static UILabel createHyLabel (GameObject parent, string text, float x, float y, UIEventListener.VoidDelegate onClick)
	{
		UILabel l = createLabel (parent, text, x, y);
		l.overflowMethod = UILabel.Overflow.ResizeFreely;
		clickable (l, onClick);
		return l;
	}

	public static UILabel CreateUnderlineLabel (GameObject parent, string text, float x, float y, UIEventListener.VoidDelegate onClick = null, int w = 100, int h = 30, int fontSize = 20)
	{
		// NGUI's [u]...[/u] markup underlines the text.
		UILabel l = createLabel (parent, "[u]" + text + "[/u]", x, y, w, h, fontSize);
		l.overflowMethod = UILabel.Overflow.ResizeFreely;
		clickable (l, onClick);
		return l;
	}

	public static UISprite createUISprite (GameObject parent, string spriteName, float x = 0, float y = 0, UIEventListener.VoidDelegate onClick = null, UIAtlas atlas = null, float z = 0)
	{
		UISprite s = widget<UISprite> (parent, spriteName, x, y, z);
		// With no atlas given, the shared MyUISettings.atlas is used.
		s.atlas = atlas ?? MyUISettings.atlas;
		s.spriteName = spriteName;
		clickable (s, onClick);
		return s;
	}

	public static UISprite createMoneyIcon (GameObject parent, int moneyType, float x, float y, float z = 0)
	{
		// moneyType 3 gives the sprite and object name "money_3".
		return createUISprite (parent, "money_" + moneyType, x, y, null, null, z);
	}

	/// <summary>The frame of an item's grid cell.</summary>
	public static UISlicedSprite createImageGrid (GameObject parent, float x, float y)
	{
		UISlicedSprite s = widget<UISlicedSprite> (parent, "imageGrid", x, y);
		s.atlas = MyUISettings.atlas;
		s.spriteName = "imageGrid";
		return s;
	}

	/// <summary>A sprite of a module atlas; a size of 1 x 1 keeps the sprite's own size.</summary>
	public static UIAtlasSimpleBg createUIAtlasSimpleBg (GameObject parent, string url, float x = 0, float y = 0, int w = 1, int h = 1, float z = 0)
	{
		return atlasSprite<UIAtlasSimpleBg> (parent, url, x, y, w, h, z);
	}

	public static UIAtlasUIFilledSprite createUIAtlasUIFilledSprite (GameObject parent, string url, float x, float y, int w, int h, float z)
	{
		return atlasSprite<UIAtlasUIFilledSprite> (parent, url, x, y, w, h, z);
	}

	private static T atlasSprite<T> (GameObject parent, string url, float x, float y, int w, int h, float z) where T : UIAtlasSimpleBg
	{
		// Named "sprite" here; the Url setter then renames the object after a non-empty sprite
		// name, so "ui/a/b.png" gives "b".
		T s = widget<T> (parent, "sprite", x, y, z);
		s.Url = url;
		// A fixed size applies when either side is above 1: w 50, h 1 calls SetDimensions(50, 1),
		// while the default 1 x 1 makes the sprite pixel perfect.
		if (w > 1 || h > 1)
			s.SetDimensions (w, h);
		else
			s.MakePixelPerfect ();
		return s;
	}

	public static SimpleBg createSimpleBg (GameObject parent, string url, float x = 0, float y = 0, int w = 0, int h = 0, float z = 0)
	{
		// url must not be null, since spriteOf calls Contains on it; "ui/bg/main.jpg" names the
		// object "main".
		SimpleBg bg = widget<SimpleBg> (parent, UIAtlasSimpleBg.spriteOf (url), x, y, z);
		bg.url = url;
		// Both sides must be positive, otherwise the widget keeps its default size.
		if (w > 0 && h > 0)
			bg.SetDimensions (w, h);
		return bg;
	}

	public static Button createButton (GameObject parent, string text = "", float x = 0, float y = 0, int w = 125, int h = 60, int fontSize = 24)
	{
		// An empty text names the object "button".
		return button<Button> (parent, string.IsNullOrEmpty (text) ? "button" : text, text, x, y, w, h, fontSize);
	}

	private static T button<T> (GameObject parent, string name, string text, float x, float y, int w, int h, int fontSize) where T : Button
	{
		// create<T> names the object after the type, and the next line renames it.
		T b = create<T> (parent, x, y);
		b.name = name;
		// These defaults are set first, so callers such as createCustomInlayButton and
		// createAtlasBtn can override styleName afterwards.
		b.styleName = "Button";
		b.setSize (w, h);
		b.FontSize = fontSize;
		b.setText (text);
		b.setDepth (1);
		return b;
	}

	public static CustomInlayButton createCustomInlayButton (GameObject parent, string name, string normal, string press, string disabled, float x, float y, UIEventListener.VoidDelegate onClick, string atlasName = null, bool pixelPerfect = false)
	{
		// Always 100 x 40 with font 20 and no text; getInlayIcon resizes the button afterwards.
		CustomInlayButton b = button<CustomInlayButton> (parent, name, "", x, y, 100, 40, 20);
		// The chained assignment sets both normalSprite and styleName to normal.
		b.normalSprite = b.styleName = normal;
		b.disabledSprite = disabled;
		b.onClick = onClick;
		return b;
	}

	public static AtlasButton createAtlasBtn (GameObject parent, string url, string text, float x, float y, int w, int h)
	{
		// The name is the text when one is given, else the url's sprite: "m/atlas?btn_ok" with
		// empty text gives "btn_ok".
		AtlasButton b = button<AtlasButton> (parent, string.IsNullOrEmpty (text) ? UIAtlasSimpleBg.spriteOf (url) : text, text, x, y, w, h, 24);
		b.styleName = UIAtlasSimpleBg.spriteOf (url);
		return b;
	}

	public static CheckBox createCheckBox (GameObject parent, string text, float x = 0, float y = 0)
	{
		CheckBox c = create<CheckBox> (parent, x, y);
		c.Awake ();
		c.setText (text);
		return c;
	}

	public static MoneyLabel createMoneyLabel (GameObject parent, int moneyType, float x, float y, float z = 0)
	{
		MoneyLabel m = create<MoneyLabel> (parent, x, y, z);
		// MoneyLabel has no Awake, so icon and label exist only after init; setText and setDepth
		// need it first.
		m.init (moneyType);
		return m;
	}

	public static ProgressBar createProgressBar (GameObject parent)
	{
		return create<ProgressBar> (parent);
	}

	public static UIEffect createEffect (GameObject parent, string url, float x = 0, float y = 0, float z = 0, Action onLoad = null)
	{
		UIEffect e = create<UIEffect> (parent, x, y, z);
		// onLoad is stored before url is set; UIEffect.Start runs it later.
		e.onLoad = onLoad;
		e.url = url;
		// The effect object takes the same sprite name that the url setter gave its content child.
		e.name = UIAtlasSimpleBg.spriteOf (url);
		return e;
	}

	public static ScrollContainer createScrollContainer (GameObject parent)
	{
		return create<ScrollContainer> (parent);
	}

	public static NumTextInput CreateNumTextInput (GameObject parent, string name, int w, int h, float x, float y, Action onChange)
	{
		NumTextInput n = create<NumTextInput> (parent, x, y);
		n.name = name;
		// The label was built in NumTextInput.Awake inside create; the label and the collider are
		// both resized to w by h.
		n.label.SetDimensions (w, h);
		n.GetComponent<BoxCollider> ().size = new Vector3 (w, h, 0);
		n.onChange = onChange;
		return n;
	}

	public static VIPSprite CreateVIPSprite (GameObject parent, int vipType, float x, float y, int w, int h)
	{
		// vipType 5 names the object and its sprite "vip5"; SetType(…, false) leaves the color
		// white.
		VIPSprite s = widget<VIPSprite> (parent, "vip" + vipType, x, y);
		s.atlas = MyUISettings.atlas;
		s.SetDimensions (w, h);
		s.SetType (vipType, false);
		return s;
	}
}

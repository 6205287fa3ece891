/*
 * Builds NGUI buttons and a checkbox entirely in code. Button's Awake adds a sprite, a label and a
 * BoxCollider to its own GameObject. Every other member reads or writes those three parts, so none
 * of them may be used before Awake has run. CustomInlayButton and AtlasButton add setters on the
 * same parts, while CheckBox builds its own box and label. The global alias lets code outside
 * AssemblyCSharp name CustomInlayButton without the namespace.
 */
global using CustomInlayButton = AssemblyCSharp.CustomInlayButton;
using UnityEngine;

public interface INewBieButton
{
}

/// <summary>A button: a background sprite, a label and a collider; a click runs onClick while enabled.</summary>
public class Button : MonoBehaviour, INewBieButton
{
	public UIEventListener.VoidDelegate onClick;
	public UISprite bg;
	public UILabel label;
	public BoxCollider box;
	public bool isClickSound, isCanContinueClick, Selected;
	private bool isEnable = true;

	protected virtual void Awake ()
	{
		bg = NGUITools.AddWidget<UISprite> (gameObject);
		bg.atlas = MyUISettings.atlas;
		label = NGUITools.AddWidget<UILabel> (gameObject);
		box = gameObject.AddComponent<BoxCollider> ();
	}

	/// <summary>
	/// NGUI sends OnClick to the object whose collider was hit. The sound plays before the handler,
	/// and nothing happens while the button is disabled or has no handler.
	/// </summary>
	void OnClick ()
	{
		if (isEnable && onClick != null) {
			if (isClickSound)
				AudioUtil.playClickBtnSound ();
			onClick (gameObject);
		}
	}

	public bool enable {
		get { return isEnable; }
		// Turning off the collider stops NGUI from raising the click at all, and isEnable also
		// blocks OnClick if it is sent some other way.
		set { isEnable = value; box.enabled = value; }
	}

	public UIAtlas atlas { get { return bg.atlas; } set { bg.atlas = value; } }
	public string styleName { get { return bg.spriteName; } set { bg.spriteName = value; } }
	/// <summary>
	/// width and height resize the sprite only; setSize resizes the collider along with it.
	/// </summary>
	public int width { get { return bg.width; } set { bg.width = value; } }
	public int height { get { return bg.height; } set { bg.height = value; } }
	public int FontSize { get { return label.fontSize; } set { label.fontSize = value; } }
	public Color labelColor { get { return label.color; } set { label.color = value; } }

	/// <summary>
	/// bold only ever sets Bold, so calling again with false leaves the style as it was.
	/// </summary>
	public void setText (string text, bool bold = false)
	{
		label.text = text;
		if (bold)
			label.fontStyle = FontStyle.Bold;
	}

	public string getText ()
	{
		return label.text;
	}

	public void effectStyle (UILabel.Effect effect, Color color)
	{
		label.effectStyle = effect;
		label.effectColor = color;
	}

	/// <summary>
	/// The label sits one depth above the sprite: d = 5 gives the sprite depth 5 and the label
	/// depth 6, so the text draws over the background.
	/// </summary>
	public void setDepth (int d)
	{
		bg.depth = d;
		label.depth = d + 1;
	}

	public void setSize (int w, int h)
	{
		bg.SetDimensions (w, h);
		box.size = new Vector3 (w, h, 0);
	}

	public void setLocation (float x, float y, float z = 0)
	{
		transform.localPosition = new Vector3 (x, y, z);
	}

	public void setColliderCenter (float x, float y, float z = 0)
	{
		box.center = new Vector3 (x, y, z);
	}

	public void setColliderSize (float w, float h)
	{
		box.size = new Vector3 (w, h, 0);
	}

	public void updateLabelZ (float z)
	{
		Vector3 p = label.transform.localPosition;
		label.transform.localPosition = new Vector3 (p.x, p.y, z);
	}

	public void ResetLablePos (Vector3 pos)
	{
		label.transform.localPosition = pos;
	}

	/// <summary>Held-down repeat clicks need a held finger, which the host does not have: nothing repeats.</summary>
	public void StopContinueClick ()
	{
	}

	/// <summary>
	/// This only tints the sprite, and the button stays clickable, unlike with enable = false.
	/// </summary>
	public void SetBtnGray (bool gray)
	{
		bg.color = gray ? Color.gray : Color.white;
	}
}

namespace AssemblyCSharp
{
	/// <summary>A button drawn from a module atlas, with a sprite for normal and one for disabled.</summary>
	public class CustomInlayButton : Button
	{
		public string normalSprite, disabledSprite;
		public bool needBold = true;

		public int depth { get { return bg.depth; } set { setDepth (value); } }
		public int fontSize { get { return label.fontSize; } set { label.fontSize = value; } }

		/// <summary>
		/// If on is true, or no disabledSprite is set, normalSprite is shown; only on = false with
		/// a disabledSprite set swaps in disabledSprite. The enable call also switches the collider
		/// on or off.
		/// </summary>
		public void setEnable (bool on)
		{
			enable = on;
			bg.spriteName = on || string.IsNullOrEmpty (disabledSprite) ? normalSprite : disabledSprite;
		}

		public void setTextEffect (UILabel.Effect effect)
		{
			label.effectStyle = effect;
		}

		public void setTextlabelColor (Color c)
		{
			label.color = c;
		}

		public void setTextlabelPosition (Vector3 pos)
		{
			label.transform.localPosition = pos;
		}

		public void SetAlpha (float a)
		{
			bg.alpha = a;
		}

		public void SetBoxCenter (float x, float y)
		{
			box.center = new Vector3 (x, y, 0);
		}

		public void SetBoxSize (Vector3 size)
		{
			box.size = size;
		}

		public void dispose ()
		{
			Destroy (gameObject);
		}
	}
}

/// <summary>A button whose background is one image of a module atlas, given by its path.</summary>
public class AtlasButton : Button
{
	public void SetDepth (int d)
	{
		setDepth (d);
	}

	/// <summary>Lets go of the atlas image.</summary>
	public void Clean ()
	{
		bg.atlas = null;
	}
}

/// <summary>A box with a label; a click flips Selected and reports the new state.</summary>
public class CheckBox : MonoBehaviour
{
	public delegate void StateChange (bool state);

	public StateChange onStateChange;
	public UIEventListener.VoidDelegate onClick;
	public UISprite box;
	public UILabel label;
	private bool selected;

	/// <summary>UICreate builds the parts at once: under an inactive parent the engine calls Awake only later.</summary>
	public void Awake ()
	{
		// The guard makes a later Awake, which the engine runs once the object is active, return
		// without adding duplicate parts.
		if (box != null)
			return;
		box = NGUITools.AddWidget<UISprite> (gameObject);
		box.atlas = MyUISettings.atlas;
		box.spriteName = "checkbox";
		label = NGUITools.AddWidget<UILabel> (gameObject);
		label.transform.localPosition = new Vector3 (20, 0, 0);
		// Only a 30 by 30 square around the origin takes clicks, and the label starts at x = 20.
		gameObject.AddComponent<BoxCollider> ().size = new Vector3 (30, 30, 0);
	}

	/// <summary>
	/// The flip and the sprite change come first, then onStateChange with the new value, then
	/// onClick. Starting from false, both callbacks already see Selected as true.
	/// </summary>
	void OnClick ()
	{
		Selected = !selected;
		if (onStateChange != null)
			onStateChange (selected);
		if (onClick != null)
			onClick (gameObject);
	}

	public bool Selected {
		get { return selected; }
		// Setting Selected in code changes the sprite but raises neither callback.
		set { selected = value; box.spriteName = value ? "checkbox_selected" : "checkbox"; }
	}

	public int fontSize { get { return label.fontSize; } set { label.fontSize = value; } }

	public void setText (string text)
	{
		label.text = text;
	}

	public void setLabelEffect (UILabel.Effect effect)
	{
		label.effectStyle = effect;
	}

	public void setLocation (float x, float y, float z = 0)
	{
		transform.localPosition = new Vector3 (x, y, z);
	}
}

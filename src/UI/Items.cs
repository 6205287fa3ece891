/*
 * Builds small UI pieces, each on its own GameObject: item cells, money amounts, progress bars,
 * number inputs and a player preview holder. ToolImage creates its icon, count label and collider
 * in Awake, and the Value setter fills them from a ToolVO. ProgressBar and NumTextInput keep their
 * raw value, so a later setMax re-applies it under the new limit. RotationPlayer keeps only the
 * last data it was asked to preview in model.
 */
using System;
using UnityEngine;

/// <summary>An item's icon in its grid cell with a count; a click runs onClick.</summary>
public class ToolImage : MonoBehaviour
{
	public UIEventListener.VoidDelegate onClick;
	public int cellType;
	public bool can_click = true, showItemCount = true, isCountLabelShow = true, isBgImageShow = true, showBind, ShowSingleGrid = true, usePackSize = true;
	public UIAtlasSimpleBg icon;
	public UILabel countLabel;
	private BoxCollider box;
	private ToolVO mValue;

	/// <summary>
	/// icon, countLabel and box exist only from here on, so Value, setSize and the depth setters
	/// must not run before Awake.
	/// </summary>
	void Awake ()
	{
		icon = NGUITools.AddWidget<UIAtlasSimpleBg> (gameObject);
		countLabel = NGUITools.AddWidget<UILabel> (gameObject);
		box = gameObject.AddComponent<BoxCollider> ();
	}

	/// <summary>The item: its icon, and its count when above one.</summary>
	public ToolVO Value {
		get { return mValue; }
		set {
			mValue = value;
			// A null item clears the icon: Url "" sets spriteName to "" and leaves the object's
			// name unchanged.
			icon.Url = value == null ? "" : value.url;
			// A count shows only for a non-null item with both flags on and more than one unit:
			// counts 1 gives "", counts 5 gives "5".
			countLabel.text = value != null && showItemCount && isCountLabelShow && value.counts > 1 ? value.counts.ToString () : "";
		}
	}

	/// <summary>
	/// Tints only the icon; the count label keeps its own color.
	/// </summary>
	public Color color { get { return icon.color; } set { icon.color = value; } }

	/// <summary>
	/// NGUI sends OnClick to the object whose collider was hit, which is the box added in Awake;
	/// the handler receives this cell's GameObject.
	/// </summary>
	public void OnClick ()
	{
		if (onClick != null)
			onClick (gameObject);
	}

	public void setSize (int w, int h)
	{
		icon.SetDimensions (w, h);
		// Keeps the clickable area the same as the drawn icon.
		box.size = new Vector3 (w, h, 0);
	}

	/// <summary>
	/// A later setSize resets the size again but keeps this center.
	/// </summary>
	public void setBoxColliderPro (Vector3 center, Vector3 size)
	{
		box.center = center;
		box.size = size;
	}

	public void setPackImageDepth (int d)
	{
		icon.depth = d;
		// One above the icon, so the count draws over it.
		countLabel.depth = d + 1;
	}

	public void setDepth (int d)
	{
		setPackImageDepth (d);
	}

	public void setLocation (float x, float y, float z = 0)
	{
		transform.localPosition = new Vector3 (x, y, z);
	}

	/// <summary>Lets go of the icon's atlas.</summary>
	public void Clean ()
	{
		icon.Clean ();
	}
}

public class EquipImage : ToolImage
{
}

/// <summary>An item icon that can be locked against clicks.</summary>
public class LockImage : ToolImage
{
	public bool enable = true;
}

/// <summary>A money icon (sprite money_TYPE) with an amount.</summary>
public class MoneyLabel : MonoBehaviour
{
	public UISprite icon;
	public UILabel label;

	public void init (int moneyType)
	{
		icon = UICreate.createMoneyIcon (gameObject, moneyType, 0, 0);
		label = UICreate.createLabel (gameObject, "", 20, 12, 100, 30, 20);
	}

	public void setText (string text)
	{
		label.text = text;
	}

	public void setDepth (int d)
	{
		icon.depth = d;
		label.depth = d;
	}
}

/// <summary>A bar filled by value / max, with a text over it.</summary>
public class ProgressBar : MonoBehaviour
{
	public UISprite bg, bar;
	public UILabel label;
	public int showLeftRight;
	/// <summary>
	/// max starts at 1, so a value set before setMax is used directly as the fill fraction; value
	/// is kept so setMax can refill.
	/// </summary>
	private float max = 1, value;

	void Awake ()
	{
		bg = UICreate.createUISprite (gameObject, "ProgressBarBg");
		bar = UICreate.createUISprite (gameObject, "ProgressBar");
		bar.type = UIBasicSprite.Type.Filled;
		bar.fillDirection = UIBasicSprite.FillDirection.Horizontal;
		label = UICreate.createLabel (gameObject, "", 0, 0, 100, 30, 20);
	}

	public string styleName { get { return bar.spriteName; } set { bar.spriteName = value; } }

	public void setMax (float m)
	{
		max = m;
		// Re-applies the stored value under the new max: value 30 then setMax(60) gives a fill of
		// 0.5.
		setValue (value);
	}

	public void setValue (float v)
	{
		value = v;
		// Clamp01 keeps the fill within 0..1: v 150 with max 100 fills 1. A max of 0 or below
		// gives an empty bar instead of a division.
		bar.fillAmount = max > 0 ? Mathf.Clamp01 (v / max) : 0;
	}

	public void setText (string text)
	{
		label.text = text;
	}

	public void setSize (int w, int h)
	{
		bg.SetDimensions (w, h);
		bar.SetDimensions (w, h);
	}

	public void setDepth (int d)
	{
		bg.depth = d;
		bar.depth = d + 1;
		label.depth = d + 2;
	}

	public void setLocation (float x, float y, float z = 0)
	{
		transform.localPosition = new Vector3 (x, y, z);
	}
}

namespace AssemblyCSharp
{
	/// <summary>A number field: text is its value, kept within 0..max; onChange runs on each change.</summary>
	public class NumTextInput : MonoBehaviour
	{
		public Action onChange;
		public UILabel label;
		/// <summary>
		/// With max at int.MaxValue, only the lower bound of 0 applies until setMax is called.
		/// </summary>
		private int value, max = int.MaxValue;

		void Awake ()
		{
			label = UICreate.createLabel (gameObject, "0", 0, 0, 100, 30, 20);
			gameObject.AddComponent<BoxCollider> ();
		}

		public int text {
			get { return value; }
			set {
				// The setter's value parameter hides the field, hence this.value. With max 10,
				// setting 25 stores 10 and setting -3 stores 0.
				this.value = Mathf.Clamp (value, 0, max);
				label.text = this.value.ToString ();
				// Runs on every set, even when the clamped value did not change.
				if (onChange != null)
					onChange ();
			}
		}

		public int _depth { get { return label.depth; } set { label.depth = value; } }

		public void setMax (int m)
		{
			max = m;
			// Re-clamps the current value and fires onChange: value 8 then setMax(5) leaves 5.
			text = value;
		}
	}
}

/// <summary>A player model shown in the UI: it holds what it is asked to show; nothing is drawn.</summary>
public class RotationPlayer
{
	public GameObject go;
	public object data, model;

	public RotationPlayer (GameObject parent, string name = "", object data = null, object a = null, object b = null)
	{
		go = UICreate.createGameObject (parent, 0, 0, 0);
		go.name = "RotationPlayer";
		// setColliderCenter fetches this collider, so it must be added here.
		go.AddComponent<BoxCollider> ();
		this.data = data;
	}

	public void setLocation (float x, float y, float z)
	{
		go.transform.localPosition = new Vector3 (x, y, z);
	}

	public void setColliderCenter (float x, float y, float z)
	{
		go.GetComponent<BoxCollider> ().center = new Vector3 (x, y, z);
	}

	public void changeBody ()
	{
		// model holds whatever the last changeBody or preview call gave it.
		model = data;
	}

	public void previewBody (object equips)
	{
		model = equips;
	}

	public void previewSpoor (int id)
	{
		model = id;
	}

	public void previewMasterpiece (object mp)
	{
		model = mp;
	}

	public void destroy ()
	{
		UnityEngine.Object.Destroy (go);
	}
}

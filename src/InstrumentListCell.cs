/*
 * List cell that shows one property range. setData reads type, isAttack, lowper and upper from a
 * Hashtable and joins the type text, the attack or defence text, and "low-up" into a single label.
 */
using System;
using System.Collections;
using UnityEngine;
using Proto;

public class InstrumentListCell : DragListCell
{
	private UILabel lblProperty;

	public InstrumentListCell ()
	{
		
	}
	public override void clean ()
	{
		base.clean();
	}
	
	protected override void createChildren()
	{
		// Scale is reset before the base class builds its children.
		transform.localScale = Vector3.one;
		base.createChildren ();
		lblProperty = UICreate.createLabel (gameObject, "", 0, 0, 100, 30, 20);
		lblProperty.effectStyle = UILabel.Effect.None;
		lblProperty.depth = 1;
	}
	
	protected override void setData(object obj)
	{
		Hashtable hash = obj as Hashtable;
		int type = Convert.ToInt32 (hash ["type"]);
		bool isAttack = Convert.ToBoolean (hash ["isAttack"]);
		// Values are read as Int64 and held as double, so whole values print without a fraction;
		// for example, 10 and 25 give "...10-25".
		double lowper = Convert.ToInt64 (hash ["lowper"]);
		double upper = Convert.ToInt64 (hash ["upper"]);
		
		string typeStr = InstrumentUtil.getTypeStr (type);
		string attackStr = getAttackStr (isAttack);
		lblProperty.text = typeStr+attackStr+lowper+"-"+upper;
	}
	
	private string getAttackStr(bool isAttack)
	{
		string text = "";
		if (isAttack)
			text = LanUtil.getValue(112024);
		else
			text = LanUtil.getValue(112025);
		return text;
	}
}

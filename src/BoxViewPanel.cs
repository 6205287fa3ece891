/*
 * Shows a rotating player avatar over two background sprites. Start creates the avatar and sprites
 * once, and SetData replaces the previewed equipment.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class BoxViewPanel : MonoBehaviour
{
	private RotationPlayer avatar = null;
	private UISprite leftBg;
	private UISprite playerBg;

	void Start()
	{
		if (avatar == null) {
			avatar = new RotationPlayer (this.gameObject, "", null, null, null);
			// Characters with career 3 are placed 10 units lower (y -440 instead of -430).
			avatar.setLocation (230, PlayerData.getInstance ().data.career == 3 ? -440 : -430, -250);
			avatar.setColliderCenter (0, 110f, 0);
			avatar.changeBody ();
		}
		if(leftBg == null) {
			leftBg = UICreate.createUISprite(this.gameObject, "defaultBaseboard1", 223, -331, null, null, 0);
			leftBg.SetDimensions(382, 468);
		}
		if(playerBg == null) {
			playerBg = UICreate.createUISprite(this.gameObject, "playerBg", 238, -304, null, null, 0);
			playerBg.depth = 1;
		}
	}

	/// <summary>
	/// Needs Start to have run first, since avatar is only created there. The data must be a
	/// Dictionary&lt;int, EquipVO&gt;, otherwise the "as" cast passes null.
	/// </summary>
	public void SetData(object data){
		avatar.previewBody (data as Dictionary<int,EquipVO>);
	}
}

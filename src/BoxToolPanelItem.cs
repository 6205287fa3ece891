/*
 * Builds one selectable fashion cell for a drag list: a background, an item icon, a name label, a
 * choose button and an "owned" badge. setData turns a FashionBoxVO into a ToolVO through
 * PackListUtil, and the icon, name and click handlers all read that ToolVO. Choosing runs one or
 * two confirmation alerts. When the last one is accepted, the cell sends "sChooseFashion" and
 * closes FashionBoxWindow. Clicking the cell previews the fashion, and clicking the icon opens
 * item details.
 */
using System;
using UnityEngine;
using System.Collections;
using cmd;
using AssemblyCSharp;

public class BoxToolPanelItem : DragListCell
{
	private FashionBoxVO fashionBoxVO;
	private EquipImage equipImage;
	private UILabel equipNameLabel;
	private ToolVO toolVO;
	private UISprite fashionBgImage;
	private UISprite pinarelloBg;
	private CustomInlayButton btnChoose;
	/// <summary>
	/// Each widget is built only while its field is null, so calling this more than once adds no
	/// duplicate children. onClick is assigned before the base call runs.
	/// </summary>
	protected override void createChildren ()
	{
		base.onClick = BtnClick;
		base.createChildren ();

		if (fashionBgImage == null) {
			fashionBgImage = UICreate.createUISprite(this.gameObject, "defaultBaseboard3", 88, -55, null, null, 0);
			fashionBgImage.type = UISprite.Type.Sliced;
			fashionBgImage.SetDimensions(170, 178);
		}
		if (equipImage == null) {
			GameObject gameObj = new GameObject();
			equipImage = gameObj.AddComponent<EquipImage>();
			gameObj.name = "equipImage";
			gameObj.layer = this.gameObject.layer;
			gameObj.transform.parent = this.gameObject.transform;
			equipImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
			equipImage.setPackImageDepth(2);
			equipImage.setLocation(85f, -50f,-1f);
			equipImage.showItemCount = false;
			equipImage.cellType = CellType.FASHION;
			equipImage.can_click = false;
			equipImage.onClick = ItemClick; 
		}
		if (equipNameLabel == null) {
			equipNameLabel = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30, 20);
			equipNameLabel.depth = NGUITools.CalculateNextDepth(this.gameObject);
			equipNameLabel.name = "equipNameLabel";
			equipNameLabel.pivot = UIWidget.Pivot.Center;
			equipNameLabel.alignment = NGUIText.Alignment.Center;
			equipNameLabel.effectStyle = UILabel.Effect.Outline;
			equipNameLabel.transform.localPosition = new Vector3(85,10,0);
		}
		if(btnChoose == null)
		{
			btnChoose = UICreate.createCustomInlayButton(this.gameObject,"batchAdd","batchAdd","click_Mask","", 85, -113, ChooseBtn,"mall",false);
			btnChoose.setText("选择", true);
			btnChoose.setSize(90, 35);
			btnChoose.setTextlabelPosition(Vector3.zero);
			btnChoose.setTextlabelColor(Color.white);
			btnChoose.setDepth(3);
		}
		if (pinarelloBg == null) {
			// The owned badge starts hidden, and setData shows it per item.
			pinarelloBg = UICreate.createUISprite(this.gameObject, "alreadyHave", 120, -65, null, null, 0);
			pinarelloBg.MakePixelPerfect ();
			pinarelloBg.transform.localPosition = new Vector3 (111, -73);
			pinarelloBg.depth = 10;
			pinarelloBg.gameObject.SetActive (false);
		}
	}
	
	/// <summary>
	/// Works only after createChildren, because it uses pinarelloBg, equipImage and equipNameLabel
	/// without null checks.
	/// </summary>
	protected override void setData(object data)
	{
		base.setData(data);
		fashionBoxVO = data as FashionBoxVO;
		// The badge is shown only when isOwner is exactly 1, and any other value hides it.
		pinarelloBg.gameObject.SetActive (fashionBoxVO.isOwner == 1 ? true : false);
		// Builds a minimal pack update with intensity level 0 and a FashionVo whose part comes
		// from FashionBoxDataControl.fashionIndex. This lets the shared pack converter produce a
		// displayable ToolVO for the fashion id.
		PackUpdateVO updataVo = new PackUpdateVO(0,0,null,0,0);
		updataVo.id = fashionBoxVO.fashionId.ToString();
		PackEquipUpdateVO packEquipUpdateVO = new PackEquipUpdateVO();
		packEquipUpdateVO.intensity_level = 0;
		FashionVo fvo = new FashionVo();
		fvo.show = true;
		fvo.part=FashionBoxDataControl.Instance.fashionIndex;
		packEquipUpdateVO.fashionVo = fvo;
		updataVo.equipData = packEquipUpdateVO;
		toolVO = PackListUtil.getInstance().getVoByPackUpdateVO(updataVo) as ToolVO;
		equipImage.Value = toolVO;
		equipNameLabel.text = ToolUtil.getItemNameWithColor(toolVO.id);
	}

	/// <summary>
	/// An owned fashion (isOwner == 1) first gets an extra alert whose confirm callback is
	/// ChooseItem, so there are two confirmations. Otherwise it goes straight to the final one.
	/// </summary>
	private void ChooseBtn(GameObject go)
	{
		if (fashionBoxVO.isOwner == 1) {
			MyAlert.getInstance().showWindow("已经激活了相同的时装，确定获取该时装吗？", ChooseItem ,"",null,0,false,24,400,250,null);
		} else {
			ChooseItem();
		}
	}

	private void ChooseItem()
	{
		StartCoroutine(ClickOkItem());
	}

	/// <summary>
	/// Waits 0.3 seconds before opening the final confirmation alert. On confirm it sends the
	/// numeric form of toolVO.id and destroys the fashion box window.
	/// </summary>
	private IEnumerator ClickOkItem()
	{
		yield return new WaitForSeconds (0.3f);
		MyAlert.getInstance().showWindow("确认选择这件时装吗？",() =>{
			// Convert.ToInt32 throws if the id string is not a valid integer.
			AppFacade.getInstance().SendNotification("sChooseFashion",Convert.ToInt32(toolVO.id));
			FashionBoxWindow.Instance.destroy();
		},"",null,0,false,24,400,250,null);
	}

	/// <summary>
	/// Sends the whole ToolVO for preview and highlights this cell's background through
	/// FashionBoxUtil.
	/// </summary>
	private void BtnClick(GameObject go)
	{
		AppFacade.getInstance().SendNotification("sShowFashion",toolVO);
		FashionBoxUtil.Instance.ShowLightBg (this.gameObject,true,0);
	}

	private void ItemClick(GameObject go)
	{
		ItemDetailUtil.openDetail(PackPanelType.XINGZUO_MENGAO_EQUIP,toolVO);
	}
}

using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Proto;

/// <summary>An outfit the box offers; isOwner 1 when the player has it already.</summary>
public class FashionBoxVO
{
	public int fashionId, isOwner;
}

/// <summary>The box being opened: the outfits it offers and the body part they are for.</summary>
public class FashionBoxDataControl
{
	public static readonly FashionBoxDataControl Instance = new FashionBoxDataControl();
	public int fashionIndex;
	public List<object> list = new List<object>();
}

/// <summary>The highlight behind the outfit being previewed: one sprite, moved onto the cell.</summary>
public class FashionBoxUtil
{
	public static readonly FashionBoxUtil Instance = new FashionBoxUtil();
	private UISprite light;

	public void ShowLightBg(GameObject cell, bool show, int depth)
	{
		if (light == null)
		{
			light = UICreate.createUISprite(cell, "lightBg", 88, -55);
			light.name = "lightBg";
		}
		light.transform.parent = cell.transform;
		light.depth = depth;
		light.gameObject.SetActive(show);
	}
}

/// <summary>An item update as the pack sends it: where it is, which item, how many, bound.</summary>
public class PackUpdateVO
{
	public int packType, index, counts, bind;
	public string id;
	public PackEquipUpdateVO equipData;

	public PackUpdateVO(int packType, int index, string id, int counts, int bind)
	{
		this.packType = packType;
		this.index = index;
		this.id = id;
		this.counts = counts;
		this.bind = bind;
	}
}

public class PackEquipUpdateVO
{
	public int intensity_level;
	public FashionVo fashionVo;
}

/// <summary>An outfit's look: shown or not, and its body part.</summary>
public class FashionVo
{
	public bool show;
	public int part;
}

/// <summary>The fashion box: the push 81404001 opens it with its outfits; "sShowFashion" previews one, "sChooseFashion" takes one (11404002).</summary>
public class FashionBoxProxy : Proxy
{
	public new const string NAME = "FashionBoxProxy";
	private IConnection con;

	public FashionBoxProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("81404001", aOpenFashionBox);
	}

	public void sChooseFashion(int id)
	{
		con.sendMsg(new Proto11404002 { fashion_id = id });
	}

	private void aOpenFashionBox(object evt)
	{
		Proto81404001 msg = MsgUtil.read<Proto81404001>(evt);
		if (msg == null)
			return;
		FashionBoxDataControl.Instance.fashionIndex = msg.fashion_index;
		FashionBoxDataControl.Instance.list = msg.fashion_list.ConvertAll<object>(f => new FashionBoxVO { fashionId = f.fashion_id, isOwner = f.is_owner });
		SendNotification(CommandName.MENU_OPEN, new ModuleParam("FashionBoxWindow"));
	}
}

public class FashionBoxCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		if (notification.Name == "sChooseFashion")
			(Facade.RetrieveProxy(FashionBoxProxy.NAME) as FashionBoxProxy).sChooseFashion((int)notification.Body);
		else if (FashionBoxWindow.Instance != null)
			FashionBoxWindow.Instance.ShowFashion(notification.Body as EquipVO);
	}
}

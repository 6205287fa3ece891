using PureMVC.Patterns;
using Proto;

/// <summary>
/// Sends the mount requests MountCommand routes (114002xx; the panel's money 11400152). The mount
/// window, which would show the replies, is another part of the program.
/// </summary>
public class MountProxy : Proxy
{
	public new const string NAME = "MountProxy";
	private IConnection con;

	public MountProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
	}

	internal void sMountInfo() { con.sendMsg(new BaseCmd(11400201)); }

	internal void sSitonMount() { con.sendMsg(new BaseCmd(11400202)); }

	internal void sGetoffMount() { con.sendMsg(new BaseCmd(11400203)); }

	internal void sChooseMount(int id) { con.sendMsg(new Proto11400204 { mount_id = id }); }

	internal void sMountEvolution(int type) { con.sendMsg(new Proto11400205 { type = type }); }

	internal void sPanelMoney(Proto11400152 msg) { con.sendMsg(msg); }

	internal void sGetMountIllusionInfo() { con.sendMsg(new BaseCmd(11400206)); }

	internal void sSelectMountIllusion(int id) { con.sendMsg(new Proto11400207 { illusion_id = id }); }

	internal void sRelieveMountIllusion() { con.sendMsg(new BaseCmd(11400208)); }
}

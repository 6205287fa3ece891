/*
 * Registers one listener per reply code so that each of 50100081 to 50100084, and the 80100081
 * push, is passed to MsgUtil.reply with its proto type and notification name. Requests go out on
 * the "default" connection: the list and the record list as bare BaseCmd codes, detail and claim
 * with the packet id, and closing with the shield-tip flag.
 */
using PureMVC.Patterns;
using Proto;

/// <summary>Red envelopes: sends the 101000xx requests and turns the 501000xx replies and the 80100081 push into notifications.</summary>
public class RedEnvelopeProxy : Proxy
{
	public new const string NAME = "RedEnvelopeProxy";
	private IConnection con;

	public RedEnvelopeProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("50100081", bc => MsgUtil.reply<Proto50100081>(bc, "rOpenRedEnvelope"));
		MsgUtil.addEventListener("50100082", bc => MsgUtil.reply<Proto50100082>(bc, "rRedEnvelopeDetail"));
		MsgUtil.addEventListener("50100083", bc => MsgUtil.reply<Proto50100083>(bc, "rOpenRedEnvelopeRecord"));
		MsgUtil.addEventListener("50100084", bc => MsgUtil.reply<Proto50100084>(bc, "rNatchRedEnvelope"));
		MsgUtil.addEventListener("80100081", bc => MsgUtil.reply<Proto80100081>(bc, "rRedEnvelopeStateChange"));
	}

	public void sOpenRedEnvelopeWindow()
	{
		con.sendMsg(new BaseCmd(10100081));
	}

	public void sRedEnvelopeDetail(int id)
	{
		con.sendMsg(new Proto10100082 { red_packet_id = id });
	}

	public void sOpenRedEnvelopeRecordWindow()
	{
		con.sendMsg(new BaseCmd(10100083));
	}

	/// <summary>
	/// The claim request; its reply arrives as rNatchRedEnvelope.
	/// </summary>
	public void sNatchRedEnvelope(int id)
	{
		con.sendMsg(new Proto10100084 { red_packet_id = id });
	}

	public void sCloseRedEnvelopeWindow(bool shieldTip)
	{
		con.sendMsg(new Proto10100085 { shield_tip = shieldTip });
	}
}

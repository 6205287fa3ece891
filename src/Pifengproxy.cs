using UnityEngine;
using System.Collections;
using Proto;
using AssemblyCSharp;
/// <summary>
/// 神装:披风
/// </summary>
public class PifengProxy : PureMVC.Patterns.Proxy {
	
	/// <summary>
	/// NAME hides the base proxy name and is used to register and fetch this proxy.
	/// </summary>
	public new static string NAME = "CloakProxy";
	
	private IConnection con;

	/// <summary>
	/// Response listeners are registered once when the proxy is built. Request ids are 114017xx and
	/// their replies are 514017xx with the same last digits.
	/// </summary>
	public PifengProxy() : base (NAME) {
		con = ConnectionManager.getConnection ("default");
		MsgUtil.addEventListener ("51401720", rPiFengInfo);
		MsgUtil.addEventListener ("51401721", rUpgradePiFeng);
		MsgUtil.addEventListener ("51401723", rWearPiFeng);
		MsgUtil.addEventListener ("51401722", rUpgradePiFengCorving);
	}

	/// <summary>
	/// 请求披风面板
	/// </summary>
	internal void sPiFengInfo() {
		BaseCmd cmd = new BaseCmd (11401720);
		con.sendMsg (cmd);
		}
		/// <summary>
		/// 请求升级披风经验
		/// </summary>
		/// <param name="body">Body.</param>
		internal void sUpgradePiFeng(object body) {
		Hashtable hash = body as Hashtable;
		Proto11401721 cmd = new Proto11401721 ();
		// The server expects auto-buy as 1 or 0, not as a bool.
		cmd.auto_buy = (bool)hash["auto_buy"] ? 1 : 0;
		con.sendMsg (cmd);
	}
	/// <summary>
	/// 请求穿戴披风
	/// </summary>
	/// <param name="body">Body.</param>
	internal void sWearPiFeng(object body) {
		Hashtable hash=body as Hashtable;
		Proto11401723 cmd = new Proto11401723();
		// A shape of 0 takes the cloak off, as sent by PiFengModel.wear.
		cmd.shape = (int) hash["shape"];
		con.sendMsg (cmd);
		}

		/// <summary>
		/// 刻印
		/// </summary>
		/// <param name="value">Body.</param>
		internal void sUpgradePiFengCorving(object value) {
		Proto11401722 cmd = new Proto11401722 ();
		Hashtable body = value as Hashtable;
		cmd.pkg_index = (int)body ["pkg_index"];
		cmd.hole_index = (int)body ["hole_index"];
		cmd.type = (int)body ["type"];
		con.sendMsg (cmd);
		}
		/// <summary>
		///  处理 请求披风面板
		/// </summary>
		/// <param name="bc">Bc.</param>
		void rPiFengInfo(object bc) {
			// Replies with an error code are dropped silently, and no notification goes out.
			if(((ByteCode)bc).getErrorCode() != 0)return;
			Proto51401720 proto = MsgUtil.unSerialize((bc as ByteCode).getBody(),typeof(Proto51401720)) as Proto51401720;
			AppFacade.getInstance().SendNotification("rPiFengInfo",proto);
			// The open window sets currAct from each reply (above); with no window open only the
			// first reply sets it here.
			if(PiFengWindow.currAct == null){
			PiFengWindow.currAct = new ProtoFairyAct(){id = proto.shape,lvl = proto.lvl,process = proto.degree};
			}
		}
		/// <summary>
		/// 请求升级披风经验
		/// </summary>
		/// <param name="bc">Body.</param>
		private void rUpgradePiFeng(object bc) {
			if(((ByteCode)bc).getErrorCode() != 0)
				return;
			Proto51401721 proto = MsgUtil.unSerialize((bc as ByteCode).getBody(),typeof(Proto51401721)) as Proto51401721;
			AppFacade.getInstance().SendNotification("rUpgradePiFeng",proto);

		}
		/// <summary>
		/// 请求穿戴披风
		/// </summary>
		/// <param name="bc">Bc.</param>
		private void rWearPiFeng(object bc) {
			if(((ByteCode)bc).getErrorCode() != 0)
				return;
		Proto51401723 proto = MsgUtil.unSerialize((bc as ByteCode).getBody(),typeof(Proto51401723)) as Proto51401723;
			AppFacade.getInstance().SendNotification("rWearPiFeng",proto.shape);
		}
		/// <summary>
		/// 请求刻印
		/// </summary>
		/// <param name="bc">Bc.</param>
		private void rUpgradePiFengCorving(object bc) {
			if(((ByteCode)bc).getErrorCode() != 0)
			return;
		Proto51401722 proto = MsgUtil.unSerialize((bc as ByteCode).getBody(),typeof(Proto51401722)) as Proto51401722;
		AppFacade.getInstance().SendNotification("rPifengCarving",proto);
		}
		}

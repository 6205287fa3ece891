/*
 * Listens for three server messages and sends the player's answer back over the "default"
 * connection. Message 80100109 fills a RecomFriendVO and opens RecomFriendWindow, unless the
 * newbie icon window is showing. Message 50100158 sends "menuOpen" for the window again, with -1
 * as its first argument. Message 80100110 stores the requester in FriendAlert.vo and asks for a
 * removable friend icon. Each handler does nothing when the error code is not 0.
 */
using PureMVC.Patterns;
using Proto;

namespace AssemblyCSharp
{
	public class RecomFriendVO
	{
		public string name;
		public long id;
		public long career;
		public int level;
		public RecomFriendVO()
		{

		}
	}

	public class RecomFriendProxy:Proxy
	{
		public static  new string NAME="RecomFriendProxy";
		private IConnection con;
		public RecomFriendProxy():base(NAME)
		{
			con = ConnectionManager.getConnection("default");
			// The listeners are registered in the constructor, so each instance adds its own
			// handlers.
			MsgUtil.addEventListener("80100109",openRecomFriendWindow);
			MsgUtil.addEventListener("50100158",rRecomFriendResult);
			MsgUtil.addEventListener("80100110",rAskForFriend);
		}
		private void openRecomFriendWindow(object evt)
		{
			if (((ByteCode)evt).getErrorCode ()==0)
			{
				Proto80100109 item=MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto80100109)) as Proto80100109;
				RecomFriendVO vo=new RecomFriendVO();
				vo.id=item.role_id;
				vo.career=item.icon_id;
				vo.name=item.name;
				if (!NewBieOpenIconWindow.isShow)
				{
					// The VO is placed in a static field before "menuOpen" is sent.
					RecomFriendWindow.vo=vo;
					AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("RecomFriendWindow",0,0));
				}
			}
		}
		
		private void rRecomFriendResult(object evt)
		{
			if (((ByteCode)evt).getErrorCode ()==0)
			{
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("RecomFriendWindow",-1,0));
			}
			
		}
		public void sendRecomFriendResult (Proto.Proto10100158 res)
		{
			// Only type and gold_cast are copied into a new message before it is sent.
			Proto.Proto10100158 result=new Proto.Proto10100158();
			result.type=res.type;
			result.gold_cast=res.gold_cast;
			con.sendMsg<Proto10100158>(result);
		}
		
		private void rAskForFriend(object evt)
		{
			if (((ByteCode)evt).getErrorCode() == 0)
			{
				Proto.Proto80100110 item=MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto80100110)) as Proto.Proto80100110;
				IconVo icon=new IconVo();
				icon.type=IconPanel.ICON_FRIEND;
				icon.isRemove=true;
				icon.data=item.name;
				FriendAlert.vo=new RecomFriendVO(){career=item.icon_id,id=item.role_id,name=item.name,level=item.level};
				AppFacade.getInstance().SendNotification("sShowIcon",icon);
			}
		}
	}
}

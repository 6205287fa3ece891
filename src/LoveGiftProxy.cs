/*
 * Sends love-gift requests over the "default" connection and turns server replies into
 * notifications. The constructor subscribes both reply handlers by message id, so replies only
 * arrive once the proxy exists. Each handler drops a reply that carries a nonzero error code;
 * otherwise it unserializes the body into its proto type and sends a notification.
 */
using PureMVC.Patterns;
using AssemblyCSharp;

using Proto;


   public class LoveGiftProxy : Proxy
    {
        public static new string  NAME = "LoveGiftProxy";
        private IConnection con;
        public LoveGiftProxy() : base (NAME)
        {
            con = ConnectionManager.getConnection("default");
            MsgUtil.addEventListener(51401806.ToString(), rLoveGiftInfo);
            MsgUtil.addEventListener(81401805.ToString(),aShowLoveGift);
        }


        /**领取红包 */
        internal void sDrawLoveGift()
        {
            BaseCmd req = new BaseCmd(11401807);
            this.con.sendMsg(req);
        }

        /// <summary>
        /// 请求红包信息
        /// </summary>
        internal void sLoveGiftInfo()
        {
            BaseCmd req = new BaseCmd(11401806);
            this.con.sendMsg(req);
        }


        private void rLoveGiftInfo(object evt)
        {
            // A failed reply sends no notification, so the window keeps whatever it showed before.
            if (((ByteCode)evt).getErrorCode() != 0) return;
            Proto51401806 proto = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto51401806)) as Proto51401806;

            SendNotification("rLoveGiftInfo", proto);
        }

        private void aShowLoveGift(object evt)
        {
            if (((ByteCode)evt).getErrorCode() != 0) return;
            Proto81401805 proto = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto81401805)) as Proto81401805;
            // The body is reduced to a bool, which is true only when show equals exactly 1.
            SendNotification("aShowLoveGiftIcon", proto.show==1);
        }

        

    }

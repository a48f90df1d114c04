// Stand-in for the game's server: the tips it sends the client (a string-table notice, NetManager.OnNotify).
namespace ServerStandIn
{
    public static class Notice
    {
        /// <summary>The client's "Not enough gems." (UILotteryTip's own tip for a draw short of gems).</summary>
        public const int NoGems = 92134;
        /// <summary>The client's "Your bag is full" (DataManager.ShowPlayerPackageFull's text).</summary>
        public const int BagFull = 500123;

        /// <summary>Shows the client's text of that id: _System in the middle of the screen (UINormalTip),
        /// ENOTICE_TALKBOX in a message window (UI_Message), its %s filled from args (split at U+3000). 21/1 type 172.</summary>
        public static void Tip(Client c, int stringId, TIPS_TYPE type, string args = "")
        {
            MSGS2C_STRINGTABLEFORMATNOTIFY m = new MSGS2C_STRINGTABLEFORMATNOTIFY();
            m.notifyType = (byte)type;
            m.stringid = stringId;
            m.data = CONST.MyEncoding.GetBytes(args);
            m.num = m.data.Length;
            Log.Info(c.Name, "tip " + stringId + " (" + type + ")");
            c.Send(m);
        }
    }
}

// Stand-in for the game's server: the tips it sends the client (a string-table notice, NetManager.OnNotify).
namespace ServerStandIn
{
    public static class Notice
    {
        /// <summary>Shows the client's text of that id in the middle of the screen (21/1 type 172, UINormalTip).</summary>
        public static void Tip(Client c, int stringId)
        {
            MSGS2C_STRINGTABLEFORMATNOTIFY m = new MSGS2C_STRINGTABLEFORMATNOTIFY();
            m.notifyType = (byte)TIPS_TYPE._System;
            m.stringid = stringId;
            m.data = new byte[0];
            Log.Info(c.Name, "tip " + stringId);
            c.Send(m);
        }
    }
}

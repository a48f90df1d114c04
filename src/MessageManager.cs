/// <summary>
/// Message texts for the message boxes and their buttons (MsgBoxMgr), by message ID. A message's
/// text is the language string of that ID.
/// </summary>
public static class MessageManager
{
    public class Message
    {
        public uint id;
        public string text;

        /// <summary>
        /// The text as a message box shows it.
        /// </summary>
        public string vText
        {
            get { return text; }
        }
    }

    public static Message Get(uint id)
    {
        Message msg = new Message();
        msg.id = id;
        msg.text = UnitySingleton<DataManager>.Instance.GetString((int)id);
        return msg;
    }
}

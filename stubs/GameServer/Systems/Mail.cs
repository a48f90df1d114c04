// Stand-in for the game's server: mail (MSGC2S_MAILRECORD, 21/6), answered with MSGS2C_MAILRECORD (20/6) as UIMailPanel.OnEmail reads them.
using System.Collections.Generic;
using System.Linq;

namespace ServerStandIn
{
    /// <summary>A mail kept on the role (RoleRecord.Mails): the server's (system) mails, with at most one item.</summary>
    public class MailRecord
    {
        public uint Id { get; set; }
        public string From { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        public string Text { get; set; } = string.Empty;
        /// <summary>As the list shows it; the client sorts mails by this text.</summary>
        public string SendTime { get; set; } = string.Empty;
        public bool Read { get; set; }
        /// <summary>The attachment, null for none; it goes to the bag as it is.</summary>
        public ItemRecord Item { get; set; }
        public bool Taken { get; set; }
    }

    /// <summary>
    /// On entering, the role gets its mail list (type 1). Opening a mail marks it read and answers
    /// its text and attachment (3); deleting takes mails off the role (4); taking the attachment puts the item in the bag (Rewards.ToBag: onto its stack there, or a free slot)
    /// and answers the mail's new state (5); with no room for it in the bag it stays in the mail, with the client's full-bag tip.
    /// </summary>
    public class Mail : GameSystem
    {
        /// <summary>EMAILACCESSORY_GOODS: the attachment entry of a goods record.</summary>
        private const int AttachedGoods = 1;
        /// <summary>MailInfo.nState and accessory values (UIMailPanel).</summary>
        private const int Unread = 1, WasRead = 2;
        private const ushort NoItem = 0, HasItem = 1, ItemTaken = 2;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_MAILRECORD_REQUEST>();
                yield return Of<MSGC2S_MAILRECORD_GETITEM>();
                yield return Of<MSGC2S_MAILRECORD_DELQUEST>();
            }
        }

        public override void Entered(Client c)
        {
            MSGS2C_MAILRECORD_LIST list = new MSGS2C_MAILRECORD_LIST();
            list.emaillist = c.Role.Mails.Select(Info).ToArray();
            list.num = list.emaillist.Length;
            c.Send(list);
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if (type == 1)
            {
                MailRecord mail = Find(c, MySerializer.Deserialize<MSGC2S_MAILRECORD_REQUEST>(body).mailid);
                if (mail == null)
                    return;
                mail.Read = true;
                c.Save();
                MSGS2C_MAILRECORD_CONTENT content = new MSGS2C_MAILRECORD_CONTENT();
                content.mailid = mail.Id;
                content.sztext = mail.Text;
                content.data = mail.Item == null || mail.Taken ? new byte[0] : Attachment(mail.Item);
                content.num = content.data.Length;
                c.Send(content);
                Log.Info(c.Name, "mail " + mail.Id + " '" + mail.Title + "' read by '" + c.Role.Name + "'");
            }
            else if (type == 2)
                Delete(c, MySerializer.Deserialize<MSGC2S_MAILRECORD_DELQUEST>(body));
            else if (type == 3)
            {
                MailRecord mail = Find(c, MySerializer.Deserialize<MSGC2S_MAILRECORD_GETITEM>(body).mailid);
                if (mail == null || mail.Item == null || mail.Taken)
                    return;
                if (!Bag.Takes(c, mail.Item))
                {
                    Log.Info(c.Name, "mail " + mail.Id + ": attachment kept, the bag of '" + c.Role.Name + "' is full");
                    Notice.Tip(c, Notice.BagFull, TIPS_TYPE._System);
                    return;
                }
                ItemRecord item = mail.Item;
                Rewards.ToBag(c, item);
                mail.Taken = true;
                mail.Read = true;
                c.Save();

                MSGS2C_MAILRECORD_GETITEM got = new MSGS2C_MAILRECORD_GETITEM();
                got.mailid = mail.Id;
                got.itemtype = AttachedGoods;
                got.itemid = item.Id;
                got.accessory = ItemTaken;
                c.Send(got);
                Log.Info(c.Name, "mail " + mail.Id + ": " + item.Amount + " x " + item.Name + " to the bag of '" + c.Role.Name + "'");
            }
        }

        /// <summary>
        /// Delete (UIMailPanel btnDel: delType 0, the selected mail, whose waiting attachment the client confirmed;
        /// btnDelAll: delType 1, every mail with no attachment waiting): taken off the role, 20/6 type 4
        /// MSGS2C_MAILRECORD_DEL {delType, the ids} → UIMailPanel.OnDeletEmail.
        /// </summary>
        private static void Delete(Client c, MSGC2S_MAILRECORD_DELQUEST m)
        {
            List<MailRecord> gone = c.Role.Mails.Where(x => m.delType == 0 ? x.Id == m.mailid : x.Item == null || x.Taken).ToList();
            c.Role.Mails.RemoveAll(gone.Contains);
            c.Save();
            MSGS2C_MAILRECORD_DEL del = new MSGS2C_MAILRECORD_DEL();
            del.delType = m.delType;
            del.ids = gone.Select(x => x.Id).ToArray();
            del.num = del.ids.Length;
            c.Send(del);
            Log.Info(c.Name, "mail deleted: " + (gone.Count == 0 ? "none (no mail " + m.mailid + ")" : string.Join(", ", gone.Select(x => x.Id + " '" + x.Title + "'"))));
        }

        private static MailRecord Find(Client c, uint id)
        {
            MailRecord mail = c.Role.Mails.FirstOrDefault(m => m.Id == id);
            if (mail == null)
                Log.Info(c.Name, "no mail " + id + " on role " + c.Role.CharId);
            return mail;
        }

        private static MailInfo Info(MailRecord m)
        {
            MailInfo i = new MailInfo();
            i.mailid = m.Id;
            i.nState = m.Read ? WasRead : Unread;
            i.accessory = m.Item == null ? NoItem : m.Taken ? ItemTaken : HasItem;
            i.szfromName = m.From;
            i.szsendtime = m.SendTime;
            i.sztitle = m.Title;
            return i;
        }

        /// <summary>The attachment blob UIMailPanel.UpdateMailInfo reads: a count, then each entry's type, item id, amount and goods record.</summary>
        private static byte[] Attachment(ItemRecord item)
        {
            RecordWriter w = new RecordWriter();
            w.Int(1);
            w.Int(AttachedGoods);
            w.Int((int)item.Id);
            w.Int(item.Amount);
            PlayerData.Goods(w, item);
            return w.ToArray();
        }
    }
}

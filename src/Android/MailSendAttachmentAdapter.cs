using Android.Content;
using System.Collections.Generic;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// The attachments of an outgoing mail. They are local files, so each row offers "View"; the
    /// rows are otherwise those of MailInboxAttachmentAdapter.
    /// </summary>
    public class MailSendAttachmentAdapter : MailInboxAttachmentAdapter
    {
        public MailSendAttachmentAdapter(Context context, List<MailAttachments> items) : base(context, items)
        {
            foreach (var item in items)
            {
                item.Exist = item.Exist ?? Constants.Attachment_Exist_Type_View;
            }
        }
    }
}

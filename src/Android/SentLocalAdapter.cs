using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Rows of the outbox: recipients, subject, age and whether the mail has gone out yet.
    /// </summary>
    public class SentLocalAdapter : RecyclerView.Adapter
    {
        public List<OfflineSend> items;
        public event EventHandler<int> ItemClick;

        Context context;
        string[] array;

        public SentLocalAdapter(Context context, List<OfflineSend> items)
        {
            this.context = context;
            this.items = items;
            array = ColorHelper.Get_ListColors();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.sent_local_item, parent, false);
            return new SentLocalAdapterViewHolder(itemView, OnClick);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vh = holder as SentLocalAdapterViewHolder;
            var item = items[position];
            var to = HtmlUtilities.UppercaseFirst(HtmlUtilities.NamifyTosFull(item.To));
            vh.Name.Text = to;
            vh.IconText.Text = HtmlUtilities.GetFirstLetters(to, 1);
            Utility.SetBackgroundColorForShape(vh.IconText, Color.ParseColor(array[position % array.Length]));
            vh.Subject.Text = item.Subject;
            vh.Date.Text = DateTimeFormat.ElapsedTime(item.DateTime);
            vh.Status.Text = item.Is_MailSent ? LanguageConstants.Sent_Status_Sucessful : LanguageConstants.Sent_Status_Pending;
            vh.Status.SetTextColor(Color.ParseColor(item.Is_MailSent ? ColorHelper.Color_Green : ColorHelper.Color_Yellow));
            vh.Attachment.Visibility = string.IsNullOrEmpty(item.Attachments) ? ViewStates.Gone : ViewStates.Visible;
        }

        public override int ItemCount
        {
            get { return items.Count; }
        }

        void OnClick(int position)
        {
            if (ItemClick != null)
                ItemClick(this, position);
        }
    }
}

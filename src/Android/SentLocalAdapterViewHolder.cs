using System;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Shared.Sydero.Android
{
    public class SentLocalAdapterViewHolder : RecyclerView.ViewHolder
    {
        public TextView IconText { get; private set; }
        public TextView Name { get; private set; }
        public TextView Subject { get; private set; }
        public TextView Date { get; private set; }
        public TextView Status { get; private set; }
        public ImageView Attachment { get; private set; }

        public SentLocalAdapterViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            IconText = itemView.FindViewById<TextView>(Resource.Id.icon_text);
            Name = itemView.FindViewById<TextView>(Resource.Id.txtname);
            Subject = itemView.FindViewById<TextView>(Resource.Id.subject);
            Date = itemView.FindViewById<TextView>(Resource.Id.txtdate);
            Status = itemView.FindViewById<TextView>(Resource.Id.sent_status);
            Attachment = itemView.FindViewById<ImageView>(Resource.Id.attachment);
            itemView.Click += (object sender, EventArgs e) => listener(AdapterPosition);
        }
    }
}

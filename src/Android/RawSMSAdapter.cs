using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;

namespace Shared.Sydero.Android
{
    public class RawSMSAdapterViewHolder : RecyclerView.ViewHolder
    {
        public TextView Body { get; private set; }

        public TextView Date { get; private set; }

        public TextView From { get; private set; }

        public RawSMSAdapterViewHolder(View itemView)
            : base(itemView)
        {
            Body = itemView.FindViewById<TextView>(Resource.Id.sms_body);
            Date = itemView.FindViewById<TextView>(Resource.Id.sms_date);
            From = itemView.FindViewById<TextView>(Resource.Id.sms_from);
        }
    }

    /// <summary>
    /// Message text as received, one row per SMS: the body with its links, the date, and the
    /// sender when the message carries one.
    /// </summary>
    public class RawSMSAdapter : RecyclerView.Adapter
    {
        public List<RawSMS> items;
        Context context;

        public RawSMSAdapter(Context context, List<RawSMS> items)
        {
            this.context = context;
            this.items = items ?? new List<RawSMS>();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.card_item_smsview, parent, false);

            return new RawSMSAdapterViewHolder(itemView);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vholder = holder as RawSMSAdapterViewHolder;
            var d = items[position];

            vholder.Body.TextFormatted = Utility.GetFormatted(d.Body ?? string.Empty);
            // A date that could not be read is shown as it was stored.
            var parsed = d.DateTime != null ? d.DateTime.DateTime : null;
            vholder.Date.Text = parsed != null ? parsed.Value.GetTimeFormattedRaw() + ", " + parsed.Value.ToString("HH:mm") : d.DateString;
            if (!string.IsNullOrEmpty(d.Source))
            {
                vholder.From.Text = d.Source;
                vholder.From.Visibility = ViewStates.Visible;
            }
            else
            {
                vholder.From.Visibility = ViewStates.Gone;
            }
        }

        public override int ItemCount
        {
            get
            {
                return items.Count;
            }
        }
    }
}

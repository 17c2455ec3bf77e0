/*
 * Shows a list of SMSStatement records in a RecyclerView, one inflated StatementItem row per
 * record, with the amount coloured and an icon chosen by statement type. The adapter creates view
 * holders that look up their four child views once. Each holder passes a row click back through
 * the adapter's OnClick, which raises ItemClick with the row position.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Shared.Sydero.Android
{
    public class StatementAdapterViewHolder : RecyclerView.ViewHolder
    {
        public TextView Title { get; private set; }
        public TextView Amount { get; private set; }
        public TextView Date { get; private set; }
        public ImageView Icon { get; private set; }

        public StatementAdapterViewHolder(View itemView, Action<int> listener)
            : base(itemView)
        {
            Title = itemView.FindViewById<TextView>(Resource.Id.title);
            Amount = itemView.FindViewById<TextView>(Resource.Id.amount);
            Date = itemView.FindViewById<TextView>(Resource.Id.date);
            Icon = itemView.FindViewById<ImageView>(Resource.Id.icon);
            // Position is read when the click happens, not when the holder is built, so a recycled
            // holder reports the row it is bound to now.
            itemView.Click += (sender, e) => listener(base.Position);
        }
    }

    public class StatementAdapter : RecyclerView.Adapter
    {
        List<SMSStatement> Items = new List<SMSStatement>();

        Context context;

        public event EventHandler<int> ItemClick;

        public StatementAdapter(Context context,List<SMSStatement> Items)
        {
            this.context = context;
            // The caller's list replaces the empty default and is kept by reference, so ItemCount
            // and binding read its current contents.
            this.Items = Items;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.StatementItem, parent, false);
            StatementAdapterViewHolder vh = new StatementAdapterViewHolder(itemView, OnClick);
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            StatementAdapterViewHolder vh = holder as StatementAdapterViewHolder;
            SMSStatement item = Items[position];
            vh.Title.Text = item.Title;
            vh.Amount.Text = item.Amount;
            vh.Date.Text = SpecialFormatDate.GetDateTimeRaw(item.Date);
            
            // Grey and the generic chart icon are the fallback for UNKNOWN and any other type. For
            // example, DEBIT switches to the red debit icon and an amount colour of #f44336.
            string color = "#767676";
            int icon = Resource.Drawable.Document_chart_100px;

            switch (item.Type)
            {
                case StatementType.CREDIT:
                    icon = Resource.Drawable.creditgreen;
                    color = "#4caf50";
                    break;

                case StatementType.DEBIT:
                    icon = Resource.Drawable.debitred;
                    color = "#f44336";
                    break;

                case StatementType.UNKNOWN:
                    icon = Resource.Drawable.Document_chart_100px;
                    color = "#767676";
                    break;

                default:
                    break;
            }
            // Icon and colour are set on every bind because holders are reused; skipping either
            // would leave the previous row's value showing.
            vh.Icon.SetImageResource(icon);
            vh.Amount.SetTextColor(Color.ParseColor(color));
        }

        public override int ItemCount => Items.Count;

        void OnClick(int position)
        {
            // If nothing is subscribed, the click is dropped.
            ItemClick?.Invoke(this, position);
        }

    }



}

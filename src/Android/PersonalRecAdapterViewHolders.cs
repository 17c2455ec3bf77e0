/*
 * Holds the cached child views for the two Personal row layouts and turns taps into ViewClick
 * values carrying AdapterPosition and a view. The grid holder reports every tap on the item
 * together with the icon view. The list holder has separate listeners for taps on the options area
 * and on the item view. The adapter supplies these callbacks when it creates a holder.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;

namespace Shared.Sydero.Android
{
    public class PersonalRecAdapterViewHolder : RecyclerView.ViewHolder
    {
        public ImageView Icon { get; private set; }
        public TextView Title { get; private set; }
        public FrameLayout Frame { get; private set; }
        public TextView From { get; private set; }
        public PersonalRecAdapterViewHolder(View itemView, Action<ViewClick> listener)
            : base(itemView)
        {
            // These IDs must exist in the grid layout the adapter inflates; FindViewById returns
            // null otherwise, and binding would fail the first time the view is used.
            Icon = itemView.FindViewById<ImageView>(Resource.Id.contact_image);
            Title = itemView.FindViewById<TextView>(Resource.Id.message_type);
            Frame = itemView.FindViewById<FrameLayout>(Resource.Id.contact_frame);
            From = itemView.FindViewById<TextView>(Resource.Id.contact_name);
            // Detect user clicks on the item view and report which item
            // was clicked (by layout position) to the listener:
            itemView.Click += (sender, e) =>

            listener(new ViewClick() { Position = AdapterPosition, View = Icon }
            );
        }
    }

    public class PersonalListRecAdapterViewHolder : RecyclerView.ViewHolder
    {
        public TextView Body { get; private set; }
        public TextView Date { get; private set; }
        public TextView From { get; private set; }
        public TextView IconT { get; private set; }
        public ImageView Icon { get; private set; }
        public FrameLayout Frame { get; private set; }
        public LinearLayout Options { get; private set; }
        public PersonalListRecAdapterViewHolder(View itemView, Action<ViewClick> listener, Action<ViewClick> listeneropt)
            : base(itemView)
        {
            Body = itemView.FindViewById<TextView>(Resource.Id.contact_body);
            Date = itemView.FindViewById<TextView>(Resource.Id.contact_date);
            From = itemView.FindViewById<TextView>(Resource.Id.contact_name);
            IconT = itemView.FindViewById<TextView>(Resource.Id.contact_iconT);
            Icon = itemView.FindViewById<ImageView>(Resource.Id.contact_image);
            Frame = itemView.FindViewById<FrameLayout>(Resource.Id.contact_frame);
            // Options is used without a null check when its click is wired, so the list layout
            // must contain buzz_list_item_options.
            Options = itemView.FindViewById<LinearLayout>(Resource.Id.buzz_list_item_options);
            // Detect user clicks on the item view and report which item
            // was clicked (by layout position) to the listener:
            Options.Click += (sender, e) => listeneropt(new ViewClick() { Position = AdapterPosition, View = Options });
            // AdapterPosition is read when the tap happens, so it reflects the row's current place
            // in the adapter rather than its place at creation.
            itemView.Click += (sender, e) => listener(new ViewClick() { Position = AdapterPosition, View = Options }
            );
        }
    }
}

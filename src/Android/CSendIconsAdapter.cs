/*
 * Binds SIcon entries to rows that show an icon resource and a title, and turns row taps into an
 * ItemClick event carrying the row position. Each view holder receives the adapter's OnClick as
 * its listener when it is created. A tap therefore flows from the holder's Click handler to
 * OnClick and then to any ItemClick subscribers.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;


namespace Shared.Sydero.Android
{
    /// <summary>
    /// The position is read when the tap happens, not when the holder is built, so a recycled
    /// holder reports the item it currently shows.
    /// </summary>
    public class SendIconsAdapterViewHolder : RecyclerView.ViewHolder
    {
        public ImageView Icon { get; private set; }
        public TextView Title { get; private set; }

        public SendIconsAdapterViewHolder(View itemView, Action<int> listener)
        : base(itemView)
        {
            // Locate and cache view references:
            Icon = itemView.FindViewById<ImageView>(Resource.Id.img1);
            Title = itemView.FindViewById<TextView>(Resource.Id.name);

            // Detect user clicks on the item view and report which item
            // was clicked (by position) to the listener:
            itemView.Click += (sender, e) => listener(base.Position);
        }
    }



    public class SendIconsAdapter : RecyclerView.Adapter
    {
        public event EventHandler<int> ItemClick;
        public List<SIcon> items;
        Context context;


        public SendIconsAdapter(Context context, List<SIcon> items)
        {
            this.items = items;
            this.context = context;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {

            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.rSendIcons, parent, false);

            SendIconsAdapterViewHolder vh = new SendIconsAdapterViewHolder(itemView, OnClick);

            return vh;
        }



        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = holder as SendIconsAdapterViewHolder;

            var _item = items[position];
            try
            {
                // _item.Icon is used as a drawable resource id. If setting it throws, the message
                // appears as a toast and the title below is still bound.
                item.Icon.SetImageResource(_item.Icon);

            }
            catch (Exception ex)
            {
                Toast.MakeText(context, ex.Message, ToastLength.Short).Show();
            }

            item.Title.Text = _item.Title;
            // A TextView that uses marquee ellipsizing scrolls only while it is selected; without
            // this, such a title stays still.
            item.Title.Selected = true;

        }



        public override int ItemCount
        {
            get { return items.Count; }
        }

        void OnClick(int position)
        {
            // With no subscriber, the tap is dropped.
            if (ItemClick != null)
                ItemClick(this, position);
        }
    }
}

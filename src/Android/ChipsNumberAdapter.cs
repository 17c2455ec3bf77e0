/*
 * Shows a list of strings as chip rows in a RecyclerView, one string per row, and a tap on a chip
 * raises ItemClick with its position. OnCreateViewHolder inflates business_line_chip and wires
 * each holder to the adapter's OnClick, and OnBindViewHolder puts the string at the position into
 * the title view.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Android.Support.V7.Widget;

namespace Shared.Sydero.Android
{

    public class ChipsNumberAdapterViewHolder : RecyclerView.ViewHolder
    {
        public TextView Title { get; private set; }

        public ChipsNumberAdapterViewHolder(View itemView, Action<int> listener)
            : base(itemView)
        {

            Title = itemView.FindViewById<TextView>(Resource.Id.title);

            // Position is read when the tap happens, so a recycled holder reports the slot it
            // currently shows.
            itemView.Click += (sender, e) => listener(base.Position);
        }
    }

    public class ChipsNumberAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Kept by reference; ItemCount reads its Count on each call, so the displayed rows follow
        /// changes to this list once the adapter is notified.
        /// </summary>
        public List<string> items;
        Context context;
        public event EventHandler<int> ItemClick;

        public ChipsNumberAdapter(Context context, List<string> items)
        {
            this.items = items;
            this.context = context;
        }

        int lastPosition = -1;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.business_line_chip, parent, false);

            ChipsNumberAdapterViewHolder vh = new ChipsNumberAdapterViewHolder(itemView, OnClick);

            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ChipsNumberAdapterViewHolder vholder = holder as ChipsNumberAdapterViewHolder;

            var d = items[position];

            // The string goes into the title unchanged, with no formatting.
            vholder.Title.Text = d;
        }

        void setAnimation(RecyclerView.ViewHolder holder, int position)
        {

            var animation = AnimationUtils.LoadAnimation(context, (position > lastPosition) ? Resource.Animation.up : Resource.Animation.down);

            holder.ItemView.StartAnimation(animation);

            lastPosition = position;
        }

        public override int ItemCount
        {
            get
            {
                return items.Count;
            }
        }

        void OnClick(int position)
        {
            // With no subscriber the tap is dropped.
            ItemClick?.Invoke(this, position);
        }
    }

}

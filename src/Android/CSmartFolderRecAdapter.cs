/*
 * Shows a list of Links as image-and-title cells and raises ItemClick with the tapped position;
 * CLinksAdapter uses it as the nested grid inside each of its rows. Images come through the
 * process-wide Universal Image Loader singleton. The slow-network setting made in the constructor
 * therefore applies to that shared instance, not just to this adapter. The scrollable flag only
 * chooses which cell layout is inflated.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Android.Net;
using Android.Support.V7.Widget.Helper;
using Java.Util.Concurrent;
using System.Timers;
using Android.App.Usage;
using Android.Support.V7.Content.Res;
using Java.Interop;

using Com.Nostra13.Universalimageloader.Core;
using String = System.String;

using Android.Support.V4.Provider;
using Java.IO;
using static Android.App.ActivityManager;
using Android.Support.V4.App;
using ActivityCompat = Android.Support.V4.App.ActivityCompat;
using Newtonsoft.Json.Linq;
using static MimeKit.ContentDisposition;
using static Android.Renderscripts.ScriptIntrinsicBLAS;


namespace Shared.Sydero.Android
{
    public class ZodiacsRecAdapterViewHolder : RecyclerView.ViewHolder
    {
        public ImageView Icon { get; private set; }
        public TextView Title { get; private set; }

        public ZodiacsRecAdapterViewHolder(View itemView, Action<int> listener)
        : base(itemView)
        {
            // Locate and cache view references:
            Icon = itemView.FindViewById<ImageView>(Resource.Id.zodiacImg);
            Title = itemView.FindViewById<TextView>(Resource.Id.zodiacName);

            // Detect user clicks on the item view and report which item
            // was clicked (by position) to the listener:
            itemView.Click += (sender, e) => listener(base.Position);
        }
    }

    public class ZodiacsRecAdapter : RecyclerView.Adapter
    {
        public event EventHandler<int> ItemClick;
        public List<Links> items;
        Context context;
        ImageLoader imageLoader;
        bool scrollable;
        int lastPosition = -1;

        public ZodiacsRecAdapter(Context context, List<Links> items, bool scrollable)
        {
            this.items = items;
            this.context = context;
            this.scrollable = scrollable;

            imageLoader = ImageLoader.Instance;
            imageLoader.HandleSlowNetwork(true);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {

            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(scrollable ? Resource.Layout.zodiacsrowAlt : Resource.Layout.zodiacsrow, parent, false);

            ZodiacsRecAdapterViewHolder vh = new ZodiacsRecAdapterViewHolder(itemView, OnClick);

            return vh;
        }



        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = holder as ZodiacsRecAdapterViewHolder;

            var _item = items[position];
            try
            {
                // DisplayImage loads asynchronously into the possibly recycled ImageView, with
                // options built from the nopic drawable. Any exception here is ignored, and the
                // title is still set below.
                imageLoader.DisplayImage(_item.ImageUrl, item.Icon, Utility.ImageLoaderOptions(Resource.Drawable.nopic, false));
            }
            catch (Exception ex)
            {
                
            }

            item.Title.Text = _item.Title;

        }

        /// <summary>
        /// Follows the same direction rule as CLinksAdapter.setAnimation, using up_from_bottom for
        /// forward positions and down_from_top otherwise. Because lastPosition starts at -1, the
        /// first call at position 0 counts as forward.
        /// </summary>
        private void setAnimation(RecyclerView.ViewHolder holder, int position)
        {
            Animation animation = AnimationUtils.LoadAnimation(context,
                (position > lastPosition) ? Resource.Animation.up_from_bottom
                                         : Resource.Animation.down_from_top);
            holder.ItemView.StartAnimation(animation);
            lastPosition = position;
        }

        public override int ItemCount
        {
            get { return items.Count; }
        }



        void OnClick(int position)
        {
            // Without subscribers, taps are dropped.
            if (ItemClick != null)
                ItemClick(this, position);
        }
    }
}

/*
 * Binds a list of Business_Generic items to RecyclerView rows that show a title and an icon, and
 * turns row taps into an ItemClick event carrying the row position. OnCreateViewHolder inflates
 * Layout_Business_CTA and wires each holder's click to OnClick, and OnBindViewHolder then fills
 * the cached views for each position. One image loader singleton serves every bind.
 */
using Android.Support.V7.Widget;
using Android.Views;
using System;
using System.Collections.Generic;
using Android.Widget;
using Android.Content;
using Com.Nostra13.Universalimageloader.Core.Assist;
using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Core.Listener;

namespace Shared.Sydero.Android
{
    public class BusinessCtaAdapterViewHolder : RecyclerView.ViewHolder
    {
        public TextView Title { get; private set; }
        public ImageView Icon { get; private set; }

        /// <summary>
        /// The listener is called with the holder's position at click time, not the position it was
        /// created for, so a recycled holder reports its current row.
        /// </summary>
        public BusinessCtaAdapterViewHolder(View itemView, Action<int> listener)
            : base(itemView)
        {
            // Locate and cache view references:
            Title = itemView.FindViewById<TextView>(Resource.Id.title);
            Icon = itemView.FindViewById<ImageView>(Resource.Id.icon);

            // Detect user clicks on the item view and report which item
            // was clicked (by layout position) to the listener:
            itemView.Click += (sender, e) => listener(base.Position);
        }
    }

    public class BusinessCtaAdapter : RecyclerView.Adapter
    {
        public event EventHandler<int> ItemClick;
        Context context;
        List<Business_Generic> Items;
        ImageLoader imageLoader;

        /// <summary>
        /// Keeps the caller's list by reference, so ItemCount and binding reflect later changes
        /// made to that same list.
        /// </summary>
        public BusinessCtaAdapter(Context context, List<Business_Generic> Items)
        {
            this.context = context;
            this.Items = Items;
            imageLoader = ImageLoader.Instance;
            imageLoader.HandleSlowNetwork(true);
        }


        // Create a new Business Object Adapter for cta.
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.Layout_Business_CTA, parent, false);
            BusinessCtaAdapterViewHolder ctaholder = new BusinessCtaAdapterViewHolder(itemView, OnClick);
            return ctaholder;
        }

        // Fill in the contents of the Object for contacts.
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            BusinessCtaAdapterViewHolder cholder = holder as BusinessCtaAdapterViewHolder;
            var item = Items[position];
            // Only STValue strings starting with "http" go to the image loader; null, empty or
            // other values clear the icon so a recycled row does not keep the previous item's
            // image. Any exception thrown by DisplayImage is swallowed, so the title below is
            // still set.
            if (!string.IsNullOrEmpty(item.STValue) && item.STValue.StartsWith("http"))
            {
                try
                {
                    imageLoader.DisplayImage(item.STValue, cholder.Icon, Utility.ImageLoaderOptions(0, false));  //Load Image!
                }
                catch (Exception e)
                {
                }
            }
            else
            {
                cholder.Icon.SetImageResource(0);
            }

            // Populate an Object View instance from this business item.
            cholder.Title.Text = item.Title;
        }

        void OnClick(int position)
        {
            if (ItemClick != null)
                ItemClick(this, position);
        }

        public override int ItemCount
        {
            get
            {
                return Items.Count;
            }
        }
    }
}

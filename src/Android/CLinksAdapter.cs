/*
 * Shows a list of CLinks groups. Each row is a title over a nested five-column grid of that
 * group's Links, drawn by ZodiacsRecAdapter. A tap in a nested grid reports the tapped index back
 * to this adapter. The adapter then looks up the link in that row's group, opens its URL through
 * Utility.OpenUrl and sends a "Links Page View" event with the user and the URL. ItemCount and
 * OnBindViewHolder read the public items list directly.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Net;
using Java.Util.Concurrent;
using Java.Interop;
using Android.Views.Animations;
using Android.Support.V4.View;


namespace Shared.Sydero.Android
{
    public class CLinksAdapter : RecyclerView.Adapter
    {
        public List<CLinks> items;
        Activity context;
        /// <summary>
        /// Position of the last row animated by setAnimation. Starting at -1 makes position 0 count
        /// as moving forward.
        /// </summary>
        int lastPosition = -1;

        public CLinksAdapter(Activity context, List<CLinks> items)
        {
            this.items = items;
            this.context = context;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {

            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.rClinks, parent, false);

            CLinksAdapterViewHolder vh = new CLinksAdapterViewHolder(itemView);

            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = holder as CLinksAdapterViewHolder;

            var _item = items[position];

            item.Title.Text = _item.Title;
            try
            {


                // Each bind builds a fresh grid adapter for the row's Links and subscribes to it.
                // The click lambda captures this bind's _item, so a recycled row reports clicks
                // against the group it now shows. Nested scrolling is turned off so the inner grid
                // does not scroll separately from the outer list. Any exception during this setup
                // is swallowed, and the row keeps only its title.
                ViewCompat.SetNestedScrollingEnabled(item.Rec, false);
                item.Rec.HasFixedSize = true;
                item.Rec.SetLayoutManager(new GridLayoutManager(context, 5));
                var adapter = new ZodiacsRecAdapter(context, _item.Links, false);
                item.Rec.SetAdapter(adapter);
                adapter.ItemClick += (o,s) => 
                    OnClick(_item,s);

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Uses enter_from_bottom when position is past the last animated one, otherwise
        /// enter_from_top. For example, with lastPosition 3, position 4 enters from the bottom; a
        /// later position 2 then enters from the top.
        /// </summary>
        private void setAnimation(RecyclerView.ViewHolder holder, int position)
        {
            Animation animation = AnimationUtils.LoadAnimation(context,
                (position > lastPosition) ? Resource.Animation.enter_from_bottom
                                         : Resource.Animation.enter_from_top);
            holder.ItemView.StartAnimation(animation);
            lastPosition = position;
        }

        public override int ItemCount
        {
            get { return items.Count; }
        }

        /// <summary>
        /// e is the index inside _item.Links reported by the nested ZodiacsRecAdapter. The URL is
        /// opened before the event properties are built. So if building them throws (for example
        /// with a null Mail.CurrentUser), the page has already opened and the message is shown in a
        /// toast.
        /// </summary>
        public void OnClick(CLinks _item, int e)
        {

            try
            {
                var link = _item.Links[e];
                Utility.OpenUrl(context, link.Url, false);
                Utility.UpdateHockey("Links Page View", new Dictionary<string, string>
                {
                    { "User", Mail.CurrentUser.Address },
                    { "Url", link.Url },
                }, true);
            }
            catch (Exception ex)
            {
                Toast.MakeText(context, ex.Message, ToastLength.Short).Show();
            }
        }
    }
}

/*
 * Pages a list of StatusScreen entries as plain views in a ViewPager. InstantiateItem inflates the
 * empty layout for Empty entries and the standard status layout for any other value, fills the
 * logo, title and detail, adds the view to the pager and returns the view itself as the page key.
 * IsViewFromObject and DestroyItem rely on that key being the View, and a tap on a page raises
 * ItemClick with its position.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.Support.V4.View;

namespace Shared.Sydero.Android
{
    public class StatusPagerAdapter : PagerAdapter
    {

        Activity context;
        List<StatusScreen> items;
        LayoutInflater inflater;

        public StatusPagerAdapter(Activity context, List<StatusScreen> items)
        {
            this.context = context;
            this.items = items;
        }

        public override int Count
        {
            get
            {
                return items.Count;
            }
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object objectValue)
        {
            return view == ((View)objectValue);
        }

        public event EventHandler<int> ItemClick;

        void OnClick(int position)
        {
            ItemClick?.Invoke(this, position);
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

            View imageLayout = null;

            var data = items[position];
            switch (data.Layout)
            {
                case StatusScreenEnum.None:
                    // Inflated without a parent, so root layout parameters from the XML are not
                    // applied when the pager adds the view.
                    imageLayout = context.LayoutInflater.Inflate(Resource.Layout.lay_part_status, null);
                    break;
                case StatusScreenEnum.Empty:
                    imageLayout = context.LayoutInflater.Inflate(Resource.Layout.lay_part_status_empty, null);
                    break;
                default:
                    imageLayout = context.LayoutInflater.Inflate(Resource.Layout.lay_part_status, null);
                    break;
            }
           
            // Both layouts must contain the logo, title and detail ids, since the results are used
            // without a null check.
            var logo = imageLayout.FindViewById<ImageView>(Resource.Id.logo);
            var title = imageLayout.FindViewById<TextView>(Resource.Id.title);
            var detail = imageLayout.FindViewById<TextView>(Resource.Id.detail);

            logo.SetImageResource(data.Image);
            title.Text = data.Title;
            detail.Text = data.SubTitle;

            // The lambda captures this call's position, which stays fixed for the page view it is
            // attached to.
            imageLayout.Click += (sender, e) => OnClick(position);

            ((ViewPager)container).AddView(imageLayout);

            // Returning the view itself as the key is what IsViewFromObject's identity check
            // matches.
            return imageLayout;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object sobject)
        {
            ((ViewPager)container).RemoveView((View)sobject);
        }
    }
}

/*
 * Feeds a RecyclerView from one mixed list in which string entries become section headers and
 * every other entry, null included, becomes a mail row read as AMailTable. GetItemViewType picks
 * the type for each position, OnCreateViewHolder inflates the matching layout, and
 * OnBindViewHolder fills it after checking the holder's runtime type. Mail rows get the adapter's
 * OnClick as their listener, so a tap on a row raises ItemClick with that row's position. The
 * items list is kept by reference, and ItemCount reads its Count on every call.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.Support.CustomTabs;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Android.Support.V7.Widget;
using Java.Lang;
using Class = Java.Lang.Class;
using ISpannable = Android.Text.ISpannable;

namespace Shared.Sydero.Android
{

    /// <summary>
    /// Looks up the five views of one mail row once, so later binds don't search the view tree
    /// again; the click handler reads Position at tap time, so it reports the slot the holder shows
    /// now, not the one it was created for.
    /// </summary>
    public class BusinessMailViewHolder : RecyclerView.ViewHolder
    {
        public TextView Subject { get; private set; }

        public TextView Date { get; private set; }

        public TextView From { get; private set; }

        public TextView Icon { get; private set; }

        public ImageView AIcon { get; set; }

        public BusinessMailViewHolder(View itemView, Action<int> listener)
            : base(itemView)
        {

            Subject = itemView.FindViewById<TextView>(Resource.Id.subject);
            Date = itemView.FindViewById<TextView>(Resource.Id.date);
            From = itemView.FindViewById<TextView>(Resource.Id.from);
            Icon = itemView.FindViewById<TextView>(Resource.Id.icon);
            AIcon = itemView.FindViewById<ImageView>(Resource.Id.icona);

            itemView.Click += (sender, e) => listener(base.Position);
        }

       
    }


        /// <summary>
        /// Holds the single title view of a section header row; no click handler is attached, so
        /// taps on headers raise no ItemClick.
        /// </summary>
        public class BusinessSectionViewHolder : RecyclerView.ViewHolder
    {
        public TextView Title { get; private set; }

        public BusinessSectionViewHolder(View itemView)
            : base(itemView)
        {
            Title = itemView.FindViewById<TextView>(Resource.Id.txt_header);

        }
    }

    public class BusinessMailAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Display order of rows; a string entry is a header title and any other entry is read as
        /// AMailTable when bound.
        /// </summary>
        public List<object> items;
        Context context;
        string[] array;

        public event EventHandler<int> ItemClick;

        private static int ITEM_VIEW_TYPE_HEADER = 0;
        private static int ITEM_VIEW_TYPE_ITEM = 1;

        public override int GetItemViewType(int position)
        {
            var item =  items[position];
                // A null entry maps to the item type, not the header type; e.g. ["Today", mail,
                // mail] gives types 0, 1, 1.
                return item is null ? ITEM_VIEW_TYPE_ITEM:item is string ? ITEM_VIEW_TYPE_HEADER:ITEM_VIEW_TYPE_ITEM;
        }

        public BusinessMailAdapter(Context context, List<object> items)
        {
            this.items = items;
            this.context = context;

            array = ColorHelper.Get_ListColors_NewMore();
        }

        int lastPosition = -1;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Only the header type gets business_section; any other viewType value falls through
            // to the mail row layout.
            if(viewType == ITEM_VIEW_TYPE_HEADER)
            {
                View itemView = LayoutInflater.From(parent.Context).
                       Inflate(Resource.Layout.business_section, parent, false);

                BusinessSectionViewHolder vh = new BusinessSectionViewHolder(itemView);

                return vh;
            }
            else
            {
                View itemView = LayoutInflater.From(parent.Context).
                           Inflate(Resource.Layout.business_line, parent, false);

                // Passing OnClick links the holder's tap back to this adapter's ItemClick event.
                BusinessMailViewHolder vh = new BusinessMailViewHolder(itemView, OnClick);

                return vh;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
                // Dispatch is on the holder's type, so it relies on RecyclerView having created
                // the holder for the type GetItemViewType gave this position.
                if (holder is BusinessMailViewHolder)
                {
                    BusinessMailViewHolder vholder = holder as BusinessMailViewHolder;

                    // The cast holds because this position got the item type, meaning its entry is
                    // not a string.
                    var total = (AMailTable)items[position];

                    var d = total.Mail;

                    // A display name is taken from the From field and its first letter uppercased;
                    // the same string feeds the letter avatar below.
                    var fromemail = HtmlUtilities.UppercaseFirst(HtmlUtilities.ExtractNameFromEmailFrom(d.From));
                    vholder.From.Text = fromemail;

                    vholder.Subject.TextFormatted = Utility.GetFormatted(d.Subject);
                    vholder.Date.Text = DateTimeFormat.ElapsedTime(d.DateTime);
                    // The 1 asks for a single leading letter of the display name worked out above.
                    vholder.Icon.Text = HtmlUtilities.GetFirstLetters(fromemail, 1);

                    // The image resource comes from the table entry itself, not from the mail.
                    vholder.AIcon.SetImageResource(total.Icon);
                }
            if (holder is BusinessSectionViewHolder)
            {
                BusinessSectionViewHolder vholder = holder as BusinessSectionViewHolder;

                var total = (string)items[position];

                vholder.Title.Text = total;
            }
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
            // With no subscriber the tap is simply dropped.
            ItemClick?.Invoke(this, position);
        }
    }


}

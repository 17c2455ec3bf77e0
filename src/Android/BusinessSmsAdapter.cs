/*
 * Shows a list of BusinessMessage entries as one kind of row, each with a title, a letter avatar,
 * an elapsed-time date and a formatted body. OnCreateViewHolder inflates business_line_sms and
 * hands the adapter's OnClick to each holder, and OnBindViewHolder copies the message at the
 * position into those views. A tap on a row raises ItemClick with the row's current position.
 * Body_Touch finds the URL span under a touch point in a text view and shows its address in a
 * toast.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;

namespace Shared.Sydero.Android
{
    public class BusinessSmsAdapterViewHolder : RecyclerView.ViewHolder
    {
        public TextView Body { get; private set; }

        public TextView Date { get; private set; }

        public TextView From { get; private set; }

        public TextView Icon { get; private set; }

        public BusinessSmsAdapterViewHolder(View itemView, Action<int> listener)
            : base(itemView)
        {

            Body = itemView.FindViewById<TextView>(Resource.Id.body);
            Date = itemView.FindViewById<TextView>(Resource.Id.date);
            // The From slot is bound to the view with id subject, so the message title appears in
            // the layout's subject field.
            From = itemView.FindViewById<TextView>(Resource.Id.subject);
            Icon = itemView.FindViewById<TextView>(Resource.Id.icon);

            itemView.Click += (sender, e) => listener(base.Position);
        }
    }

    public class BusinessSmsAdapter : RecyclerView.Adapter
    {
        public List<BusinessMessage> items;
        Activity context;


        public event EventHandler<int> ItemClick;


        public BusinessSmsAdapter(Activity context, List<BusinessMessage> items)
        {
            this.items = items;
            this.context = context;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.business_line_sms, parent, false);

            BusinessSmsAdapterViewHolder vh = new BusinessSmsAdapterViewHolder(itemView, OnClick);

            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Only one view type is created here, so every holder is of this adapter's own holder
            // type.
            BusinessSmsAdapterViewHolder vholder = holder as BusinessSmsAdapterViewHolder;

            var d = items[position];

            vholder.Date.Text = DateTimeFormat.ElapsedTime(d.Date);
            vholder.From.Text = d.Title;
            // The avatar letter comes from the title, the same text shown in the From slot.
            vholder.Icon.Text = HtmlUtilities.GetFirstLetters(d.Title, 1);
            vholder.Body.TextFormatted = Utility.GetFormatted(d.Description);
        }

        /// <summary>
        /// Maps a touch point to a character offset: subtracting the total padding gives content
        /// coordinates, adding the scroll gives layout coordinates, then the Layout gives the line
        /// at y and the offset at x on that line.
        /// </summary>
        void Body_Touch(object sender, View.TouchEventArgs e)
        {
            var widget = (TextView)sender;
            var buffer = widget.TextFormatted;
            // Text without spans can hold no URLSpan, so the handler returns early.
            if (!(buffer is ISpanned))
                return;
            ISpannable sp = (ISpannable)buffer;

            var action = e.Event.Action;
            // Only down and up events are resolved; move and cancel events are ignored.
            if (action == MotionEventActions.Up
       || action == MotionEventActions.Down)
            {
                int x = (int)e.Event.GetX();
                int y = (int)e.Event.GetY();

                // E.g. a touch at x=40 with 16 px total left padding and no horizontal scroll is
                // looked up at x=24 in layout coordinates.
                x -= widget.TotalPaddingLeft;
                y -= widget.TotalPaddingTop;

                x += widget.ScrollX;
                y += widget.ScrollY;

                var layout = widget.Layout;
                int line = layout.GetLineForVertical(y);
                int off = layout.GetOffsetForHorizontal(line, x);

                // A span query from off to off returns spans covering that one character; only the
                // first one found is used.
                var link = sp.GetSpans(off, off, Java.Lang.Class.FromType(typeof(global::Android.Text.Style.URLSpan)));
                if (link.Length != 0)
                {

                    var data = ((global::Android.Text.Style.URLSpan)link[0]).URL;

                    Toast.MakeText(context, data, ToastLength.Short).Show();
                }
            }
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
            ItemClick?.Invoke(this, position);
        }
    }

}

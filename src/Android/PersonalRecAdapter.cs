/*
 * Binds Personal records to RecyclerView rows in one of two layouts chosen once in the
 * constructor. A list row has a body, a date, an initial-letter badge and an options area, while a
 * grid cell has only a name and the initial badge. Both layouts show the photo frame only when a
 * photo URI is set and can be applied, and both colour the badge from a palette cycled by
 * position. Taps go from the holders through OnClick and OnClickOption to the ItemClick and
 * OptionClick events, each carrying a ViewClick.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Content;
using Android.Util;
using System.Linq;
using Android.Graphics;
using Android.Views.Animations;
using Android.Net;
using Uri = Android.Net.Uri;

namespace Shared.Sydero.Android
{
    public class PersonalRecAdapter : RecyclerView.Adapter
    {
        public List<Personal> items;
        Context context;
        List<Color> Colors;

        public event EventHandler<ViewClick> ItemClick;
        public event EventHandler<ViewClick> OptionClick;

        int lastPosition = -1;
        /// <summary>
        /// Fixed for the adapter's life; OnCreateViewHolder and OnBindViewHolder both branch on it,
        /// so the holder type created always matches the cast used when binding.
        /// </summary>
        bool islist = false;

        public PersonalRecAdapter(Context context, bool islist,List<Personal> items)
        {
            this.items = items;
            this.context = context;
            this.islist = islist;
            // Palette strings from ColorHelper are parsed to Color once here rather than on every
            // bind.
            Colors = ColorHelper.GetColorList_Personal().Select(x => Color.ParseColor(x)).ToList();

        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (islist)
            {
                var itemView = LayoutInflater.From(parent.Context).
                            Inflate(Resource.Layout.PersonalItemList, parent, false);
                var vh = new PersonalListRecAdapterViewHolder(itemView, OnClick, OnClickOption);
                return vh;
            }
            else
            {
                var itemView = LayoutInflater.From(parent.Context).
                            Inflate(Resource.Layout.PersonalItemGrid, parent, false);
                var vh = new PersonalRecAdapterViewHolder(itemView, OnClick);
                return vh;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (islist)
            {
                var vh = holder as PersonalListRecAdapterViewHolder;
                var item = items[position];
                try
                {
                    // A set Photo is shown through its URI; an empty value, or any exception while
                    // parsing or setting it, hides the whole frame with Gone so it takes no space
                    // in the row.
                    if (!string.IsNullOrEmpty(item.Photo))
                    {
                        vh.Icon.SetImageURI(Uri.Parse(item.Photo));
                        vh.Frame.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        vh.Frame.Visibility = ViewStates.Gone;
                    }
                }
                catch (Exception)
                {
                    vh.Frame.Visibility = ViewStates.Gone;
                }

                vh.IconT.Text=HtmlUtilities.GetFirstLetters(item.Title,1);
                vh.From.Text = item.Title;
                vh.Body.TextFormatted= Utility.GetFormatted(item.Body);
                vh.Date.Text = DateTimeFormat.ElapsedTime(item.Date,"dd/MM/yyyy");

                // The badge colour cycles through the palette by position: with five colours,
                // position 7 uses index 2, the same as position 2.
                var posColor =  position % Colors.Count;
                var color = Colors[posColor];

                vh.IconT.SetTextColor(color);
                vh.IconT.SetBackgroundColorForShape(color,true,true);
            }
            else
            {
                var vh = holder as PersonalRecAdapterViewHolder;
                var item = items[position];
                
                try
                {
                    if(!string.IsNullOrEmpty(item.Photo))
                    {
                        vh.Icon.SetImageURI(Uri.Parse(item.Photo));
                        vh.Frame.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        vh.Frame.Visibility = ViewStates.Gone;
                    }
                }
                catch (Exception)
                {
                    vh.Frame.Visibility = ViewStates.Gone;
                }
                
                vh.From.Text = item.Title;
                vh.Title.Text = HtmlUtilities.GetFirstLetters(item.Title,1);

                var posColor = position % Colors.Count;
                var color = Colors[posColor];

                vh.Title.SetTextColor(color);
                vh.Title.SetBackgroundColorForShape(color,true,true);
            }
        }

        /// <summary>
        /// Slides up when the position is later than the last animated one and down otherwise, then
        /// records the position for the next comparison.
        /// </summary>
        void setAnimation(RecyclerView.ViewHolder holder, int position)
        {
            var animation = AnimationUtils.LoadAnimation(context,
                   position > lastPosition ?
                   Resource.Animation.slide_up_fast : Resource.Animation.slide_down_fast);
            holder.ItemView.StartAnimation(animation);
            lastPosition = position;
        }

        public override int ItemCount => items.Count;
        
        void OnClick(ViewClick position)
        {
            // The null-conditional invoke raises the event only when there are subscribers.
            ItemClick?.Invoke(this, position);
        }

        void OnClickOption(ViewClick position)
        {
            OptionClick?.Invoke(this, position);
        }
    }
}

/*
 * Builds a context menu list from Menu entries, with one of two row styles fixed by the hasimage
 * flag given to the constructor. Image rows show a drawable resource and a title; glyph rows show
 * an icon glyph in a FontAwesome typeface loaded once at construction, coloured either by a fixed
 * blue gradient or by the entry's own colour string. OnBindViewHolder picks its branch from the
 * holder's type, and a tap on any row raises ItemClick with its position.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Android.Support.V7.Widget;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Icon is a TextView here because the icon is drawn as a font glyph, not as an image.
    /// </summary>
    public class ContextMenuAdapterViewHolder : RecyclerView.ViewHolder
    {
        public TextView Icon { get; private set; }

        public TextView Title { get; private set; }

        public ContextMenuAdapterViewHolder(View itemView, Action<int> listener)
            : base(itemView)
        {

            Icon = itemView.FindViewById<TextView>(Resource.Id.icon);
            Title = itemView.FindViewById<TextView>(Resource.Id.title);

            itemView.Click += (sender, e) => listener(base.Position);
        }
    }

    /// <summary>
    /// Same shape as the glyph holder but with an ImageView, for menus that show drawable icons.
    /// </summary>
    public class ContextMenuAdapterNewViewHolder : RecyclerView.ViewHolder
    {
        public ImageView Icon { get; private set; }

        public TextView Title { get; private set; }

        public ContextMenuAdapterNewViewHolder(View itemView, Action<int> listener)
            : base(itemView)
        {

            Icon = itemView.FindViewById<ImageView>(Resource.Id.icon);
            Title = itemView.FindViewById<TextView>(Resource.Id.title);

            itemView.Click += (sender, e) => listener(base.Position);
        }
    }

    public class ContextMenuAdapter : RecyclerView.Adapter
    {
        public List<Menu> items;
        global::Android.Graphics.Typeface face;
        Context context;
        public event EventHandler<int> ItemClick;
        /// <summary>
        /// When true every glyph row gets the gradient and Icon_Color is not read; when false each
        /// entry's Icon_Color must parse as a colour.
        /// </summary>
        bool usegradient;
        bool hasimage;

        
        private static int ITEM_VIEW_TYPE_HEADER = 0;
        private static int ITEM_VIEW_TYPE_ITEM = 1;

        public bool isHeader(int position)
        {
            return position == 0;
        }

        int lastPosition = -1;

        public ContextMenuAdapter(Context context, List<Menu> items, bool usegradient = true,bool hasimage = false)
        {
            this.items = items;
            this.usegradient = usegradient;
            this.hasimage = hasimage;
            this.context = context;

            // The typeface is loaded once and shared by every glyph row instead of being loaded on
            // each bind.
            face = Fonts.Get_FontAwesome(context);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The layout depends only on hasimage, not on viewType, so all rows of one adapter
            // share one style.
            if(hasimage)
            {

                View itemView2 = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.lay_line_context_image, parent, false);

                ContextMenuAdapterNewViewHolder vh2 = new ContextMenuAdapterNewViewHolder(itemView2, OnClick);

                return vh2;
            }
            else
            {
                View itemView = LayoutInflater.From(parent.Context).
                               Inflate(Resource.Layout.lay_line_context_menu, parent, false);

                ContextMenuAdapterViewHolder vh = new ContextMenuAdapterViewHolder(itemView, OnClick);

                return vh;
            }
        }

        public void SetColorGradient(TextView view)
        {
            // Vertical gradient from y=0 to y=50 px in the view's paint coordinates; Clamp keeps
            // the end colour past 50 px, so on a taller glyph the lower part is flat second
            // colour.
            Shader textShader = new LinearGradient(0, 0, 0, 50,
                    new int[]{ Color.ParseColor("#4466ec"), Color.ParseColor("#3956C8")
    }, null, Shader.TileMode.Clamp);
            // Setting the shader on the TextView's Paint tints the glyph text itself, not the
            // background.
            view.Paint.SetShader(textShader);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var d = items[position];

            // Checks the holder type rather than hasimage; the two agree because
            // OnCreateViewHolder chose the holder from hasimage.
            if (holder is ContextMenuAdapterNewViewHolder)
            {
                ContextMenuAdapterNewViewHolder vholder = holder as ContextMenuAdapterNewViewHolder;

                vholder.Icon.SetImageResource(d.ImageIcon);

                vholder.Title.Text = d.Title;
            }

            else
            {
                ContextMenuAdapterViewHolder vholder = holder as ContextMenuAdapterViewHolder;

                vholder.Icon.Text = d.Icon;
                vholder.Icon.Typeface = face;
                vholder.Title.Text = d.Title;

                if (usegradient)
                {
                    SetColorGradient(vholder.Icon);
                }
                else
                {
                    // Parsed on each bind; a string Color.ParseColor can't read throws here.
                    vholder.Icon.SetTextColor(Color.ParseColor(d.Icon_Color));
                }
            }
        }

        void setAnimation(RecyclerView.ViewHolder holder,int position)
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
            ItemClick?.Invoke(this, position);
        }
    }

}

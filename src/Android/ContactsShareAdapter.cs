/*
 * Lists contacts in one of two modes fixed at construction: share mode uses lay_line_contactshare
 * and shows a phone number or an email, send mode uses lay_line_contactsend and shows the email.
 * Every row gets an action label whose background colour is picked by cycling through a palette
 * with the position. A photo path, when present and loadable, swaps the icon for the photo frame.
 * Taps on a row raise ItemClick with the row's position.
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

    public class ContactsShareAdapterViewHolder : RecyclerView.ViewHolder
    {
        public ImageView Icon { get; private set; }

        public TextView Name { get; private set; }

        public TextView Action { get; private set; }

        public TextView Phone { get; private set; }

        public ImageView Icon2 { get; private set; }

        public FrameLayout Frame { get; private set; }


        public ContactsShareAdapterViewHolder(View itemView, Action<int> listener)
            : base(itemView)
        {

            Icon = itemView.FindViewById<ImageView>(Resource.Id.icon);
            Name = itemView.FindViewById<TextView>(Resource.Id.name);
            Action = itemView.FindViewById<TextView>(Resource.Id.action);
            Phone = itemView.FindViewById<TextView>(Resource.Id.phone);
            Icon2 = itemView.FindViewById<ImageView>(Resource.Id.image_view);
            Frame = itemView.FindViewById<FrameLayout>(Resource.Id.image_view_frame);

            itemView.Click += (sender, e) => listener(base.Position);
        }
    }

    public class ContactsShareAdapter : RecyclerView.Adapter
    {
        public List<Contact> items;
        Context context;
        string[] array;
        /// <summary>
        /// Set once in the constructor; both the inflated layout and the texts bound for each row
        /// depend on it.
        /// </summary>
        bool sharedmode;
        public event EventHandler<int> ItemClick;

        public ContactsShareAdapter(Context context, List<Contact> items, bool sharedmode)
        {
            this.items = items;
            this.context = context;
            // Palette for the action labels; its length sets how often colours repeat down the
            // list.
            array = ColorHelper.Get_Colors_Contacts();
            this.sharedmode = sharedmode;
        }

        int lastPosition = -1;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(sharedmode ? Resource.Layout.lay_line_contactshare : Resource.Layout.lay_line_contactsend, parent, false);

            ContactsShareAdapterViewHolder vh = new ContactsShareAdapterViewHolder(itemView, OnClick);

            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ContactsShareAdapterViewHolder vholder = holder as ContactsShareAdapterViewHolder;

            var d = items[position];

            // Wraps the position so colours repeat, e.g. with 5 colours position 7 uses colour 2;
            // an empty palette makes this modulo throw.
            var actual_position = position % array.Length;

            var back = array[actual_position];

            vholder.Name.Text = d.Name;
            if(sharedmode)
            {
                vholder.Action.Text = LanguageConstants.Action_ContactShare;
                // Only the exact type string Contact_Type_Phone shows the number and any other
                // type shows the email; Equals is called on Type, so Type must not be null.
                vholder.Phone.Text = d.Type.Equals("Contact_Type_Phone") ? d.Number : d.Email;
            }
            else
            {
                vholder.Action.Text = LanguageConstants.Action_ContactSend;
                vholder.Phone.Text = d.Email;
            }

            // If parsing or loading the photo throws, the catch falls back to the icon, so a row
            // with a bad path still shows the icon.
            try
            {
                if (!string.IsNullOrEmpty(d.Photo_Path))
                {
                    // Both visibility states are set in each branch because holders are reused: a
                    // row that showed a photo must hide the frame again when bound to a contact
                    // without one.
                    vholder.Icon2.SetImageURI(global::Android.Net.Uri.Parse(d.Photo_Path));
                    vholder.Frame.Visibility = ViewStates.Visible;
                    vholder.Icon.Visibility = ViewStates.Gone;
                }
                else
                {
                    vholder.Frame.Visibility = ViewStates.Gone;
                    vholder.Icon.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception)
            {
                vholder.Frame.Visibility = ViewStates.Gone;
                vholder.Icon.Visibility = ViewStates.Visible;
            }

            // Applied after the photo branches, so the label colour is set whichever branch ran.
            Utility.SetBackgroundColorForShape(vholder.Action, back, true, false);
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
            ItemClick?.Invoke(this, position);
        }
    }

}

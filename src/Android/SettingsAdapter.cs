using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Row of a setting: its icon, its title, the current value for text rows, and the action
    /// glyph (a toggle for switches).
    /// </summary>
    public class SettingsAdapterViewHolder : RecyclerView.ViewHolder
    {
        public ImageView Icon { get; private set; }

        public TextView Title { get; private set; }

        public TextView Value { get; private set; }

        public TextView Action { get; private set; }

        public SettingsAdapterViewHolder(View itemView, Action<int> listener)
            : base(itemView)
        {
            Icon = itemView.FindViewById<ImageView>(Resource.Id.settings_icon);
            Title = itemView.FindViewById<TextView>(Resource.Id.settings_title);
            Value = itemView.FindViewById<TextView>(Resource.Id.settings_value);
            Action = itemView.FindViewById<TextView>(Resource.Id.settings_action);

            itemView.Click += (sender, e) => listener(base.AdapterPosition);
        }
    }

    /// <summary>
    /// Lists the SettingPref rows SettingsTaskLocal builds; a tap reports the row's position.
    /// </summary>
    public class SettingsAdapter : RecyclerView.Adapter
    {
        public List<SettingPref> items;
        Context context;
        Typeface tfawesome;
        public event EventHandler<int> ItemClick;

        public SettingsAdapter(Context context, List<SettingPref> items)
        {
            this.items = items;
            this.context = context;
            tfawesome = Fonts.Get_FontAwesome(context);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.card_item_settings, parent, false);

            return new SettingsAdapterViewHolder(itemView, OnClick);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vholder = holder as SettingsAdapterViewHolder;
            var item = items[position];

            vholder.Title.Text = item.Title;
            vholder.Icon.SetImageResource(item.ImageIcon);
            if (!string.IsNullOrEmpty(item.Tint))
            {
                vholder.Icon.SetColorFilter(Color.ParseColor(item.Tint));
            }

            // Only text rows show their value (the account address); toggles and dialogue rows
            // show it through the action glyph.
            if (item.Category == Constants.Settings_Category_Type_Text)
            {
                vholder.Value.Text = item.Value;
                vholder.Value.Visibility = ViewStates.Visible;
            }
            else
            {
                vholder.Value.Visibility = ViewStates.Gone;
            }

            vholder.Action.Typeface = tfawesome;
            vholder.Action.Text = item.Category_Icon;
            vholder.Action.SetTextColor(Color.ParseColor(item.Category_Icon_Color));
            vholder.Action.SetTextSize(global::Android.Util.ComplexUnitType.Sp, float.Parse(item.Category_Icon_Size));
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

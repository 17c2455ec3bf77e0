/*
 * Holds the views of two placeholder rows for lists: a text-only line, and an image state with a
 * title and an action button whose tap reports the row's adapter position.
 */
using System;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;

namespace Shared.Sydero.Android
{
    public class EmptyViewHolder : RecyclerView.ViewHolder
    {
        public TextView EmtyText { get; private set; }

        public EmptyViewHolder(View itemView)
            : base(itemView)
        {
           
            EmtyText = itemView.FindViewById<TextView>(Resource.Id.load_view);
        }
    }

    public class EmptyImageViewHolder : RecyclerView.ViewHolder
    {
        public TextView Title { get; private set; }

        public TextView Action { get; private set; }

        public CardView ActionLayout { get; private set; }

        public ImageView Icon { get; private set; }

        public EmptyImageViewHolder(View itemView,Action<int> listener)
            : base(itemView)
        {
            Title = itemView.FindViewById<TextView>(Resource.Id.title);
            Icon = itemView.FindViewById<ImageView>(Resource.Id.icona);
            Action = itemView.FindViewById<TextView>(Resource.Id.button_action);
            ActionLayout = itemView.FindViewById<CardView>(Resource.Id.button_layout);

            // The listener is on the button card, not the whole row, and reads AdapterPosition at
            // tap time, which can be -1 while the adapter has no position for the holder.
            ActionLayout.Click += (sender, e) => listener(AdapterPosition);
        }
    }
}

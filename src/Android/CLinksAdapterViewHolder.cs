using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Row of CLinksAdapter: the group title over the grid of its links.
    /// </summary>
    public class CLinksAdapterViewHolder : RecyclerView.ViewHolder
    {
        public TextView Title { get; private set; }

        public RecyclerView Rec { get; private set; }

        public CLinksAdapterViewHolder(View itemView)
            : base(itemView)
        {
            Title = itemView.FindViewById<TextView>(Resource.Id.clinkTitle);
            Rec = itemView.FindViewById<RecyclerView>(Resource.Id.clinkList);
        }
    }
}

/*
 * Adds equal spacing around RecyclerView items. Every item gets space on its left, right and
 * bottom, and only the item at layout position 0 also gets it on top. With space 8, the gap
 * between neighbours is therefore 8 rather than 16.
 */
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;

namespace Shared.Sydero.Android
{
    public class ItemOffsetDecoration : RecyclerView.ItemDecoration
    {
        private int space;

        public ItemOffsetDecoration(int space)
        {
            this.space = space;
        }

        public override void
        GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            outRect.Left = space;
            outRect.Right = space;
            outRect.Bottom = space;

            if (parent.GetChildLayoutPosition(view) == 0)
            {
                outRect.Top = space;
            }
            else
            {
                outRect.Top = 0;
            }
        }
    }
}

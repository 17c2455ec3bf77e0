/*
 * Makes smooth scrolls honour a caller-chosen duration by estimating the pixel distance to the
 * target position and handing it, with that duration, to a custom SmoothScroller.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using System;

namespace Shared.Sydero.Android
{
    public class ScrollingLinearLayoutManager : LinearLayoutManager
    {
        public int duration;

        public ScrollingLinearLayoutManager(Context context, int orientation, bool reverseLayout, int duration) : base(context, orientation, reverseLayout)
        {
            this.duration = duration;
        }

        public override void SmoothScrollToPosition(RecyclerView recyclerView, RecyclerView.State state, int position) 
        {
            View firstVisibleChild = recyclerView.GetChildAt(0);
            int itemHeight = firstVisibleChild.Height;
            int currentPosition = recyclerView.GetChildAdapterPosition(firstVisibleChild);

            // Estimates distance from the first visible child's height, e.g. from position 2 to 7
            // with 120-pixel rows gives 600; when already at the target row it falls back to that
            // child's vertical offset. A laid-out child must exist, since its height is read.
            int distanceInPixels = Math.Abs((currentPosition - position) * itemHeight);
            if (distanceInPixels == 0)
            {
                distanceInPixels = (int)Math.Abs(firstVisibleChild.GetY());
            }

            SmoothScroller smoothScroller = new SmoothScroller(recyclerView.Context, distanceInPixels, duration);
            smoothScroller.TargetPosition = position;
            StartSmoothScroll(smoothScroller);
        }
    }
}

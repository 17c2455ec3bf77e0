/*
 * Controls how long a RecyclerView smooth scroll takes toward a target position, spreading a total
 * duration over the distance supplied by ScrollingLinearLayoutManager.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using System;

namespace Shared.Sydero.Android
{
    public class SmoothScroller : LinearSmoothScroller
    {
        public static int TARGET_SEEK_SCROLL_DISTANCE_PX = 10000;

        public float distanceInPixels;
        public float duration;

        public SmoothScroller(Context context, int distanceInPixels, int duration) : base(context)
        {
            this.distanceInPixels = distanceInPixels;
            float millisecondsPerPx = CalculateSpeedPerPixel(context.Resources.DisplayMetrics);
            // Below 10000 pixels the duration comes from the base per-pixel speed, e.g. 600 px at
            // 0.5 ms per px gives 300 ms; longer distances use the duration passed in.
            this.duration = distanceInPixels < TARGET_SEEK_SCROLL_DISTANCE_PX ? (int)(Math.Abs(distanceInPixels) * millisecondsPerPx) : duration;
        }

        public override PointF ComputeScrollVectorForPosition(int targetPosition)
        {
            return base.ComputeScrollVectorForPosition(targetPosition);
        }

        protected override int CalculateTimeForScrolling(int dx)
        {
            // A zero distance falls back to the base timing instead of dividing by zero; otherwise
            // each step gets its share, e.g. 200 of 600 px with 300 ms gives 100 ms.
            if (distanceInPixels == 0)
                return base.CalculateTimeForScrolling(dx);
            float proportion = (float)dx / distanceInPixels;
            return (int)(duration * proportion);
        }
    }
}

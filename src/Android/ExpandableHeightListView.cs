/*
 * A ListView that, when expanded, measures itself tall enough for every row and pins its layout
 * height to that size, so it can sit inside a scrolling parent. Otherwise it measures normally.
 * setExpanded only stores the flag, which takes effect on the next measure pass.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace Shared.Sydero.Android
{
    public class ExpandableHeightListView : ListView
    {
        private bool expanded = false;

        public ExpandableHeightListView(global::Android.Content.Context context)
        : base(context)
        {
        }

        public ExpandableHeightListView(global::Android.Content.Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public ExpandableHeightListView(global::Android.Content.Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }

        public bool isExpanded()
        {
            return expanded;
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            if (isExpanded())
            { // Calculate entire height by providing a very large height hint.
                // MeasureSpec keeps the mode in the top two bits, so the size must fit in 30 bits.
                // Shifting Integer.MaxValue right by two gives 536870911, the largest usable hint.
                int expandSpec = View.MeasureSpec.MakeMeasureSpec(Integer.MaxValue >> 2,
                        MeasureSpecMode.AtMost);
                base.OnMeasure(widthMeasureSpec, expandSpec);

                ViewGroup.LayoutParams layoutParams = LayoutParameters;
                // Writing the measured height back into the layout params keeps later layouts at
                // the full height.
                layoutParams.Height = MeasuredHeight;
            }
            else
            {
                base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            }
        }

        public void setExpanded(bool expanded)
        {
            this.expanded = expanded;
        }
    }
}

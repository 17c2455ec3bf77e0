/*
 * A ViewPager that, when the parent leaves its height open, sizes itself to its tallest child, and
 * that never handles or intercepts touch input, so it does not page by dragging.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;

namespace Shared.Sydero.Android
{
    public class DViewPager : ViewPager
    {
        public DViewPager(Context context) : base(context)
        {
        }

        public DViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Only an Unspecified or AtMost height is replaced; an Exactly height from the parent
            // goes straight to the final base call unchanged.
            var mode = MeasureSpec.GetMode(heightMeasureSpec);
            if (mode == MeasureSpecMode.Unspecified || mode == MeasureSpecMode.AtMost)
            {
                //super has to be called in the beginning so the child views can be initialized.
                base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

                // Each child is measured with the pager's width spec and an unbounded height so it
                // reports its natural height, and the largest is kept. For example, children of
                // 120, 300 and 80 px give 300; with no children the height stays 0.
                int height = 0;
                for (int i = 0; i < ChildCount; i++)
                {
                    View child = GetChildAt(i);
                    child.Measure(widthMeasureSpec, MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
                    int childHeight = child.MeasuredHeight;
                    if (childHeight > height)
                    {
                        height = childHeight;
                    }
                }

                // The tallest height becomes an exact spec, so the second base call lays out every
                // page at that one height.
                heightMeasureSpec = MeasureSpec.MakeMeasureSpec(height, MeasureSpecMode.Exactly);
            }

            //super has to be called again so the new specs are treated as exact measurements
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        /// <summary>
        /// Returning false declines every touch, so the pager itself never drags between pages.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            return false;
        }

        /// <summary>
        /// Never intercepts, so touches go on to the page content.
        /// </summary>
        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return false;
        }

        /// <summary>
        /// Resolves a height from a spec. Exactly returns the spec size. Otherwise it takes the
        /// view's measured height, or 0 for a null view, capped at the spec size under AtMost. For
        /// example, AtMost 200 with a 350 px view gives 200.
        /// </summary>
        private int measureHeight(int measureSpec, View view)
        {
            var result = 0;

            var specMode = MeasureSpec.GetMode(measureSpec);
            var specSize = MeasureSpec.GetSize(measureSpec);

            if (specMode == MeasureSpecMode.Exactly)
            {
                result = specSize;
            }
            else
            {
                // set the height from the base view if available
                if (view != null)
                {
                    result = view.MeasuredHeight;
                }

                if (specMode == MeasureSpecMode.AtMost)
                {
                    result = Math.Min(result, specSize);
                }
            }

            return result;
        }
    }
}

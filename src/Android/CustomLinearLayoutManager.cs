/*
 * Sizes a RecyclerView to fit its content: for each item it gets, binds and measures a child from
 * the recycler, sums the child sizes along the orientation and takes the first child's size across
 * it. An exact spec from the parent then overrides the content size on that axis, while AtMost and
 * Unspecified keep the content size. Sizes pass through the shared mMeasuredDimension buffer,
 * which measureScrapChild writes and OnMeasure reads right after each call.
 */
using Android.Content;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Views;

namespace Shared.Sydero.Android
{
    public class CustomLinearLayoutManager : LinearLayoutManager
    {
        /// <summary>
        /// Reused scratch buffer: index 0 is width and index 1 is height, both including the
        /// child's margins.
        /// </summary>
        int[] mMeasuredDimension = new int[2];

        public CustomLinearLayoutManager(Context context, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout)
        {
        }

        public override void OnMeasure(RecyclerView.Recycler recycler, RecyclerView.State state, int widthSpec, int heightSpec)
        {
            var widthMode = View.MeasureSpec.GetMode(widthSpec);
            var heightMode = View.MeasureSpec.GetMode(heightSpec);

            var widthSize = View.MeasureSpec.GetSize(widthSpec);
            var heightSize = View.MeasureSpec.GetSize(heightSpec);

            int width = 0;
            int height = 0;

            // Every item is measured, so the work on each measure pass grows with ItemCount.
            for (int i = 0; i < ItemCount; i++)
            {
                if (Orientation == Horizontal)
                {
                    measureScrapChild(recycler, i, View.MeasureSpec.MakeMeasureSpec(i, MeasureSpecMode.Unspecified),
                            heightSpec,
                            mMeasuredDimension);

                    width = width + mMeasuredDimension[0];
                    // Only the first child sets the cross-axis size; e.g. in a horizontal list
                    // with children 40 and 60 px tall the height is 40.
                    if (i == 0)
                    {
                        height = mMeasuredDimension[1];
                    }
                }
                else
                {
                    measureScrapChild(recycler, i, widthSpec,
                            View.MeasureSpec.MakeMeasureSpec(i, MeasureSpecMode.Unspecified),
                            mMeasuredDimension);
                    // Heights add up along a vertical list, e.g. three rows of 48 px give 144 px
                    // before the height mode is applied.
                    height = height + mMeasuredDimension[1];
                    if (i == 0)
                    {
                        width = mMeasuredDimension[0];
                    }
                }
            }
            // Exactly replaces the content width with the parent's size; the AtMost case keeps the
            // sum even when it is larger than widthSize.
            switch (widthMode)
            {
                case MeasureSpecMode.Exactly:
                    width = widthSize;
                    break;
                case MeasureSpecMode.AtMost:
                    break;
                case MeasureSpecMode.Unspecified:
                default:
                    break;
            }

            switch (heightMode)
            {
                case MeasureSpecMode.Exactly:
                    height = heightSize;
                    break;
                case MeasureSpecMode.AtMost:
                    break;
                case MeasureSpecMode.Unspecified:
                default:
                    break;
            }

            // Records the computed size for this pass in place of the base class's measuring.
            SetMeasuredDimension(width, height);
        }

        void measureScrapChild(RecyclerView.Recycler recycler,
               int position,
               int widthSpec, int heightSpec,
               int[] measuredDimension)
        {
            // Gets a view for the position from the recycler and binds it, so its measured size
            // reflects that item's data.
            var view = recycler.GetViewForPosition(position);

            recycler.BindViewToPosition(view, position);


            if (view != null)
            {

                var p = (RecyclerView.LayoutParams)view.LayoutParameters;
                // Child specs combine the parent spec, this manager's padding and the child's
                // LayoutParams size, the way a ViewGroup measures a normal child.
                int childWidthSpec = ViewGroup.GetChildMeasureSpec(widthSpec,
                        PaddingLeft + PaddingRight, p.Width);
                int childHeightSpec = ViewGroup.GetChildMeasureSpec(heightSpec,
                        PaddingTop + PaddingBottom, p.Height);
                view.Measure(childWidthSpec, childHeightSpec);
                // Margins are added so the sums match the space each child takes in the layout.
                measuredDimension[0] = view.MeasuredWidth + p.LeftMargin + p.RightMargin;
                measuredDimension[1] = view.MeasuredHeight + p.BottomMargin + p.TopMargin;
                // The view goes back to the recycler after measuring so the later layout pass can
                // reuse it.
                recycler.RecycleView(view);
            }
        }

    }
}

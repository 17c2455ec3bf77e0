/*
 * Triggers paged loading for a RecyclerView laid out by a LinearLayoutManager. Each scroll event
 * compares how many items remain past the visible window with a threshold, then calls the
 * subclass's onLoadMore with the next page number. After that it waits until the item count grows
 * before allowing another request.
 */
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;

namespace Shared.Sydero.Android
{
    public abstract class EndlessRecyclerOnScrollListener : RecyclerView.OnScrollListener
    {
        public static string TAG = "EndlessRecyclerOnScrollListener";

        private int previousTotal = 0;
        private bool loading = true;
        private int visibleThreshold = 1;
        int firstVisibleItem, visibleItemCount, totalItemCount;
        int current_page = 1;
        LinearLayoutManager mLinearLayoutManager;
        public abstract void onLoadMore(int current_page);

        public EndlessRecyclerOnScrollListener(LinearLayoutManager linearLayoutManager)
        {
            this.mLinearLayoutManager = linearLayoutManager;
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);

            visibleItemCount = recyclerView.ChildCount;
            totalItemCount = mLinearLayoutManager.ItemCount;
            firstVisibleItem = mLinearLayoutManager.FindFirstVisibleItemPosition();

            // While a load is pending, it counts as finished once the total exceeds the previous
            // total by more than one; e.g. previousTotal 0 with 10 items clears the flag and
            // stores 10.
            if (loading)
            {
                if (totalItemCount > previousTotal + 1)
                {
                    loading = false;
                    previousTotal = totalItemCount;
                }
            }
            // Loads when at most visibleThreshold items remain below the window: with 10 items, 5
            // visible and first position 4, 10−5=5 is not greater than 4+1, so page 2 is
            // requested, since paging starts at 1.
            if (!loading && !((totalItemCount - visibleItemCount) > (firstVisibleItem + visibleThreshold)))
            {
                current_page++;
                onLoadMore(current_page);
                loading = true;
            }

         

        }
    }
}

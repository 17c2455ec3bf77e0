/*
 * A scroll listener that disables the list while the user drags it and enables it again once the
 * list flings or settles.
 */
using Android.Runtime;
using Android.Widget;

namespace Shared.Sydero.Android
{
    public class ScrollHelper : Java.Lang.Object, AbsListView.IOnScrollListener
    {
        public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {

        }

        public void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState)
        {
            view.Enabled = (scrollState != ScrollState.TouchScroll);
        }
    }
}

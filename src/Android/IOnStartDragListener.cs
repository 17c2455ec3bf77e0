using Android.Support.V7.Widget;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Lets a view holder ask for its own drag to start.
    /// </summary>
    public interface IOnStartDragListener
    {

        /**
	     * Called when a view is requesting a start of a drag.
	     *
	     * @param viewHolder The holder of the view to drag.
	     */
        void OnStartDrag(RecyclerView.ViewHolder viewHolder);

    }
}

/*
 * Declares callbacks for swipe handling on RecyclerView items, matching the selection, drawing,
 * clear-view and swipe hooks of the support library's ItemTouchHelper callback, with onSwiped also
 * receiving the item's adapter position.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Util;
using Android.Views;
using Android.Widget;
namespace Shared.Sydero.Android
{
	public interface SwipeListener
	{

		void onSwiped(RecyclerView.ViewHolder viewHolder, int direction, int position);
		void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState);
		void OnChildDrawOver(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive);
		void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);
		void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive);


		/// <summary>
		/// Exposes an IItemTouchUIUtil, the support-library helper that applies drawing and
		/// view-clearing to an item view.
		/// </summary>
		IItemTouchUIUtil SwipeTouchUIUtil { get; set; }

	}

}

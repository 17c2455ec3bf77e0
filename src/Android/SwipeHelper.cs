using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Swipe callback of a mail list: every step of a row's swipe goes to the SwipeListener, which
    /// draws only the row's foreground. Rows cannot be moved.
    /// </summary>
    public class SwipeHelper : ItemTouchHelper.SimpleCallback
    {
        private SwipeListener listener;

        /// <summary>
        /// The listener gets the default drawing helper here, since it draws with it.
        /// </summary>
        public SwipeHelper(int dragDirs, int swipeDirs, SwipeListener listener) : base(dragDirs, swipeDirs)
        {
            this.listener = listener;
            this.listener.SwipeTouchUIUtil = ItemTouchHelper.Callback.DefaultUIUtil;
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            return false;
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            listener.onSwiped(viewHolder, direction, viewHolder.AdapterPosition);
        }

        public override void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState)
        {
            listener.OnSelectedChanged(viewHolder, actionState);
        }

        public override void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            listener.OnChildDraw(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
        }

        public override void OnChildDrawOver(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            listener.OnChildDrawOver(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
        }

        public override void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            listener.ClearView(recyclerView, viewHolder);
        }
    }
}

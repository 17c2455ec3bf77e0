// Stand-in for the support library's ItemTouchHelper (swipe on list rows, RecyclerView.SwipeRow) and FileProvider (content uris for files, and the file behind each).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Android.Support.V7.Widget.Helper
{
    /// <summary>
    /// Swipe and drag on a RecyclerView. A swipe (SwipeItem, as a finger would do it) selects the row,
    /// draws it moved, then reports OnSwiped and clears the row, in Android's order.
    /// </summary>
    public partial class ItemTouchHelper : RecyclerView.ItemDecoration
    {
        public const int Up = 1, Down = 2, Left = 4, Right = 8, Start = 16, End = 32;
        public const int ActionStateIdle = 0, ActionStateSwipe = 1, ActionStateDrag = 2;

        readonly Callback callback;
        RecyclerView recyclerView;

        public ItemTouchHelper(Callback callback) { this.callback = callback; }

        public void AttachToRecyclerView(RecyclerView view)
        {
            recyclerView = view;
            view?.AddItemDecoration(this);
        }

        public bool SwipeItem(int position, int direction)
        {
            var holder = recyclerView?.FindViewHolderForAdapterPosition(position);
            if (holder == null || ((callback.GetMovementFlags(recyclerView, holder) >> 8) & direction) == 0) return false;
            float dX = direction == Left ? -recyclerView.Width : direction == Right ? recyclerView.Width : 0;
            callback.OnSelectedChanged(holder, ActionStateSwipe);
            callback.OnChildDraw(new Canvas(), recyclerView, holder, dX, 0, ActionStateSwipe, true);
            callback.OnChildDrawOver(new Canvas(), recyclerView, holder, dX, 0, ActionStateSwipe, true);
            callback.OnSwiped(holder, direction);
            callback.ClearView(recyclerView, holder);
            return true;
        }

        public abstract partial class Callback : Java.Lang.Object
        {
            public static IItemTouchUIUtil DefaultUIUtil { get; } = new DefaultItemTouchUIUtil();
            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);
            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);
            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);
            public virtual void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState) { if (viewHolder != null) DefaultUIUtil.OnSelected(viewHolder.ItemView); }
            public virtual void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) { DefaultUIUtil.OnDraw(c, recyclerView, viewHolder.ItemView, dX, dY, actionState, isCurrentlyActive); }
            public virtual void OnChildDrawOver(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) { DefaultUIUtil.OnDrawOver(c, recyclerView, viewHolder.ItemView, dX, dY, actionState, isCurrentlyActive); }
            public virtual void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) { DefaultUIUtil.ClearView(viewHolder.ItemView); }
            public static int MakeMovementFlags(int dragFlags, int swipeFlags) { return (swipeFlags << 8) | dragFlags; }
        }

        public abstract partial class SimpleCallback : Callback
        {
            public int DefaultDragDirs { get; set; }
            public int DefaultSwipeDirs { get; set; }
            protected SimpleCallback(int dragDirs, int swipeDirs) { DefaultDragDirs = dragDirs; DefaultSwipeDirs = swipeDirs; }
            public virtual int GetDragDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) { return DefaultDragDirs; }
            public virtual int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) { return DefaultSwipeDirs; }
            public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) { return MakeMovementFlags(GetDragDirs(recyclerView, viewHolder), GetSwipeDirs(recyclerView, viewHolder)); }
        }

        /// <summary>Keeps the row's offset as its translation, as Android's default does.</summary>
        class DefaultItemTouchUIUtil : Java.Lang.Object, IItemTouchUIUtil
        {
            public void OnDraw(Canvas c, RecyclerView recyclerView, View view, float dX, float dY, int actionState, bool isCurrentlyActive) { if (view != null) { view.TranslationX = dX; view.TranslationY = dY; } }
            public void OnDrawOver(Canvas c, RecyclerView recyclerView, View view, float dX, float dY, int actionState, bool isCurrentlyActive) { }
            public void ClearView(View view) { if (view != null) { view.TranslationX = 0; view.TranslationY = 0; } }
            public void OnSelected(View view) { }
        }
    }
}

namespace Android.Support.V7.Widget
{
    public partial class RecyclerView
    {
        /// <summary>A finger's swipe on the row at the position, through the swipe helper attached to the list.</summary>
        public bool SwipeRow(int position, int direction)
        {
            return decorations.OfType<Helper.ItemTouchHelper>().Any(h => h.SwipeItem(position, direction));
        }
    }
}

namespace Android.Support.V4.Content
{
    /// <summary>content://authority/files/... for a file, as the app's FileProvider paths give it.</summary>
    public partial class FileProvider : Java.Lang.Object
    {
        /// <summary>The file behind each uri handed out, as the provider serves it to a viewer.</summary>
        public static readonly System.Collections.Concurrent.ConcurrentDictionary<string, string> Files = new System.Collections.Concurrent.ConcurrentDictionary<string, string>();
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            var uri = Android.Net.Uri.Parse("content://" + authority + "/files/" + Uri.EscapeUriString(file.Name));
            Files[uri.ToString()] = file.AbsolutePath;
            return uri;
        }
    }
}

namespace Android.Text.Style
{
    /// <summary>Draws its range in the given typeface (an icon font, for instance).</summary>
    public partial class TypefaceSpan : CharacterStyle
    {
        public TypefaceSpan(Android.Graphics.Typeface typeface) { Typeface = typeface; }
        public Android.Graphics.Typeface Typeface { get; }
    }
}

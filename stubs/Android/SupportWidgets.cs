// Stand-in for the Android support libraries' widgets (RecyclerView, ViewPager, TabLayout,
// DrawerLayout, Toolbar, design widgets): lists and pagers bind their items, tabs and drawers keep
// their state and raise the app's handlers.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.Widget
{
    public partial class Toolbar : ViewGroup
    {
        public Toolbar(Context c) : base(c) { } public Toolbar(Context c, Android.Util.IAttributeSet a) : base(c) { }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public IMenu Menu { get; } = new StandIn.Menu();
        public event EventHandler NavigationClick;
        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        public void SetTitleTextColor(Android.Graphics.Color c) { }
        public void SetNavigationIcon(int resId) { }
        public void InflateMenu(int resId) { StandIn.Layouts.InflateMenu(Context, resId, Menu); }
        public bool ClickMenuItem(IMenuItem item) { if (MenuItemClick == null) return false; var a = new MenuItemClickEventArgs(item); MenuItemClick(this, a); return true; }
        public void ClickNavigation() { NavigationClick?.Invoke(this, EventArgs.Empty); }
        /// <summary>A tap on the toolbar is a tap on its navigation button when it has one.</summary>
        public bool HasNavigation { get { return NavigationClick != null; } }
        public override bool PerformClick() { if (HasNavigation) { ClickNavigation(); return true; } return base.PerformClick(); }
        public partial class MenuItemClickEventArgs : EventArgs { public MenuItemClickEventArgs(IMenuItem item) { Item = item; } public IMenuItem Item { get; } public bool Handled { get; set; } = true; }
    }

    public partial class CardView : FrameLayout
    {
        public CardView(Context c) : base(c) { } public CardView(Context c, Android.Util.IAttributeSet a) : base(c) { }
        public float Radius { get; set; }
        public float CardElevation { get; set; }
        public void SetCardBackgroundColor(Android.Graphics.Color c) { }
        public void SetCardBackgroundColor(int c) { }
    }

    public partial class AppCompatTextView : TextView { public AppCompatTextView(Context c) : base(c) { } public AppCompatTextView(Context c, Android.Util.IAttributeSet a) : base(c) { } }
    public partial class AppCompatEditText : EditText { public AppCompatEditText(Context c) : base(c) { } public AppCompatEditText(Context c, Android.Util.IAttributeSet a) : base(c) { } }
    public partial class AppCompatButton : Button { public AppCompatButton(Context c) : base(c) { } public AppCompatButton(Context c, Android.Util.IAttributeSet a) : base(c) { } }
    public partial class AppCompatImageView : ImageView { public AppCompatImageView(Context c) : base(c) { } public AppCompatImageView(Context c, Android.Util.IAttributeSet a) : base(c) { } }
    public partial class SwitchCompat : CompoundButton { public SwitchCompat(Context c) : base(c) { } public SwitchCompat(Context c, Android.Util.IAttributeSet a) : base(c) { } }

    /// <summary>Binding asks the adapter for every item, so the screen shows them all.</summary>
    public partial class RecyclerView : ViewGroup
    {
        public RecyclerView(Context c) : base(c) { } public RecyclerView(Context c, Android.Util.IAttributeSet a) : base(c) { } public RecyclerView(Context c, Android.Util.IAttributeSet a, int s) : base(c) { }
        protected RecyclerView(IntPtr h, Android.Runtime.JniHandleOwnership t) : base(h, t) { }
        Adapter adapter;
        LayoutManager layout;
        readonly List<OnScrollListener> scrollListeners = new List<OnScrollListener>();
        readonly List<ItemDecoration> decorations = new List<ItemDecoration>();
        internal readonly List<ViewHolder> Holders = new List<ViewHolder>();
        public bool HasFixedSize { get; set; }
        public bool NestedScrollingEnabled { get; set; } = true;
        public Adapter GetAdapter() { return adapter; }
        public void SetAdapter(Adapter a) { adapter?.Detach(this); adapter = a; a?.Attach(this); Rebind(); }
        public LayoutManager GetLayoutManager() { return layout; }
        public void SetLayoutManager(LayoutManager l) { layout = l; if (l != null) l.Recycler = this; }
        public void SetHasFixedSize(bool b) { HasFixedSize = b; }
        public void AddOnScrollListener(OnScrollListener l) { scrollListeners.Add(l); }
        public void ClearOnScrollListeners() { scrollListeners.Clear(); }
        public void RemoveOnScrollListener(OnScrollListener l) { scrollListeners.Remove(l); }
        public void SetOnScrollListener(OnScrollListener l) { scrollListeners.Clear(); scrollListeners.Add(l); }
        public void AddItemDecoration(ItemDecoration d) { decorations.Add(d); }
        public void SetItemAnimator(ItemAnimator a) { }
        public ItemAnimator GetItemAnimator() { return null; }
        public void SetNestedScrollingEnabled(bool b) { NestedScrollingEnabled = b; }
        public void SetRecycledViewPool(RecycledViewPool p) { }
        public void ScrollToPosition(int position) { layout?.ScrollTo(position); }
        public void SmoothScrollToPosition(int position) { ScrollToPosition(position); }
        public void SmoothScrollBy(int dx, int dy) { Scroll(dy); }
        public int GetChildLayoutPosition(View child) { return GetChildAdapterPosition(child); }
        public void SwapAdapter(Adapter a, bool removeAndRecycleExistingViews) { SetAdapter(a); }
        public int GetChildAdapterPosition(View child) { var h = Holders.FirstOrDefault(x => x.ItemView == child); return h?.AdapterPosition ?? -1; }
        public ViewHolder FindViewHolderForAdapterPosition(int position) { return Holders.FirstOrDefault(x => x.AdapterPosition == position); }
        public ViewHolder GetChildViewHolder(View child) { return Holders.FirstOrDefault(x => x.ItemView == child); }
        public bool IsComputingLayout { get { return false; } }

        /// <summary>Scrolls as a finger would: the app's scroll listeners see the movement.</summary>
        public void Scroll(int dy)
        {
            layout?.ScrollTo(dy > 0 ? (adapter?.ItemCount ?? 1) - 1 : 0);
            ScrollState = ScrollStateDragging;
            foreach (var l in scrollListeners.ToArray()) { l.OnScrollStateChanged(this, ScrollStateDragging); l.OnScrolled(this, 0, dy); }
            ScrollState = ScrollStateIdle;
            foreach (var l in scrollListeners.ToArray()) l.OnScrollStateChanged(this, ScrollStateIdle);
        }
        public const int ScrollStateIdle = 0, ScrollStateDragging = 1, ScrollStateSettling = 2;

        internal void Rebind()
        {
            RemoveAllViews();
            Holders.Clear();
            if (adapter == null) return;
            int count = adapter.ItemCount;
            for (int i = 0; i < count; i++)
            {
                var holder = adapter.CreateHolder(this, adapter.GetItemViewType(i));
                holder.position = i;
                holder.ItemViewType = adapter.GetItemViewType(i);
                adapter.OnBindViewHolder(holder, i, new List<Java.Lang.Object>());
                Holders.Add(holder);
                AddView(holder.ItemView);
            }
        }

        public abstract partial class Adapter : Java.Lang.Object
        {
            protected Adapter() { }
            protected Adapter(IntPtr h, Android.Runtime.JniHandleOwnership t) { }
            readonly List<RecyclerView> views = new List<RecyclerView>();
            readonly List<AdapterDataObserver> observers = new List<AdapterDataObserver>();
            internal void Attach(RecyclerView v) { views.Add(v); OnAttachedToRecyclerView(v); }
            internal void Detach(RecyclerView v) { views.Remove(v); OnDetachedFromRecyclerView(v); }
            internal ViewHolder CreateHolder(ViewGroup parent, int type) { return OnCreateViewHolder(parent, type); }
            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) { OnBindViewHolder(holder, position); }
            public virtual int GetItemViewType(int position) { return 0; }
            public virtual long GetItemId(int position) { return -1; }
            public bool HasStableIds { get; set; }
            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView) { }
            public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView) { }
            public virtual void OnViewRecycled(Java.Lang.Object holder) { }
            public virtual void OnViewAttachedToWindow(Java.Lang.Object holder) { }
            public virtual void OnViewDetachedFromWindow(Java.Lang.Object holder) { }
            public void RegisterAdapterDataObserver(AdapterDataObserver o) { observers.Add(o); }
            public void UnregisterAdapterDataObserver(AdapterDataObserver o) { observers.Remove(o); }
            void Changed() { foreach (var v in views.ToArray()) v.Rebind(); foreach (var o in observers.ToArray()) o.OnChanged(); }
            public void NotifyDataSetChanged() { Changed(); }
            public void NotifyItemChanged(int position) { Changed(); }
            public void NotifyItemChanged(int position, Java.Lang.Object payload) { Changed(); }
            public void NotifyItemInserted(int position) { Changed(); }
            public void NotifyItemRemoved(int position) { Changed(); }
            public void NotifyItemMoved(int from, int to) { Changed(); }
            public void NotifyItemRangeChanged(int start, int count) { Changed(); }
            public void NotifyItemRangeInserted(int start, int count) { Changed(); }
            public void NotifyItemRangeRemoved(int start, int count) { Changed(); }
        }

        public abstract partial class AdapterDataObserver : Java.Lang.Object { public virtual void OnChanged() { } }

        public abstract partial class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView; }
            protected ViewHolder(IntPtr h, Android.Runtime.JniHandleOwnership t) { }
            public View ItemView { get; }
            internal int position = -1;
            public int AdapterPosition { get { return position; } }
            public int LayoutPosition { get { return position; } }
            public int OldPosition { get { return position; } }
            public int Position { get { return position; } }
            public int ItemViewType { get; internal set; }
            public bool IsRecyclable { get; set; } = true;
            public void SetIsRecyclable(bool b) { IsRecyclable = b; }
        }

        public abstract partial class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView Recycler;
            internal int FirstVisible;
            public int ItemCount { get { return Recycler?.GetAdapter()?.ItemCount ?? 0; } }
            public int ChildCount { get { return Recycler?.ChildCount ?? 0; } }
            public View GetChildAt(int i) { return Recycler?.GetChildAt(i); }
            public View FindViewByPosition(int position) { return Recycler?.GetChildAt(position); }
            public virtual void ScrollToPosition(int position) { ScrollTo(position); }
            internal void ScrollTo(int position) { FirstVisible = Math.Max(0, Math.Min(position, Math.Max(0, ItemCount - 1))); }
            public virtual bool CanScrollVertically() { return true; }
            public bool AutoMeasureEnabled { get; set; }
            public virtual void OnLayoutChildren(Recycler recycler, State state) { }
            public virtual void SmoothScrollToPosition(RecyclerView recyclerView, State state, int position) { ScrollTo(position); }
            public virtual bool SupportsPredictiveItemAnimations() { return false; }
            public void StartSmoothScroll(SmoothScroller s) { s.LayoutManager = this; ScrollTo(s.TargetPosition); }
            public virtual int ScrollVerticallyBy(int dy, Recycler recycler, State state) { return dy; }
            public virtual void OnMeasure(Recycler recycler, State state, int widthSpec, int heightSpec) { }
            public void SetMeasuredDimension(int widthSize, int heightSize) { if (Recycler != null) { Recycler.Width = widthSize; Recycler.Height = heightSize; } }
            public int PaddingLeft { get { return Recycler?.PaddingLeft ?? 0; } }
            public int PaddingRight { get { return Recycler?.PaddingRight ?? 0; } }
            public int PaddingTop { get { return Recycler?.PaddingTop ?? 0; } }
            public int PaddingBottom { get { return Recycler?.PaddingBottom ?? 0; } }
        }
        /// <summary>Gives the layout manager bound item views of its list.</summary>
        public partial class Recycler : Java.Lang.Object
        {
            internal RecyclerView Owner;
            public View GetViewForPosition(int position)
            {
                var a = Owner.adapter;
                var holder = a.CreateHolder(Owner, a.GetItemViewType(position));
                if (holder.ItemView.LayoutParameters == null) holder.ItemView.LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
                BindViewToPosition(holder.ItemView, position, holder);
                return holder.ItemView;
            }
            public void BindViewToPosition(View view, int position) { }
            void BindViewToPosition(View view, int position, ViewHolder holder) { holder.position = position; Owner.adapter.OnBindViewHolder(holder, position, new List<Java.Lang.Object>()); }
            public void RecycleView(View view) { }
        }
        public new partial class LayoutParams : ViewGroup.MarginLayoutParams { public LayoutParams(int w, int h) : base(w, h) { } public LayoutParams(ViewGroup.LayoutParams p) : base(p) { } }
        public partial class State : Java.Lang.Object { public int ItemCount { get; set; } }
        public abstract partial class SmoothScroller : Java.Lang.Object { public int TargetPosition { get; set; } public LayoutManager LayoutManager { get; internal set; } }
        public abstract partial class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
        }
        public abstract partial class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Android.Graphics.Rect outRect, View view, RecyclerView parent, State state) { }
            public virtual void OnDraw(Android.Graphics.Canvas c, RecyclerView parent, State state) { }
        }
        public abstract partial class ItemAnimator : Java.Lang.Object { }
        public partial class RecycledViewPool : Java.Lang.Object { }
    }

    public partial class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Vertical = 1, Horizontal = 0;
        public LinearLayoutManager(Context c) { }
        public LinearLayoutManager(Context c, int orientation, bool reverseLayout) { Orientation = orientation; ReverseLayout = reverseLayout; }
        public int Orientation { get; set; } = Vertical;
        public bool ReverseLayout { get; set; }
        public bool StackFromEnd { get; set; }
        public int FindFirstVisibleItemPosition() { return ItemCount == 0 ? -1 : FirstVisible; }
        public int FindFirstCompletelyVisibleItemPosition() { return FindFirstVisibleItemPosition(); }
        public int FindLastVisibleItemPosition() { return ItemCount == 0 ? -1 : Math.Min(ItemCount - 1, FirstVisible + 9); }
        public int FindLastCompletelyVisibleItemPosition() { return FindLastVisibleItemPosition(); }
        public void ScrollToPositionWithOffset(int position, int offset) { ScrollTo(position); }
    }
    public partial class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context c, int spanCount) : base(c) { SpanCount = spanCount; }
        public GridLayoutManager(Context c, int spanCount, int orientation, bool reverse) : base(c, orientation, reverse) { SpanCount = spanCount; }
        public int SpanCount { get; set; }
        public SpanSizeLookup SpanSizeLookup_ { get; set; }
        public void SetSpanSizeLookup(SpanSizeLookup l) { SpanSizeLookup_ = l; }
        public abstract partial class SpanSizeLookup : Java.Lang.Object { public abstract int GetSpanSize(int position); }
    }
    public partial class StaggeredGridLayoutManager : RecyclerView.LayoutManager
    {
        public StaggeredGridLayoutManager(int spanCount, int orientation) { }
        public const int Vertical = 1, Horizontal = 0;
    }
    public partial class DefaultItemAnimator : RecyclerView.ItemAnimator { }
    public partial class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public DividerItemDecoration(Context c, int orientation) { Orientation = orientation; }
        public const int Vertical = 1, Horizontal = 0;
        public int Orientation { get; }
        public Android.Graphics.Drawables.Drawable Drawable { get; private set; }
        public void SetDrawable(Android.Graphics.Drawables.Drawable d) { Drawable = d; }
    }
    public partial class LinearSnapHelper : Java.Lang.Object { public void AttachToRecyclerView(RecyclerView r) { } }
    public partial class SearchView : LinearLayout { public SearchView(Context c) : base(c) { } public SearchView(Context c, Android.Util.IAttributeSet a) : base(c) { } }
    public partial class PopupMenu : Java.Lang.Object
    {
        public PopupMenu(Context c, View anchor) { context = c; }
        readonly Context context;
        public IMenu Menu { get; } = new StandIn.Menu();
        public MenuInflater MenuInflater { get { return new MenuInflater(context); } }
        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        public void Inflate(int resId) { MenuInflater.Inflate(resId, Menu); }
        public void Show() { StandIn.DeviceState.OpenMenu = (Menu, item => { MenuItemClick?.Invoke(this, new MenuItemClickEventArgs(item)); }); }
        public void Dismiss() { }
        public partial class MenuItemClickEventArgs : EventArgs { public MenuItemClickEventArgs(IMenuItem item) { Item = item; } public IMenuItem Item { get; } public bool Handled { get; set; } = true; }
    }
}

namespace Android.Support.V4.View
{
    public abstract partial class PagerAdapter : Java.Lang.Object
    {
        internal readonly List<ViewPager> Pagers = new List<ViewPager>();
        public abstract int Count { get; }
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) { return null; }
        public virtual Java.Lang.Object InstantiateItem(Android.Views.View container, int position) { return InstantiateItem((ViewGroup)container, position); }
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object obj) { }
        public virtual void DestroyItem(Android.Views.View container, int position, Java.Lang.Object obj) { DestroyItem((ViewGroup)container, position, obj); }
        public virtual bool IsViewFromObject(Android.Views.View view, Java.Lang.Object obj) { return view == obj; }
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) { return null; }
        public virtual int GetItemPosition(Java.Lang.Object obj) { return PositionUnchanged; }
        public virtual float GetPageWidth(int position) { return 1f; }
        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object obj) { }
        public virtual Android.OS.IParcelable SaveState() { return null; }
        public virtual void FinishUpdate(ViewGroup container) { }
        public virtual void StartUpdate(ViewGroup container) { }
        public const int PositionUnchanged = -1, PositionNone = -2;
        public void NotifyDataSetChanged() { foreach (var p in Pagers.ToArray()) p.Rebind(); }
    }

    /// <summary>Shows the current page: binding asks the adapter for it.</summary>
    public partial class ViewPager : ViewGroup
    {
        public ViewPager(Context c) : base(c) { } public ViewPager(Context c, Android.Util.IAttributeSet a) : base(c) { }
        protected ViewPager(IntPtr h, Android.Runtime.JniHandleOwnership t) : base(h, t) { }
        PagerAdapter adapter;
        int current;
        Java.Lang.Object currentItem;
        readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();
        public event EventHandler<PageSelectedEventArgs> PageSelected;
        public event EventHandler<PageScrollStateChangedEventArgs> PageScrollStateChanged;
        public event EventHandler<PageScrolledEventArgs> PageScrolled;
        public PagerAdapter Adapter { get { return adapter; } set { adapter?.Pagers.Remove(this); adapter = value; value?.Pagers.Add(this); current = 0; Rebind(); } }
        public int OffscreenPageLimit { get; set; }
        public int PageMargin { get; set; }
        public int CurrentItem { get { return current; } set { SetCurrentItem(value, true); } }
        public void SetCurrentItem(int item, bool smooth)
        {
            if (adapter == null || adapter.Count == 0) return;
            item = Math.Max(0, Math.Min(item, adapter.Count - 1));
            bool changed = item != current;
            current = item;
            Rebind();
            if (changed)
            {
                foreach (var l in listeners.ToArray()) l.OnPageSelected(item);
                PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
            }
        }
        public void AddOnPageChangeListener(IOnPageChangeListener l) { listeners.Add(l); }
        public void RemoveOnPageChangeListener(IOnPageChangeListener l) { listeners.Remove(l); }
        public void ClearOnPageChangeListeners() { listeners.Clear(); }
        public void SetPageTransformer(bool reverse, IPageTransformer t) { }
        public void SetOnPageChangeListener(IOnPageChangeListener l) { listeners.Clear(); listeners.Add(l); }
        internal void Rebind()
        {
            if (currentItem != null && adapter != null) adapter.DestroyItem(this, -1, currentItem);
            RemoveAllViews();
            currentItem = null;
            if (adapter == null || adapter.Count == 0) return;
            adapter.StartUpdate(this);
            currentItem = adapter.InstantiateItem(this, current);
            if (currentItem is Android.Views.View v && v.Parent == null) AddView(v);
            else if (currentItem is Android.Support.V4.App.Fragment f) Place(f);
            adapter.SetPrimaryItem(this, current, currentItem);
            adapter.FinishUpdate(this);
        }
        internal void Place(Android.Support.V4.App.Fragment page)
        {
            if (page == currentItem && page.View != null && page.View.Parent == null) AddView(page.View);
        }
        public virtual bool OnInterceptTouchEvent_(MotionEvent e) { return false; }
        public partial interface IOnPageChangeListener { void OnPageScrollStateChanged(int state); void OnPageScrolled(int position, float offset, int offsetPixels); void OnPageSelected(int position); }
        public partial interface IPageTransformer { void TransformPage(Android.Views.View page, float position); }
        public partial class PageSelectedEventArgs : EventArgs { public PageSelectedEventArgs(int position) { Position = position; } public int Position { get; } }
        public partial class PageScrollStateChangedEventArgs : EventArgs { public int State { get; set; } }
        public partial class PageScrolledEventArgs : EventArgs { public int Position { get; set; } }
    }

    public static partial class ViewCompat
    {
        public static void SetElevation(Android.Views.View v, float e) { v.Elevation = e; }
        public static void SetTranslationY(Android.Views.View v, float y) { v.TranslationY = y; }
        public static void SetAlpha(Android.Views.View v, float a) { v.Alpha = a; }
        public static bool CanScrollVertically(Android.Views.View v, int direction) { return false; }
        public static int GenerateViewId() { return Android.Views.View.GenerateViewId(); }
        public static void SetNestedScrollingEnabled(Android.Views.View v, bool enabled) { if (v is Android.Support.V7.Widget.RecyclerView r) r.NestedScrollingEnabled = enabled; }
    }
}

namespace Android.Support.V4.App
{
    /// <summary>Each page is a fragment added to the pager through the host's child fragment manager.</summary>
    public abstract partial class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        readonly FragmentManager manager;
        readonly Dictionary<int, Fragment> pages = new Dictionary<int, Fragment>();
        protected FragmentPagerAdapter(FragmentManager fm) { manager = fm; }
        public abstract Fragment GetItem(int position);
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            if (!pages.TryGetValue(position, out var f)) pages[position] = f = GetItem(position);
            if (container.Id == Android.Views.View.NoId) container.Id = Android.Views.View.GenerateViewId();
            // The pager places the page's view (ViewPager.Place), now or when the view is made.
            if (!f.IsAdded) manager.BeginTransaction().Add(container.Id, f, "android:switcher:" + container.Id + ":" + position).Commit();
            return f;
        }
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object obj)
        {
            if (obj is Fragment f && f.View?.Parent is ViewGroup g) g.RemoveView(f.View);
        }
        public override bool IsViewFromObject(Android.Views.View view, Java.Lang.Object obj) { return (obj as Fragment)?.View == view; }
    }
    public abstract partial class FragmentStatePagerAdapter : FragmentPagerAdapter { protected FragmentStatePagerAdapter(FragmentManager fm) : base(fm) { } }
}

namespace Android.Support.V4.Widget
{
    public partial class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context c) : base(c) { } public DrawerLayout(Context c, Android.Util.IAttributeSet a) : base(c) { }
        public bool Open { get; private set; }
        public event EventHandler<DrawerOpenedEventArgs> DrawerOpened;
        public event EventHandler<DrawerClosedEventArgs> DrawerClosed;
        // The children after the first are the drawers: shown while open, hidden while closed.
        public void OpenDrawer(int gravity) { Open = true; ShowDrawers(ViewStates.Visible); DrawerOpened?.Invoke(this, new DrawerOpenedEventArgs()); }
        void ShowDrawers(ViewStates state) { foreach (var c in Children.Skip(1).ToArray()) c.Visibility = state; }
        public void OpenDrawer(GravityFlags gravity) { OpenDrawer((int)gravity); }
        public void OpenDrawer(Android.Views.View drawer) { OpenDrawer(0); }
        public void CloseDrawer(int gravity) { Open = false; ShowDrawers(ViewStates.Gone); DrawerClosed?.Invoke(this, new DrawerClosedEventArgs()); }
        public void CloseDrawer(GravityFlags gravity) { CloseDrawer((int)gravity); }
        public void CloseDrawer(Android.Views.View drawer) { CloseDrawer(0); }
        public void CloseDrawers() { CloseDrawer(0); }
        public bool IsDrawerOpen(int gravity) { return Open; }
        public bool IsDrawerOpen(GravityFlags gravity) { return Open; }
        public bool IsDrawerOpen(Android.Views.View drawer) { return Open; }
        public void AddDrawerListener(IDrawerListener l) { }
        public void SetDrawerLockMode(int mode) { }
        public partial class DrawerOpenedEventArgs : EventArgs { }
        public partial class DrawerClosedEventArgs : EventArgs { }
        public partial interface IDrawerListener { }
        public const int LockModeUnlocked = 0, LockModeLockedClosed = 1;
    }

    public partial class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context c) : base(c) { } public SwipeRefreshLayout(Context c, Android.Util.IAttributeSet a) : base(c) { }
        public bool Refreshing { get; set; }
        public event EventHandler Refresh;
        public void SetColorSchemeResources(params int[] ids) { }
        public void SetColorSchemeColors(params int[] colors) { }
        public void SetProgressViewOffset(bool scale, int start, int end) { }
        public void SetOnRefreshListener(IOnRefreshListener l) { Refresh += (s, e) => l.OnRefresh(); }
        /// <summary>Pull-to-refresh as a finger does it.</summary>
        public void Pull() { Refreshing = true; Refresh?.Invoke(this, EventArgs.Empty); }
        public partial interface IOnRefreshListener { void OnRefresh(); }
    }

    public partial class NestedScrollView : FrameLayout
    {
        public NestedScrollView(Context c) : base(c) { } public NestedScrollView(Context c, Android.Util.IAttributeSet a) : base(c) { }
        public bool SmoothScrollingEnabled { get; set; } = true;
        public event EventHandler<ScrollChangeEventArgs> ScrollChange;
        public partial class ScrollChangeEventArgs : EventArgs { }
    }
}

namespace Android.Support.Design.Widget
{
    public partial class CoordinatorLayout : FrameLayout { public CoordinatorLayout(Context c) : base(c) { } public CoordinatorLayout(Context c, Android.Util.IAttributeSet a) : base(c) { } }
    /// <summary>The collapsing app bar: SetExpanded moves it and OffsetChanged handlers see the offset (0 = expanded).</summary>
    public partial class AppBarLayout : LinearLayout
    {
        public AppBarLayout(Context c) : base(c) { } public AppBarLayout(Context c, Android.Util.IAttributeSet a) : base(c) { }
        public int VerticalOffset { get; private set; }
        public int TotalScrollRange { get { return Height; } }
        public event EventHandler<OffsetChangedEventArgs> OffsetChanged;
        public void SetExpanded(bool e) { SetExpanded(e, true); }
        public void SetExpanded(bool e, bool animate)
        {
            int offset = e ? 0 : -TotalScrollRange;
            if (offset == VerticalOffset) return;
            VerticalOffset = offset;
            OffsetChanged?.Invoke(this, new OffsetChangedEventArgs(this, offset));
        }
        public partial class OffsetChangedEventArgs : EventArgs
        {
            public OffsetChangedEventArgs(AppBarLayout appBarLayout, int verticalOffset) { AppBarLayout = appBarLayout; VerticalOffset = verticalOffset; }
            public AppBarLayout AppBarLayout { get; } public int VerticalOffset { get; }
        }
    }
    public partial class CollapsingToolbarLayout : FrameLayout
    {
        public CollapsingToolbarLayout(Context c) : base(c) { } public CollapsingToolbarLayout(Context c, Android.Util.IAttributeSet a) : base(c) { }
        public string Title { get; set; }
        public Android.Graphics.Color ExpandedTitleColor { get; private set; }
        public Android.Graphics.Color CollapsedTitleTextColor { get; private set; }
        public void SetExpandedTitleColor(Android.Graphics.Color c) { ExpandedTitleColor = c; }
        public void SetCollapsedTitleTextColor(Android.Graphics.Color c) { CollapsedTitleTextColor = c; }
    }
    public partial class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context c) : base(c) { } public FloatingActionButton(Context c, Android.Util.IAttributeSet a) : base(c) { }
        public void Show() { Visibility = ViewStates.Visible; } public void Hide() { Visibility = ViewStates.Gone; }
        public Android.Content.Res.ColorStateList BackgroundTintList { get; set; }
    }
    public partial class TextInputLayout : LinearLayout
    {
        public TextInputLayout(Context c) : base(c) { } public TextInputLayout(Context c, Android.Util.IAttributeSet a) : base(c) { }
        public string Hint { get; set; }
        public string Error { get; set; }
        public bool ErrorEnabled { get; set; }
        public bool HintEnabled { get; set; } = true;
        public EditText EditText { get { return StandIn.ViewTree.All(this).OfType<EditText>().FirstOrDefault(); } }
    }
    public partial class TextInputEditText : EditText { public TextInputEditText(Context c) : base(c) { } public TextInputEditText(Context c, Android.Util.IAttributeSet a) : base(c) { } }
    public partial class NavigationView : FrameLayout
    {
        public NavigationView(Context c) : base(c) { } public NavigationView(Context c, Android.Util.IAttributeSet a) : base(c) { }
        public IMenu Menu { get; } = new StandIn.Menu();
        public Android.Views.View GetHeaderView(int index) { return GetChildAt(index); }
        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;
        public partial class NavigationItemSelectedEventArgs : EventArgs { public NavigationItemSelectedEventArgs(IMenuItem item) { MenuItem = item; } public IMenuItem MenuItem { get; } public bool Handled { get; set; } = true; }
    }

    /// <summary>The tab strip: tabs keep text, custom view and selection, and raise TabSelected.</summary>
    public partial class TabLayout : HorizontalScrollView
    {
        public TabLayout(Context c) : base(c) { } public TabLayout(Context c, Android.Util.IAttributeSet a) : base(c) { }
        readonly List<Tab> tabs = new List<Tab>();
        Tab selected;
        public event EventHandler<TabSelectedEventArgs> TabSelected;
        public event EventHandler<TabUnselectedEventArgs> TabUnselected;
        public event EventHandler<TabReselectedEventArgs> TabReselected;
        public int TabCount { get { return tabs.Count; } }
        public int SelectedTabPosition { get { return selected == null ? -1 : tabs.IndexOf(selected); } }
        public int TabMode { get; set; }
        public int TabGravity { get; set; }
        public Tab NewTab() { return new Tab(this); }
        public void AddTab(Tab tab) { AddTab(tab, tabs.Count == 0); }
        public void AddTab(Tab tab, bool setSelected) { tabs.Add(tab); AddView(tab.Holder); if (setSelected) tab.Select(); }
        public Tab GetTabAt(int index) { return index >= 0 && index < tabs.Count ? tabs[index] : null; }
        public void RemoveAllTabs() { tabs.Clear(); RemoveAllViews(); selected = null; }
        public void SetSelectedTabIndicatorColor(Android.Graphics.Color c) { }
        public void SetTabTextColors(Android.Graphics.Color normal, Android.Graphics.Color selectedColor) { }
        public void SetBackgroundColor_(Android.Graphics.Color c) { }
        public void SetupWithViewPager(Android.Support.V4.View.ViewPager pager)
        {
            RemoveAllTabs();
            var a = pager.Adapter;
            for (int i = 0; a != null && i < a.Count; i++) AddTab(NewTab().SetText(a.GetPageTitleFormatted(i)?.ToString()), i == pager.CurrentItem);
            TabSelected += (s, e) => pager.CurrentItem = e.Tab.Position;
            pager.PageSelected += (s, e) => { if (SelectedTabPosition != e.Position) GetTabAt(e.Position)?.Select(); };
        }
        internal void Choose(Tab tab)
        {
            if (selected == tab) { TabReselected?.Invoke(this, new TabReselectedEventArgs(tab)); return; }
            var old = selected;
            selected = tab;
            if (old != null) { old.Holder.Selected = false; TabUnselected?.Invoke(this, new TabUnselectedEventArgs(old)); }
            tab.Holder.Selected = true;
            TabSelected?.Invoke(this, new TabSelectedEventArgs(tab));
        }
        public const int ModeFixed = 1, ModeScrollable = 0, GravityFill = 0, GravityCenter = 1;

        public partial class Tab : Java.Lang.Object
        {
            readonly TabLayout parent;
            internal readonly StandIn.TabView Holder;
            internal Tab(TabLayout parent) { this.parent = parent; Holder = new StandIn.TabView(parent.Context, this); }
            public string Text { get { return Holder.Label; } }
            public Android.Views.View CustomView { get; private set; }
            public int Position { get { return parent.tabs.IndexOf(this); } }
            public bool IsSelected { get { return parent.selected == this; } }
            public Java.Lang.Object Tag { get; set; }
            public Tab SetText(string text) { Holder.Label = text; return this; }
            public Tab SetText(int resId) { return SetText(parent.Resources.GetString(resId)); }
            public Tab SetIcon(int resId) { return this; }
            public Tab SetTag(Java.Lang.Object tag) { Tag = tag; return this; }
            public Tab SetCustomView(Android.Views.View v) { CustomView = v; Holder.RemoveAllViews(); if (v != null) Holder.AddView(v); return this; }
            public Tab SetCustomView(int layoutResId) { return SetCustomView(new LayoutInflater(parent.Context).Inflate(layoutResId, null)); }
            public void Select() { parent.Choose(this); }
        }
        public partial class TabSelectedEventArgs : EventArgs { public TabSelectedEventArgs(Tab t) { Tab = t; } public Tab Tab { get; } }
        public partial class TabUnselectedEventArgs : EventArgs { public TabUnselectedEventArgs(Tab t) { Tab = t; } public Tab Tab { get; } }
        public partial class TabReselectedEventArgs : EventArgs { public TabReselectedEventArgs(Tab t) { Tab = t; } public Tab Tab { get; } }
    }

    /// <summary>Snackbars are recorded so the device prints them; the action button can be tapped.</summary>
    public partial class Snackbar : Java.Lang.Object
    {
        public const int LengthShort = -1, LengthLong = 0, LengthIndefinite = -2;
        /// <summary>The bar's view: its message and action views under the ids the app's own Resource
        /// class gives the design library's views (as Xamarin maps them at run time).</summary>
        readonly TextView textView = new TextView(null) { Id = StandIn.Values.IdOf("Id", "snackbar_text") };
        readonly Button actionView = new Button(null) { Id = StandIn.Values.IdOf("Id", "snackbar_action") };
        public string Text { get { return textView.Text; } private set { textView.Text = value; } }
        public string ActionText { get { return actionView.Text; } private set { actionView.Text = value; } }
        Action<Android.Views.View> action;
        public Android.Views.View View { get; }
        public Snackbar() { var bar = new SnackbarLayout(); bar.AddView(textView); bar.AddView(actionView); View = bar; }
        /// <summary>Finds the message and action under the library's ids as well as the app's.</summary>
        class SnackbarLayout : FrameLayout
        {
            public SnackbarLayout() : base(null) { }
            public override Android.Views.View FindViewById(int id)
            {
                if (id == Android.Support.Design.Resource.Id.snackbar_text) id = StandIn.Values.IdOf("Id", "snackbar_text");
                else if (id == Android.Support.Design.Resource.Id.snackbar_action) id = StandIn.Values.IdOf("Id", "snackbar_action");
                return base.FindViewById(id);
            }
        }
        public bool IsShown { get; private set; }
        public static Snackbar Make(Android.Views.View view, string text, int duration) { return new Snackbar { Text = text }; }
        public static Snackbar Make(Android.Views.View view, Java.Lang.ICharSequence text, int duration) { return Make(view, text?.ToString(), duration); }
        public Snackbar SetAction(string text, Action<Android.Views.View> handler) { ActionText = text; action = handler; return this; }
        public Snackbar SetAction(string text, Android.Views.IOnClickListener l) { ActionText = text; action = v => l.OnClick(v); return this; }
        public Snackbar SetActionTextColor(Android.Graphics.Color c) { return this; }
        public Snackbar SetText(string text) { Text = text; return this; }
        public Snackbar SetDuration(int d) { return this; }
        public void Show() { IsShown = true; StandIn.DeviceState.Snack = this; }
        public void Dismiss() { IsShown = false; if (StandIn.DeviceState.Snack == this) StandIn.DeviceState.Snack = null; }
        public void PressAction() { action?.Invoke(View); Dismiss(); }
    }

    public partial class BottomSheetBehavior : Java.Lang.Object
    {
        public const int StateExpanded = 3, StateCollapsed = 4, StateHidden = 5;
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Android.Views.View, BottomSheetBehavior> behaviors = new System.Runtime.CompilerServices.ConditionalWeakTable<Android.Views.View, BottomSheetBehavior>();
        Android.Views.View sheet;
        BottomSheetCallback callback;
        int state = StateCollapsed;
        /// <summary>Setting the state moves the sheet and tells the callback.</summary>
        public int State
        {
            get { return state; }
            set
            {
                if (state == value) return;
                state = value;
                if (sheet != null) sheet.Visibility = value == StateHidden ? ViewStates.Gone : ViewStates.Visible;
                callback?.OnStateChanged(sheet, value);
            }
        }
        public int PeekHeight { get; set; }
        public bool Hideable { get; set; }
        public static BottomSheetBehavior From(Android.Views.View v) { return behaviors.GetValue(v, x => new BottomSheetBehavior { sheet = x }); }
        public void SetBottomSheetCallback(BottomSheetCallback c) { callback = c; }
        public abstract partial class BottomSheetCallback : Java.Lang.Object
        {
            public abstract void OnSlide(Android.Views.View bottomSheet, float slideOffset);
            public abstract void OnStateChanged(Android.Views.View bottomSheet, int newState);
        }
    }

    public partial class BottomSheetDialog : Android.Support.V7.App.AppCompatDialog
    {
        public BottomSheetDialog(Context context) : base(context) { }
        public BottomSheetDialog(Context context, int theme) : base(context, theme) { }
    }
}

namespace Android.Content.Res
{
    public partial class ColorStateList : Java.Lang.Object
    {
        public static ColorStateList ValueOf(Android.Graphics.Color c) { return new ColorStateList(); }
    }
}

namespace Android.Support.V7.Widget
{
    public partial class RecyclerView
    {
        public int ScrollState { get; private set; }
        public override bool CanScrollVertically(int direction)
        {
            var lm = layout as LinearLayoutManager;
            if (lm == null || adapter == null) return false;
            return direction < 0 ? lm.FindFirstVisibleItemPosition() > 0 : lm.FindLastVisibleItemPosition() < adapter.ItemCount - 1;
        }
    }

    /// <summary>Scrolls a linear list to its target: the vector points towards it, time grows with distance.</summary>
    public partial class LinearSmoothScroller : RecyclerView.SmoothScroller
    {
        public LinearSmoothScroller(Context context) { }
        public const int SnapToStart = -1, SnapToEnd = 1, SnapToAny = 0;
        public virtual Android.Graphics.PointF ComputeScrollVectorForPosition(int targetPosition)
        {
            var lm = LayoutManager as LinearLayoutManager;
            if (lm == null || lm.ChildCount == 0) return null;
            int direction = targetPosition < lm.FindFirstVisibleItemPosition() ? -1 : 1;
            return lm.Orientation == LinearLayoutManager.Horizontal ? new Android.Graphics.PointF(direction, 0) : new Android.Graphics.PointF(0, direction);
        }
        protected virtual float CalculateSpeedPerPixel(Android.Util.DisplayMetrics displayMetrics) { return 25f / displayMetrics.DensityDpi; }
        protected virtual int CalculateTimeForScrolling(int dx) { return (int)Math.Ceiling(Math.Abs(dx) * CalculateSpeedPerPixel(Android.Content.Res.Resources.Instance.DisplayMetrics)); }
        protected virtual int VerticalSnapPreference { get { return SnapToAny; } }
        protected virtual int HorizontalSnapPreference { get { return SnapToAny; } }
    }
}

namespace Android.Support.V7.Widget.Helper
{
    public partial interface IItemTouchUIUtil
    {
        void ClearView(Android.Views.View view);
        void OnDraw(Android.Graphics.Canvas c, RecyclerView recyclerView, Android.Views.View view, float dX, float dY, int actionState, bool isCurrentlyActive);
        void OnDrawOver(Android.Graphics.Canvas c, RecyclerView recyclerView, Android.Views.View view, float dX, float dY, int actionState, bool isCurrentlyActive);
        void OnSelected(Android.Views.View view);
    }
}

namespace Android.Support.Design
{
    /// <summary>The design library's own resource ids.</summary>
    public static partial class Resource
    {
        public static partial class Id { public const int snackbar_text = 0x7f0a0300, snackbar_action = 0x7f0a0301; }
    }
}

/*
 * Shows a titled grid menu in a dialog and forwards item clicks to the caller. The constructor
 * loads the saved language's labels first, so the close label read later in CreateMenu is in that
 * language. CreateMenu builds a new adapter over the menu list, sizes the grid, wires the close
 * action and shows the dialog. CloseMenu dismisses it.
 */
using Android.App;
using Android.Graphics;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Sydero.Android
{
	public class ContextDialog
	{
		private Activity context;
		private Typeface tfawesome;
		private Dialog builder;
		private View popup;
		NestedScrollView scroll;
		private List<Menu> menu;
		private ContextMenuAdapter adapter;

		public ContextDialog(Activity context, List<Menu> menu)
		{
			this.context = context;
			tfawesome = Fonts.Get_FontAwesome(context);
			popup = context.LayoutInflater.Inflate(Resource.Layout.Popup_Context, null);
			builder = new Dialog(context, Resource.Style.NoBackgroundDialog);
			this.menu = menu;
			SetLabels();
		}

		/// <summary>
		/// Reads the saved "Language_Key" value, defaulting to "Language_English", and passes it to
		/// LanguageConstants.GetLabels. This runs before any label is read.
		/// </summary>
		public void SetLabels()
		{
			var lang = Utility.GetSavedReference(context, "Language_Key", "Language_English");
			LanguageConstants.GetLabels(lang);
		}

		public void CreateMenu(string title, EventHandler<int> ItemClick, bool usegradient  =true, bool hasimage = false, int gridcount = 2)
		{
			scroll = popup.FindViewById<NestedScrollView>(Resource.Id.scrollview);

			TextView context_title = popup.FindViewById<TextView>(Resource.Id.context_title);
			TextView context_close = popup.FindViewById<TextView>(Resource.Id.context_close);
			RecyclerView listView = popup.FindViewById<RecyclerView>(Resource.Id.context_list);

            ViewCompat.SetNestedScrollingEnabled(listView, false);
            scroll.SmoothScrollingEnabled = true;
            adapter = new ContextMenuAdapter(context, menu, usegradient , hasimage);
            // The column count is capped by the item count. One item with gridcount 2 gives 1
            // column. An empty menu gives 0, which GridLayoutManager does not accept as a span
            // count.
            var nuOfColumns = Math.Min(adapter.ItemCount, gridcount);
            GridLayoutManager mGridLayoutManager = new GridLayoutManager(context, nuOfColumns);
            listView.HasFixedSize = true;
            listView.SetLayoutManager(mGridLayoutManager);
            listView.SetAdapter(adapter);
            adapter.NotifyDataSetChanged();
            // The caller's handler is attached to this call's new adapter.
            adapter.ItemClick += ItemClick;

			//Get Labels
			context_title.Text = title;
			context_close.Text = LanguageConstants.Action_Close;

			// Repeated CreateMenu calls each add another close handler to the same view.
			context_close.Click += delegate (object o, EventArgs s){
                CloseMenu();
			};

			builder.SetContentView(popup);
			builder.SetCancelable(true);

			int width = Math.Min(ViewGroup.LayoutParams.WrapContent, (int)(context.Resources.DisplayMetrics.WidthPixels * 0.9));
            int height = Math.Min(ViewGroup.LayoutParams.WrapContent, (int)(context.Resources.DisplayMetrics.HeightPixels * 0.9));
            builder.Window.SetLayout(width, height);
			builder.Window.Attributes.WindowAnimations = Resource.Style.ContextAnimation;
			builder.Show();
        }

		public void CloseMenu()
        {
            builder.Dismiss();
        }
	}
}

/*
 * Wraps an AppCompatDialog that shows a small, transparent loading layout. Show and Hide act only
 * while the activity is neither destroyed nor finishing. Instead of throwing, they report any
 * exception through Utility.UpdateHockey with the current user's address (or "Null") and the
 * method name.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Android.Runtime;
using Android.Util;
using Android.Support.V7.App;
using System.Collections.Generic;

namespace Shared.Sydero.Android
{
	public class LoadingDialog
	{
		AppCompatActivity context;
		AppCompatDialog dialog;

		public LoadingDialog(AppCompatActivity context)
		{
			this.context = context;
			dialog = new AppCompatDialog(this.context, Resource.Style.goneDialog_anim);
			dialog.SetContentView(Resource.Layout.layout_loadingdialog);
		}

		public void Show(string message, bool cancelable = false, bool issilent = false)
		{
			try
			{
				// Nothing happens when issilent is true or the dialog is already showing, so
				// repeated Show calls never stack it.
				if (context != null && !context.IsDestroyed && !context.IsFinishing)
					if ((dialog != null && !dialog.IsShowing) && !issilent)
					{
						dialog.SetCancelable(cancelable);

						// Converts 60 dp to pixels for a square window, which gives 180 px at a
						// display density of 3.0.
						int size = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 60, context.Resources.DisplayMetrics);
						dialog.Window.SetLayout(size, size);
						dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

						dialog.Show();
					}
			}
			catch (Exception e)
			{
				Utility.UpdateHockey("LoadingDialogError", new Dictionary<string, string>
				{
					{"User" , Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
					{"Error", e.Message },
					{"Method", "Show"}
				});
			}
		}

		public void Hide()
		{
			try
			{
				if (context != null && !context.IsDestroyed && !context.IsFinishing)
				{
					if (dialog != null && dialog.IsShowing)
					{
						dialog.Dismiss();
					}
				}
			}
			catch (Exception e)
			{
				Utility.UpdateHockey("LoadingDialogError", new Dictionary<string, string>
				{
					{"User" , Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
					{"Error", e.Message },
					{"Method", "Hide"}
				});
			}
		}
	}
}

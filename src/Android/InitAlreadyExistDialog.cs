/*
 * Builds a full-height popup from the init_login layout that cannot be cancelled. Tapping the
 * tvSet text runs the caller's handler, and tapping the enter text finishes the owning activity.
 */
using System;
using Android.App;
using Android.Content;
using Android.Widget;

namespace Shared.Sydero.Android
{
	public class InitAlreadyExistDialog
	{

		private Activity context;
		private Dialog builder;
		private global::Android.Views.View popup;



		public InitAlreadyExistDialog(Activity context)
		{
			this.context = context;
		}


		/// <summary>
		/// Creates a new view and dialog on each call and replaces the field references.
		/// DismissDialogue dismisses only the latest dialog and needs this method to have run
		/// first.
		/// </summary>
		public void Createdialogue(EventHandler click)
		{


			popup = context.LayoutInflater.Inflate(Resource.Layout.init_login, null);
			builder = new Dialog(context, Resource.Style.FullHeightDialog);


			var title = popup.FindViewById<TextView>(Resource.Id.tvTitle);
			var desc = popup.FindViewById<TextView>(Resource.Id.tvDescription);
			var image = popup.FindViewById<ImageView>(Resource.Id.img_init_popup);
			var enter = popup.FindViewById<TextView>(Resource.Id.tv_init_enter);
			var Set = popup.FindViewById<TextView>(Resource.Id.tvSet);


			Set.Click += click;

			enter.Click +=(o,s)=> {
				context.Finish();
			};

			builder.SetContentView(popup);
			builder.SetCancelable(false);
			builder.Show();

		}


		public void DismissDialogue()
		{
			builder.Dismiss();
		}
	}
}

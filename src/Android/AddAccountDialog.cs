/*
 * Builds and shows a dialog that offers to add a Gmail or Outlook account. Createdialogue inflates
 * the layout and fills its labels from LanguageConstants. It wires each provider row to close the
 * dialog and then start the matching Fragment_Accounts add flow with the stored activity.
 * DismissDialogue closes the dialog that the latest Createdialogue call built.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Shared.Sydero.Android
{
	public class AddAccountDialog
	{
		AppCompatActivity context;
		Dialog builder;
		View popup;

		public AddAccountDialog(AppCompatActivity context)
		{
			this.context = context;
		}

		/// <summary>
		/// Each call inflates a fresh view and Dialog and replaces builder, so DismissDialogue acts
		/// only on the most recent one.
		/// </summary>
		public void Createdialogue()
		{
			popup = this.context.LayoutInflater.Inflate(Resource.Layout.layout_add_account, null);
			builder = new Dialog(this.context, Resource.Style.dialog_light_with_fs_fresh_landingpage);

			TextView tv_title = popup.FindViewById<TextView>(Resource.Id.dialogue_clean_title);
			TextView tv_close = popup.FindViewById<TextView>(Resource.Id.dialogue_clean_action_close);
			TextView tv_subtitle = popup.FindViewById<TextView>(Resource.Id.dialogue_clean_desc);

			TextView tv_gmail = popup.FindViewById<TextView>(Resource.Id.gmail_add);
			TextView tv_outlook = popup.FindViewById<TextView>(Resource.Id.outlook_add);

			LinearLayout l_gmail = popup.FindViewById<LinearLayout>(Resource.Id.carouselGmail);
			LinearLayout l_outlook = popup.FindViewById<LinearLayout>(Resource.Id.carouselOutlook);

			tv_title.Text = LanguageConstants.Header_Quickmails;
			tv_subtitle.Text = LanguageConstants.Dialogue_Business_DescAdd;

			tv_gmail.Text = LanguageConstants.Dialogue_Business_Gmail;
			tv_outlook.Text = LanguageConstants.Dialogue_Business_Outlook;

			// The dialog is dismissed before the add flow starts, so it is already gone when the
			// Gmail or Outlook flow takes over.
			l_gmail.Click += delegate 
			{
				DismissDialogue();

				Fragment_Accounts.AddGmail(context);
			};

			l_outlook.Click += delegate 
			{
				DismissDialogue();

				Fragment_Accounts.AddOutlook(context);
			};

			tv_close.Text = LanguageConstants.Action_Close;
			tv_close.Click += delegate
			{
				DismissDialogue();
			};

			builder.SetContentView(popup);
			builder.SetCancelable(true);
			// -1 and -2 are Android's MATCH_PARENT and WRAP_CONTENT, so the window spans the
			// screen width and is as tall as its content.
			var width = -1;
			var height = -2;
			builder.Window.SetLayout(width, height);
			builder.Window.Attributes.WindowAnimations = Resource.Style.dialog_animation;
			builder.Show();
		}

		/// <summary>
		/// Createdialogue must run first, because builder is null until then and this call would
		/// throw.
		/// </summary>
		public void DismissDialogue()
		{
			builder.Dismiss();
		}
	}
}

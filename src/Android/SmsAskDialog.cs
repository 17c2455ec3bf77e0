/*
 * Builds and shows the SMS ask dialog, with a remember-choice checkbox and an optional note.
 * Createdialogue fills its texts from LanguageConstants and stores the checkbox state as the
 * SMSASkDefault preference. It hands the main action to the caller's click handler.
 * DismissDialogue closes the dialog that the latest call built.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Shared.Sydero.Android
{
    public class SmsAskDialog
    {
		Activity context;
		Dialog builder;
		View popup;

		public SmsAskDialog (Activity context)
		{
			this.context = context;

		}


		public void Createdialogue(EventHandler click,int type)
		{
			popup = this.context.LayoutInflater.Inflate(Resource.Layout.layout_ask_sms_dialog, null);
			builder = new Dialog(this.context, Resource.Style.dialog_light_with_fs_fresh_landingpage);

			TextView tv_title = popup.FindViewById<TextView>(Resource.Id.dialogue_clean_title);
			TextView tv_close = popup.FindViewById<TextView>(Resource.Id.dialogue_clean_action_close);
			TextView tv_subtitle = popup.FindViewById<TextView>(Resource.Id.dialogue_clean_desc);
			TextView tv_action_cancel = popup.FindViewById<TextView>(Resource.Id.btn_Cancel);
			TextView note = popup.FindViewById<TextView>(Resource.Id.note);

			tv_action_cancel.Click += delegate 
			{
				DismissDialogue();
			};

			// If the icon font or colour cannot be applied, the exception is dropped and the
			// cancel button keeps its layout text.
			try
			{
				
				Utility.SetTypeFaceandColor(tv_action_cancel,Fonts.Get_FontAwesome(context), "#AAAAAA", FontAwesomeManager.Awesomify(FontAwesomeIcon.Remove));
			}
			catch (Exception)
			{
			}

			CheckBox check = popup.FindViewById<CheckBox>(Resource.Id.check_ask);
			check.Text = LanguageConstants.Dialogue_AskSms_Check;
			// Checking the box saves SMSASkDefault as "true", while unchecking it deletes the key
			// instead of storing a false value.
			check.CheckedChange += delegate(object o, CompoundButton.CheckedChangeEventArgs e) 
			{
				if (e.IsChecked)
					Utility.SavePreference(context,"SMSASkDefault", "true");
				else Utility.DeletePreference(context,"SMSASkDefault");
			};

			// Type 0 hides the note, while 1 and 2 both show the bold note label above the same
			// note text. Any other value leaves the note as the layout defines it.
			switch (type)
			{
				case 0:
					note.Visibility = ViewStates.Gone;
					break;
				case 1:
					note.Visibility = ViewStates.Visible;
					note.TextFormatted = Utility.GetFormatted(string.Format("<b>{0}</b><br/>{1}",LanguageConstants.Dialogue_AskSms_NoteLabel,LanguageConstants.Dialogue_AskSms_Note1));
					break;
				case 2:
					note.Visibility = ViewStates.Visible;
					note.TextFormatted = Utility.GetFormatted(string.Format("<b>{0}</b><br/>{1}", LanguageConstants.Dialogue_AskSms_NoteLabel, LanguageConstants.Dialogue_AskSms_Note1));
					break;
			}


			tv_title.Text = LanguageConstants.Dialogue_AskSms_Title;
			tv_subtitle.Text = LanguageConstants.Dialogue_AskSms_Desc;
			tv_close.Text = LanguageConstants.Dialogue_AskSms_Action;
			// The main action does not dismiss the dialog itself, so closing it afterwards is up
			// to the caller's handler, for example by calling DismissDialogue.
			tv_close.Click += click;

			builder.SetContentView(popup);
			builder.SetCancelable(true);
			var width = -1;
			var height = -2;
			builder.Window.SetLayout(width, height);
			builder.Window.Attributes.WindowAnimations = Resource.Style.dialog_animation;
			builder.Show();
		}

		public void DismissDialogue()
		{
			builder.Dismiss();
		}
	}
}

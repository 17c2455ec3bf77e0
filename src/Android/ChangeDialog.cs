/*
 * Builds and shows two edit dialogs from the shared CustomDialog_Edit layout: one sets a new pin
 * and one sets the user's name. Each submit handler checks the input, then checks
 * App.IsInternetWorking before starting a background update through UserTasks. When that task
 * finishes, control goes back to the UI thread in AfterChange, which closes the dialog, shows a
 * toast and, on success, calls App.InitLoginChanged and refreshes the activity menu. The builder
 * and popup fields are shared and overwritten by each Create call, so DismissDialogue closes the
 * dialog created most recently.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.Gms.Location;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Support.Design.Widget;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using HockeyApp;
using HockeyApp.Android;
using Java.Lang;
using Java.Util;
using Newtonsoft.Json;
using Shared.Sydero.Android.Fragments;
using Shared.Sydero.Android.Utilities;
using System;
using System.IO;
using System.Threading.Tasks;
using ActivityBase = Android.Support.V7.App.AppCompatActivity;
using DialogFragment = Android.Support.V4.App.DialogFragment;
using Environment = System.Environment;
using Exception = System.Exception;
using FragmentManager = Android.Support.V4.App.FragmentManager;
using StringWriter = System.IO.StringWriter;
using MimeKit;
using Console = System.Console;
using System.ServiceModel;
using System.Net.Mail;
using SmtpClient = MailKit.Net.Smtp.SmtpClient;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// One instance can show either dialog; create it with the hosting MainActivity, then call one
    /// of the CreateDialogue methods.
    /// </summary>
    public class ChangeDialog
    {
        /// <summary>
        /// Used to inflate the layout, own the dialog, post results back with RunOnUiThread and
        /// refresh the menu.
        /// </summary>
        MainActivity context;
        /// <summary>
        /// Assigned only in the CreateDialogue methods, so DismissDialogue must not run before one
        /// of them.
        /// </summary>
        Dialog builder;
        View popup;

        public ChangeDialog(MainActivity context)
        {
            this.context = context;
        }

        /// <summary>
        /// The submit check runs in a fixed order: empty fields, then length, then match, then
        /// connectivity. A later check runs only when every earlier one passes.
        /// </summary>
        public void CreateDialogue_ChangePin()
        {
            popup = context.LayoutInflater.Inflate(Resource.Layout.CustomDialog_Edit, null);
            builder = new Dialog(context, Resource.Style.Custom_Dialog);

            var textview_title = popup.FindViewById<TextView>(Resource.Id.tv_titleAPP);
            var textview_close = popup.FindViewById<TextView>(Resource.Id.txtclose);
            var input_container_pass = popup.FindViewById<TextInputLayout>(Resource.Id.input_container_pass);
            var input_container_confirmpass = popup.FindViewById<TextInputLayout>(Resource.Id.input_container_confirmpass);
            var input_pass = popup.FindViewById<EditText>(Resource.Id.input_pass);
            var input_cpass = popup.FindViewById<EditText>(Resource.Id.input_confirmpass);
            var progressbar = popup.FindViewById<ProgressBar>(Resource.Id.progressbar_login);
            var text_button = popup.FindViewById<TextView>(Resource.Id.textview_button);
            var card_Button = popup.FindViewById<CardView>(Resource.Id.cardview_button);
            // The progress bar stays hidden until an update is actually started.
            progressbar.Visibility = ViewStates.Gone;
            text_button.Text = LanguageConstants.Submit;

            input_container_confirmpass.Hint = "Confirm new pin";
            input_container_pass.Hint = "New web pin";
            card_Button.Click += delegate
            {
                // Both fields must be non-empty to reach the length and match checks; otherwise
                // the else branch marks whichever field is empty.
                if (!string.IsNullOrEmpty(input_cpass.Text) && !string.IsNullOrEmpty(input_pass.Text))
                {
                    // The minimum applies to each field on its own: with "abc" and "abcdefgh",
                    // only the first field gets the length error.
                    int length = 8;
                    var erro1 = input_pass.Text.Length<length;
                    var erro2 = input_cpass.Text.Length<length;
                    if (erro1 || erro2)
                    {
                        if (erro1) input_pass.Error = "Minimum Length is 8 Characters";
                        if (erro2) input_cpass.Error = "Minimum Length is 8 Characters";
                    }
                    else
                    {
                        // Equality is checked only after both fields pass the length check, so two
                        // short pins that differ show only the length error.
                        if (input_cpass.Text != input_pass.Text)
                        {
                            input_cpass.Error = "Passwords do not match";
                            input_pass.Error = "Passwords do not match";
                        }
                        else
                        {
                            // With no connection the dialog closes without sending anything, and
                            // the user must reopen it to try again.
                            if (((App)Application.Context).IsInternetWorking)
                            {
                                // The two texts are equal at this point, so passing the confirm
                                // field's text sends the same pin.
                                ChangePassAsync(progressbar, input_cpass.Text);
                            }
                            else
                            {
                                DismissDialogue();
                                Toast.MakeText(context, LanguageConstants.Toast_Internet_NotWorking, ToastLength.Short).Show();
                            }
                        }
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(input_cpass.Text))
                    {
                        input_cpass.Error = "Field cannot be empty";
                    }
                    if (string.IsNullOrEmpty(input_pass.Text))
                    {
                        input_pass.Error = "Field cannot be empty";
                    }
                }

            };

            textview_title.Text = LanguageConstants.UserDetail_YourPinChange;
            textview_close.Text = LanguageConstants.Action_Close;
            textview_close.Click += delegate
            {
                DismissDialogue();
            };

            // Setting the content view before sizing the window lets the layout take effect on the
            // dialog's window.
            builder.SetContentView(popup);
            builder.SetCancelable(true);

            // Makes the dialog 95% of the screen width, for example 1026 px on a 1080 px wide
            // display.
            int width = (int)(context.Resources.DisplayMetrics.WidthPixels * 0.95);
            // -2 is Android's WRAP_CONTENT, so the height follows the content.
            int height = -2;

            builder.Window.SetLayout(width, height);
            builder.Window.Attributes.WindowAnimations = Resource.Style.dialog_animation;
            builder.Show();
        }
        /// <summary>
        /// Shows the progress bar, then runs UpdatePin on a worker thread so the UI is not blocked
        /// while the user database at the accounts path is updated.
        /// </summary>
        private void ChangePassAsync(ProgressBar bar, string pin)
        {
            bar.Visibility = ViewStates.Visible;
            // The continuation runs off the UI thread, so any view or toast work is posted back
            // through RunOnUiThread.
            Task.Factory.StartNew(() =>
            {
                UserTasks.UpdatePin(Folder.DataBasePath_Accounts_User(), pin, new HockeyIHelper());
            }).ContinueWith(task =>
            {
                // A non-null Exception means UpdatePin threw; its message is appended to the error
                // toast, and the success handling is skipped.
                if (task.Exception == null)
                    context.RunOnUiThread(() => AfterChange(bar, LanguageConstants.Toast_Sucess, true));
                else
                    context.RunOnUiThread(() => AfterChange(bar, $"{LanguageConstants.Toast_Error}\n{task.Exception.Message}", false));
            });
        }
        /// <summary>
        /// Shared result handler for both updates; it runs on the UI thread and closes the current
        /// dialog before showing the toast.
        /// </summary>
        void AfterChange(ProgressBar bar, string text, bool success)
        {
            bar.Visibility = ViewStates.Visible;
            DismissDialogue();
            Toast.MakeText(context, text, ToastLength.Short).Show();
            // InitLoginChanged and UpdateMenu run only after a successful update, so a failed
            // change leaves login state and menu as they were.
            if (success)
            {
                App.InitLoginChanged();
                context.UpdateMenu();
            }
        }

        /// <summary>
        /// Reuses the pin layout: the first field holds the name and the confirm field is hidden.
        /// </summary>
        public void CreateDialogue_ChangeName()
        {
            popup = context.LayoutInflater.Inflate(Resource.Layout.CustomDialog_Edit, null);
            builder = new Dialog(context, Resource.Style.Custom_Dialog);

            var textview_title = popup.FindViewById<TextView>(Resource.Id.tv_titleAPP);
            var textview_close = popup.FindViewById<TextView>(Resource.Id.txtclose);
            var input_container_pass = popup.FindViewById<TextInputLayout>(Resource.Id.input_container_pass);
            var input_container_confirmpass = popup.FindViewById<TextInputLayout>(Resource.Id.input_container_confirmpass);
            var input_pass = popup.FindViewById<EditText>(Resource.Id.input_pass);
            var input_cpass = popup.FindViewById<EditText>(Resource.Id.input_confirmpass);
            var progressbar = popup.FindViewById<ProgressBar>(Resource.Id.progressbar_login);
            var text_button = popup.FindViewById<TextView>(Resource.Id.textview_button);
            var card_Button = popup.FindViewById<CardView>(Resource.Id.cardview_button);
            progressbar.Visibility = ViewStates.Gone;
            text_button.Text = LanguageConstants.Submit;

            input_container_pass.Hint = LanguageConstants.Hint_Name;
            input_pass.Hint = LanguageConstants.Hint_WriteHere;
            // Prefills the field with the current name, so submitting without edits sends the same
            // name again.
            input_pass.Text = Mail.CurrentUser.Name;
            input_container_confirmpass.Visibility = ViewStates.Gone;
            input_cpass.Visibility = ViewStates.Gone;

            // Capitalizes the first letter of each word as the name is typed.
            input_pass.InputType = global::Android.Text.InputTypes.ClassText | global::Android.Text.InputTypes.TextFlagCapWords;
            // Only non-empty input is required; a name has no length or match rule.
            card_Button.Click += delegate
            {
                if (!string.IsNullOrEmpty(input_pass.Text))
                {
                    if (((App)Application.Context).IsInternetWorking)
                    {
                        ChangeNameAsync(progressbar, input_pass.Text);
                    }
                    else
                    {
                        DismissDialogue();
                        Toast.MakeText(context, LanguageConstants.Toast_Internet_NotWorking, ToastLength.Short).Show();
                    }
                }
                else
                {
                    // Reached only when the field is empty, so this check always passes here.
                    if (string.IsNullOrEmpty(input_pass.Text))
                    {
                        input_pass.Error = "Field cannot be empty";
                    }
                }

            };

            textview_title.Text = LanguageConstants.UserDetail_YourNameChange;
            textview_close.Text = LanguageConstants.Action_Close;
            textview_close.Click += delegate
            {
                DismissDialogue();
            };

            builder.SetContentView(popup);
            builder.SetCancelable(true);

            int width = (int)(context.Resources.DisplayMetrics.WidthPixels * 0.95);
            int height = -2;

            builder.Window.SetLayout(width, height);
            builder.Window.Attributes.WindowAnimations = Resource.Style.dialog_animation;
            builder.Show();
        }
        /// <summary>
        /// Same flow as ChangePassAsync, but calls UpdateName and ends in the same AfterChange
        /// handling.
        /// </summary>
        private void ChangeNameAsync(ProgressBar bar, string name)
        {
            bar.Visibility = ViewStates.Visible;
            Task.Factory.StartNew(() =>
            {
                UserTasks.UpdateName(Folder.DataBasePath_Accounts_User(), name, new HockeyIHelper());
            }).ContinueWith(task =>
            {
                if (task.Exception == null)
                    context.RunOnUiThread(() => AfterChange(bar, LanguageConstants.Toast_Sucess, true));
                else
                    context.RunOnUiThread(() => AfterChange(bar, $"{LanguageConstants.Toast_Error}\n{task.Exception.Message}", false));
            });
        }
        /// <summary>
        /// Closes whichever dialog the last CreateDialogue call built.
        /// </summary>
        public void DismissDialogue()
        {
            builder.Dismiss();
        }
    }
}

using Android.App;
using System;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// The confirm/cancel pop-up of the mail screens, built on SendSmsDialog. Without a cancel
    /// handler the cancel action just closes the dialog.
    /// </summary>
    public class CustomDialog : SendSmsDialog
    {
        public CustomDialog(Activity context) : base(context)
        {
        }

        public new void createdialogue(string title, string description, string cancel, string confirm, EventHandler click_confirm, EventHandler click_cancel = null)
        {
            base.createdialogue(title, description, cancel, confirm, click_confirm, click_cancel ?? ((object sender, EventArgs e) => dismissdialogue()));
        }
    }
}

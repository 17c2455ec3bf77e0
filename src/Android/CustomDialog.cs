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
        private EventHandler click_confirm;
        private EventHandler click_cancel;
        private bool wired;

        public CustomDialog(Activity context) : base(context)
        {
        }

        /// <summary>
        /// The popup is reused, so its actions are wired once and always run the handlers of the
        /// latest call; an earlier call's handlers do not fire again.
        /// </summary>
        public new void createdialogue(string title, string description, string cancel, string confirm, EventHandler click_confirm, EventHandler click_cancel = null)
        {
            this.click_confirm = click_confirm;
            this.click_cancel = click_cancel ?? ((object sender, EventArgs e) => dismissdialogue());
            base.createdialogue(title, description, cancel, confirm, wired ? null : (EventHandler)Confirm_Click, wired ? null : (EventHandler)Cancel_Click);
            wired = true;
        }

        private void Confirm_Click(object sender, EventArgs e)
        {
            click_confirm?.Invoke(sender, e);
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            click_cancel?.Invoke(sender, e);
        }
    }
}

/*
 * Turns a touch on a TextView into a link click. On finger-up it maps the touch point to a
 * character offset, finds a clickable span there and passes its URL to performClick. performClick
 * sends mailto links to a contact dialog with a send-mail action, sends tel links to the dialer
 * and opens everything else with Utility.OpenUrl.
 */
using Android.App;
using Android.Content;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Java.Lang;
using static Android.Support.V7.Widget.RecyclerView;
using System.Web;
using Android.Text;
using Android.OS;
using Android.Support.Customtabs;
using Android.Graphics;
using System;

namespace Shared.Sydero.Android.Utilities
{
    public class TextviewListener
    {
        public static void OnTouch(Activity activity,View v, MotionEvent _event)
        {
            // v must be a TextView, or this cast throws.
            TextView widget = (TextView)v;

            if (widget.Parent is global::Android.Support.V7.Widget.RecyclerView)
            {
                global::Android.Support.V7.Widget.RecyclerView parent = widget.Parent as global::Android.Support.V7.Widget.RecyclerView;
                
                // Touches are ignored while the parent RecyclerView is scrolling, so a drag that
                // ends over a link does not open it.
                if (parent.ScrollState != ScrollStateIdle)
                {
                    return;
                }
            }

            var action = _event.Action;

            if (action == MotionEventActions.Up)
            {
                var buffer = new SpannableString(widget.TextFormatted);

                int x = (int)_event.GetX();
                int y = (int)_event.GetY();

                // Converts view coordinates to text-layout coordinates by removing padding and
                // adding scroll. For example, x 120 with left padding 20 and ScrollX 0 becomes
                // 100.
                x -= widget.TotalPaddingLeft;
                y -= widget.TotalPaddingTop;

                x += widget.ScrollX;
                y += widget.ScrollY;

                var layout = widget.Layout;
                int line = layout.GetLineForVertical(y);

                int off = layout.GetOffsetForHorizontal(line, x);
                // A zero-length range at off returns the spans that cover that character position.
                var link = buffer.GetSpans(off, off, Class.FromType(typeof(ClickableSpan)));

                if (link.Length != 0)
                {
                    // Only the first span is used. It must be a URLSpan, or the cast throws.
                    string url = ((URLSpan)link[0]).URL;
                    TextviewListener.performClick(url, activity);
                }
            }
        }

        public static void performClick(string url, Activity context)
        {
            if (url.StartsWith("mailto:"))
            {
                try
                {
                    // Takes the text after the first colon and URL-decodes it, so "%40" becomes
                    // "@" before EmailDetail.Parse reads it.
                    var encoded_mail = url.Substring(url.IndexOf(':') + 1);
                    var email = HttpUtility.UrlDecode(encoded_mail);
                    EmailDetail mailbox = EmailDetail.Parse(email);

                    ContactInfoDialog dialog = new ContactInfoDialog(context);

                    // Pressing the dialog's send action closes the dialog and opens SendMail with
                    // the address as the "To" extra.
                    EventHandler handler = new EventHandler((object ob, System.EventArgs se) =>
                    {
                        dialog.DismissDialog();
                        Intent intent = new Intent(context, typeof(SendMail));
                        intent.PutExtra("To", mailbox.ToString());
                        context.StartActivity(intent);
                    });

                    dialog.ShowDialog(FontAwesomeManager.Awesomify(FontAwesomeIcon.Envelope_Square), LanguageConstants.Dialogue_Contact_Title_Email, mailbox, LanguageConstants.Dialogue_Contact_Cancel, LanguageConstants.Dialogue_Contact_SendMail, handler);
                }

                catch (System.Exception None)
                {
                    Toast.MakeText(context, None.Message, ToastLength.Short).Show();
                }
            }
            else if (url.StartsWith("tel:"))
            {
                try
                {
                    // ActionDial opens the dialer with the number filled in but does not place the
                    // call.
                    Intent intent = new Intent(Intent.ActionDial);
                    intent.SetData(global::Android.Net.Uri.Parse(url));
                    context.StartActivity(intent);
                }

                catch (System.Exception None)
                {
                    Toast.MakeText(context, None.Message, ToastLength.Short).Show();
                }
            }
            else
            {
                try
                {
                    Utility.OpenUrl(context, url, false);
                }

                catch (System.Exception None)
                {
                    Toast.MakeText(context, None.Message, ToastLength.Short).Show();
                }
            }
        }
    }
}

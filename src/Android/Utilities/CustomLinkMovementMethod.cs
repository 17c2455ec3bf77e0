/*
 * Intercepts taps on links inside a TextView and routes them by URL scheme instead of leaving them
 * to default handling. OnTouchEvent maps a finger-up position to a character offset, finds a
 * URLSpan there and hands its URL to performClick. performClick shows a contact dialog for mailto
 * links, opens the dialer for tel links and passes anything else to Utility.OpenUrl. getInstance
 * returns one shared instance and stores the Activity used for every later click, so the Activity
 * from the most recent getInstance call is the one used.
 */
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Support.V7.Widget;
using Shared.Sydero.Android;
using System;
using System.Web;

namespace Shared.Sydero.Android.Utilities
{
    public class CustomLinkMovementMethod : LinkMovementMethod
    {
        /// <summary>
        /// One instance shared by every TextView that calls getInstance.
        /// </summary>
        private static CustomLinkMovementMethod linkMovementMethod = new CustomLinkMovementMethod();
        private static global::Android.App.Activity activity;

        public override bool OnTouchEvent(TextView widget, ISpannable buffer, MotionEvent _event)
        {
            // While a parent RecyclerView is still scrolling, the touch is consumed so that a
            // fling does not fire a link.
            if (widget.Parent is RecyclerView)
            {
                RecyclerView v = widget.Parent as RecyclerView;
                if (v.ScrollState != RecyclerView.ScrollStateIdle)
                {
                    return true;
                }
            }

            var action = _event.Action;

            if (action == MotionEventActions.Up)
            {
                var x = (int)_event.GetX();
                var y = (int)_event.GetY();

                // Converts the touch point to layout coordinates by removing padding and then
                // adding scroll. Example: a touch at x 120 with left padding 20 and ScrollX 0
                // gives x 100 in the layout.
                x -= widget.TotalPaddingLeft;
                y -= widget.TotalPaddingTop;

                x += widget.ScrollX;
                y += widget.ScrollY;

                var layout = widget.Layout;
                var line = layout.GetLineForVertical(y);
                var blockOffset = layout.GetOffsetForHorizontal(line, x);

                // Start and end are equal, so only spans covering that single offset are returned;
                // if several overlap, the first one wins.
                var urls = buffer.GetSpans(blockOffset, blockOffset, Java.Lang.Class.FromType(typeof(URLSpan)));
                if (urls.Length != 0)
                {
                    string url = ((URLSpan)urls[0]).URL;
                    performClick(url, activity);
                    return true;
                }
            }

            // Other actions, and taps that land off a link, fall through to the default link
            // handling.
            return base.OnTouchEvent(widget, buffer, _event);
        }

        public void performClick(string url, global::Android.App.Activity context)
        {
            if (url.StartsWith("mailto:"))
            {
                try
                {
                    string address = HttpUtility.UrlDecode(url.Substring(url.IndexOf(':') + 1));

                    EmailDetail mailbox = EmailDetail.Parse(address);
                    ContactInfoDialog dialog = new ContactInfoDialog(context);

                    // The send action closes the dialog and opens SendMail with the parsed address
                    // in the To extra.
                    EventHandler handler = new EventHandler((ob, se) =>
                    {
                        dialog.DismissDialog();

                        global::Android.Content.Intent intent = new global::Android.Content.Intent(context, typeof(SendMail));
                        intent.PutExtra("To", mailbox.ToString());
                        context.StartActivity(intent);

                    });

                    dialog.ShowDialog(FontAwesomeManager.Awesomify(FontAwesomeIcon.Envelope_Square), LanguageConstants.Dialogue_Contact_Title_Email, mailbox, LanguageConstants.Dialogue_Contact_Cancel, LanguageConstants.Dialogue_Contact_SendMail, handler);
                }
                catch (Exception ex)
                {
                    Toast.MakeText(context, ex.Message, ToastLength.Short).Show();
                }
            }
            else if (url.StartsWith("tel:"))
            {
                try
                {
                    // ACTION_DIAL only fills in the dialer and places no call.
                    global::Android.Content.Intent callintent = new global::Android.Content.Intent(global::Android.Content.Intent.ActionDial);
                    callintent.SetData(global::Android.Net.Uri.Parse(url));
                    context.StartActivity(callintent);
                }
                catch (Exception ex)
                {
                        Toast.MakeText(context, ex.Message, ToastLength.Short).Show();
                }
            }
            else
            {
                try
                {
                    Utility.OpenUrl(context, url, false);
                }
                catch (Exception ex)
                {
                    Toast.MakeText(context, ex.Message, ToastLength.Short).Show();
                }
            }
        }

        public static IMovementMethod getInstance(global::Android.App.Activity _activity)
        {
            activity = _activity;
            return linkMovementMethod;
        }
    }
}

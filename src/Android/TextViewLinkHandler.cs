/*
 * Link movement method that turns a touch on a TextView into a text offset and passes the first
 * URLSpan found there to a LinkClickHandler, instead of opening the link itself.
 */
using System.Linq;
using Android.Text;
using Android.Text.Style;
using Android.Widget;

namespace Shared.Sydero.Android
{
    public class TextViewLinkHandler : global::Android.Text.Method.LinkMovementMethod
    {
        private LinkClickHandler handler;

        public TextViewLinkHandler()
        {
        }

        public TextViewLinkHandler(LinkClickHandler handler)
        {
            this.handler = handler;
        }

        /// <summary>
        /// Sends the override to onTouchEvent, so the base class's own link handling never runs.
        /// </summary>
        public override bool OnTouchEvent(TextView widget, ISpannable buffer, global::Android.Views.MotionEvent e)
        {
            return onTouchEvent(widget, buffer, e);
        }

        /// <summary>
        /// The touch point has padding subtracted and scroll added, giving coordinates in the text
        /// layout; these become a line and then a character offset. Every event kind over a link
        /// calls the handler, and true is always returned, so every touch is consumed.
        /// </summary>
        public bool onTouchEvent(TextView widget, ISpannable buffer, global::Android.Views.MotionEvent _event)
        {
            int x = (int)_event.GetX();
            int y = (int)_event.GetY();

            x -= widget.TotalPaddingLeft;
            y -= widget.TotalPaddingTop;

            x += widget.ScrollX;
            y += widget.ScrollY;

            global::Android.Text.Layout layout = widget.Layout;
            int line = layout.GetLineForVertical(y);
            int off = layout.GetOffsetForHorizontal(line, x);

            // Zero-length range at the offset finds spans covering that character. Only the first
            // span is used.
            URLSpan[] link = buffer.GetSpans(off, off, Java.Lang.Class.FromType(typeof(URLSpan))).OfType<URLSpan>().ToArray();

            if (link.Length != 0)
            {
                handler.onLinkClick(link[0].URL);
            }

            return true;
        }
    }
}

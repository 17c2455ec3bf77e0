/*
 * Turns raw touch events on a view into horizontal swipe detection by feeding them to a
 * GestureDetector, whose nested listener classifies flings as left or right and reports each with
 * a short toast.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System;

namespace Shared.Sydero.Android
{
    public class OnSwipeTouchListener : Java.Lang.Object, View.IOnTouchListener
    {
        private GestureDetector gestureDetector;

        public OnSwipeTouchListener(Context context)
        {
            gestureDetector = new GestureDetector(context, new GestureListener(context));
        }

        private sealed class GestureListener : GestureDetector.SimpleOnGestureListener, swipei
        {
            private Context cont;

            public GestureListener(Context cont)
            {
                this.cont = cont;
            }

            /// <summary>
            /// Returning true claims the gesture from its first touch, so the detector keeps
            /// receiving the events it needs to report a fling.
            /// </summary>
            public override bool OnDown(MotionEvent e)
            {
                return true;
            }

            private static int SWIPE_DISTANCE_THRESHOLD = 100;
            private static int SWIPE_VELOCITY_THRESHOLD = 100;


            public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
            {
                float distanceX = e2.GetX() - e1.GetX();
                float distanceY = e2.GetY() - e1.GetY();
                // A swipe must be mostly horizontal, longer than 100 pixels and faster than 100
                // pixels per second; e.g. a fling of 150 right and 40 down at 300 px/s counts as a
                // right swipe.
                if (Math.Abs(distanceX) > Math.Abs(distanceY) && Math.Abs(distanceX) > SWIPE_DISTANCE_THRESHOLD && Math.Abs(velocityX) > SWIPE_VELOCITY_THRESHOLD)
                {
                    if (distanceX > 0)
                        onSwipeRight();
                    else
                        onSwipeLeft();
                    return true;
                }
                return false;
            }

            public void onSwipeLeft()
            {
                Toast.MakeText(cont, "Left", ToastLength.Short).Show();
            }

            public void onSwipeRight()
            {
                Toast.MakeText(cont, "right", ToastLength.Short).Show();
            }

    
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // Returns whether the detector consumed the event, which tells the view whether the
            // touch was handled.
            return onTouch(v, e);
        }

        public bool onTouch(View v, MotionEvent events)
        {
            return gestureDetector.OnTouchEvent(events);
        }
    }
}

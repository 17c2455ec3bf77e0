/*
 * Turns horizontal flings into page changes on a ViewFlipper, choosing slide animations that match
 * the swipe direction. A fling counts only when it travels more than 120 pixels along x and moves
 * faster than 200 pixels per second horizontally.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System;

namespace Shared.Sydero.Android
{
    class SwipeGestureDetector : GestureDetector.SimpleOnGestureListener
    {
        /// <summary>
        /// The distance is in pixels and the velocity is in pixels per second.
        /// </summary>
        private static int SWIPE_MIN_DISTANCE = 120;
        private static int SWIPE_THRESHOLD_VELOCITY = 200;

        ViewFlipper mViewFlipper;
        Context mContext;

        public SwipeGestureDetector(Context mContext, ViewFlipper mViewFlipper)
        {
            this.mContext = mContext;
            this.mViewFlipper = mViewFlipper;
        }

        public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            try
            {
                // A right-to-left swipe qualifies when, for example, x goes from 400 to 250 (150 >
                // 120) with velocityX of −800, whose absolute value exceeds 200. That shows the
                // next child.
                if (e1.GetX() - e2.GetX() > SWIPE_MIN_DISTANCE
                        && Math.Abs(velocityX) > SWIPE_THRESHOLD_VELOCITY)
                {
                    // Next screen comes in from left.  
                    mViewFlipper.InAnimation = global::Android.Views.Animations.AnimationUtils.LoadAnimation(mContext, Resource.Animation.slide_in_left);

                    // Current screen goes out from right.  
                    mViewFlipper.OutAnimation = global::Android.Views.Animations.AnimationUtils.LoadAnimation(mContext, Resource.Animation.slide_out_right);
                    mViewFlipper.ShowNext();
                    return true;
                }
                else if (e2.GetX() - e1.GetX() > SWIPE_MIN_DISTANCE
                     && Math.Abs(velocityX) > SWIPE_THRESHOLD_VELOCITY)
                {
                    // Previous screen comes in from right.  
                    mViewFlipper.InAnimation = global::Android.Views.Animations.AnimationUtils.LoadAnimation(mContext, Resource.Animation.slide_in_right);
                    // Current screen goes out from left.  
                    mViewFlipper.OutAnimation = global::Android.Views.Animations.AnimationUtils.LoadAnimation(mContext, Resource.Animation.slide_out_left);
                    mViewFlipper.ShowPrevious();
                    return true;
                }
            }
            catch (Exception)
            {
            }

            // Short or slow flings, and any exception such as a missing start event, leave the
            // fling unconsumed.
            return false;

        }
    }
}

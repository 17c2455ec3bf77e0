/*
 * Bottom sheet callback whose slide and state hooks are empty, so attaching it changes no
 * behaviour.
 */
using Android.Support.Design.Widget;
using Android.Views;

namespace Shared.Sydero.Android
{
    public class SheetHandler : BottomSheetBehavior.BottomSheetCallback
    {
        public override void OnSlide(View bottomSheet, float slideOffset)
        {

        }

        public override void OnStateChanged(View bottomSheet, int newState)
        {

        }
    }
}

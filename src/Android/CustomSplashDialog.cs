/*
 * A full-screen progress dialog that shows a loading-spinner layout in place of the default
 * progress view.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Shared.Sydero.Android
{
    public class CustomSplashDialog : ProgressDialog
    {
        private Context context;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // SetContentView runs after base.OnCreate, so this layout replaces whatever the base
            // dialog set up.
            SetContentView(Resource.Layout.layout_loading_spinner);
        }

        public CustomSplashDialog(Context context, int resourceIdOfImage) : base(context, Resource.Style.CustomSplashDialog_FullScreen)
        {
            this.context = context;
        }
    }

}

/*
 * Shows an initial splash dialog with a title, subtitle and logo drawable, inflating and filling
 * its layout in the constructor and attaching it as content when the dialog is created.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Shared.Sydero.Android
{
    public class InitSplashDialog : Dialog
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(view);
        }

        View view;

        public InitSplashDialog(Context context, string title, string subtitle, int logo) : base(context, Resource.Style.SplashDialogTheme)
        {
            // Inflated without a parent, so the layout's root parameters take effect only when
            // OnCreate sets it as the dialog content.
            this.view = LayoutInflater.From(context).Inflate(Resource.Layout.splash_init, null);

            TextView textview_title = view.FindViewById<TextView>(Resource.Id.textview_title);
            TextView textview_subtitle = view.FindViewById<TextView>(Resource.Id.textview_subtitle);
            ProgressBar progbar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
            ImageView imagelogo = view.FindViewById<ImageView>(Resource.Id.imagelogo);
            textview_title.Text = title;
            textview_subtitle.Text = subtitle;
            imagelogo.SetImageResource(logo);

        }
    }
}

/*
 * Builds a themed progress dialog whose content is a splash layout with a background color, an
 * image resource and a line of text. All of these are applied in the constructor, so the view is
 * complete before OnCreate attaches it.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Shared.Sydero.Android
{
    public class GenericSplashDialog : ProgressDialog
    {
        Context context;
        View view;
        string color;
        string text;
        RelativeLayout bg_layout;
        ImageView imageview;
        TextView textview;
        int image;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SetContentView(view);
           
        }

        public GenericSplashDialog(Context context, string color, string text, int image) : base(context, Resource.Style.SplashDialogTheme)
        {
            this.context = context;
            this.color = color;
            this.view = LayoutInflater.From(context).Inflate(Resource.Layout.splashdialog, null);
            this.bg_layout = view.FindViewById<RelativeLayout>(Resource.Id.bglayout);
            this.imageview = view.FindViewById<ImageView>(Resource.Id.imageview);
            this.textview = view.FindViewById<TextView>(Resource.Id.textview);
            this.text = text;
            this.image = image;
            textview.Text = text;
            // color must be a string Color.ParseColor accepts, such as #RRGGBB; otherwise parsing
            // throws and the dialog is not constructed.
            bg_layout.SetBackgroundColor(Color.ParseColor(this.color));
            imageview.SetImageResource(this.image);
        }
    }
}

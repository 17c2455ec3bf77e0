/*
 * Font and language helpers: read the saved language preference under "Language_Key", load the
 * FontAwesome typeface from the app assets, and assign a typeface to a TextView.
 */
using Android.Graphics;
using Android.Widget;

namespace Shared.Sydero.Android
{
    public class Fonts
    {
        public static string Check_Language(global::Android.Content.Context con)
        {
            var language = Shared.Sydero.Android.Utility.GetSavedReference(con, "Language_Key", "Language_English");
            return language;
        }

        public static Typeface Get_FontAwesome(global::Android.Content.Context con)
        {
            // Loads a new Typeface on every call.
            return Typeface.CreateFromAsset(con.ApplicationContext.Assets, "fonts/fontawesome-webfont.ttf");
        }

        public static void SetFont(TextView view, Typeface face)
        {
            view.Typeface = face;
        }
    }
}

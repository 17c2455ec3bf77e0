/*
 * Loads saved news links from the accounts database for the user's chosen language and passes them
 * to an ILinks listener. The language is read from the saved "Language_Key" setting in the
 * background, and the links are delivered on the UI thread after the work completes. If reading
 * fails, the listener still receives the empty list created in the constructor.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Shared.Sydero.Android
{
    public class FeedTaskLocal : AsyncTask
    {
        private AppCompatActivity context;
        private ILinks ilinks;
        private List<CLinks> list_links;
        private string result;
        protected override void OnPreExecute()
        {
            result = "Getting Latest News!";
        }
        public FeedTaskLocal(AppCompatActivity context, ILinks ilinks)
        {
            this.context = context;
            this.ilinks = ilinks;
            list_links = new List<CLinks>();
        }
        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                var lang = Utility.GetSavedReference(context, "Language_Key", "Language_English");

                // Only the saved value "Language_Hindi" selects "Category_Hindi". Any other value,
                // including the default "Language_English", selects "Category_English".
                var category = lang.Equals("Language_Hindi") ? "Category_Hindi" : "Category_English";
                string path = Folder.DataBasePath_Accounts_User();

                list_links = FeedTasks.GetClinks(path, category);

                result = "Success";
            }
            catch (System.Exception ex)
            {

                result = ex.Message;
            }
            return null;
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            if (!context.IsDestroyed && context != null)
            {
                // The listener is optional; without one the loaded links are simply dropped.
                if (ilinks != null)
                {
                    ilinks.UpdateLinks(list_links);
                }
            }
        }
    }
}

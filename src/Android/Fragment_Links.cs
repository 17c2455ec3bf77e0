using System;
using System.Collections.Generic;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// The Explore screen: the downloaded links feed in the saved language, one titled grid per
    /// group. A tap opens the link in the browser.
    /// </summary>
    public class Fragment_Links : BaseFragment, ILinks
    {
        private View view;
        private RecyclerView list_links;
        private TextView empty;

        public override string GetTag()
        {
            return base.Class.SimpleName;
        }

        public override string GetTitle()
        {
            return LanguageConstants.Label_Explore;
        }

        public override bool OnBackPressed()
        {
            backHandlerInterface.PopBackStack();
            return true;
        }

        public override void CheckPermissions()
        {
            //no permission handling required here
        }

        public override void OnResume()
        {
            base.OnResume();
            backHandlerInterface.SetTitle(GetTitle());
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            if (view == null)
            {
                backHandlerInterface.DisplayMenu(this, false);
                view = inflater.Inflate(Resource.Layout.Activity_Links, container, false);
                try
                {
                    list_links = view.FindViewById<RecyclerView>(Resource.Id.list_links);
                    empty = view.FindViewById<TextView>(Resource.Id.links_empty);
                    list_links.SetLayoutManager(new LinearLayoutManager(CompatActivity, LinearLayoutManager.Vertical, false));
                    SetLabels();
                    TaskHelper.StartAsyncTaskinParallel(new FeedTaskLocal(CompatActivity, this), CompatActivity);
                    // The feed is downloaded in the background; its own flag keeps a second copy
                    // from starting.
                    TaskHelper.Run_NewsTask(CompatActivity);
                }
                catch (Exception e)
                {
                    Toast.MakeText(CompatActivity, e.Message, ToastLength.Short).Show();
                    Utility.UpdateHockey("InitError", new Dictionary<string, string>() { { "Screen", "LinksActivity" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", e.Message } }, true);
                }
            }
            return view;
        }

        public override void SetLabels(bool complete = false)
        {
            if (empty != null)
            {
                empty.Text = LanguageConstants.Label_Explore;
            }
        }

        /// <summary>
        /// Shows the groups FeedTaskLocal read; with none, only the empty label shows.
        /// </summary>
        public void UpdateLinks(List<CLinks> items)
        {
            if (IsDetached || list_links == null)
            {
                return;
            }
            items = items ?? new List<CLinks>();
            list_links.SetAdapter(new CLinksAdapter(CompatActivity, items));
            empty.Visibility = items.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}

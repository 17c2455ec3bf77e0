using Android.OS;
using Android.Views;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// The home tab of a signed-in user.
    /// </summary>
    public class Fragment_Home : BaseFragment
    {
        View view;

        public override string GetTag()
        {
            return HomeTabs.Home.ToString();
        }

        public override string GetTitle()
        {
            return SharedConstants.appName;
        }

        /// <summary>
        /// Back on the home screen leaves the app.
        /// </summary>
        public override bool OnBackPressed()
        {
            return false;
        }

        public override void CheckPermissions()
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            view = inflater.Inflate(Resource.Layout.Fragment_Home, container, false);
            return view;
        }

        public override void SetLabels(bool update = false)
        {
        }
    }
}

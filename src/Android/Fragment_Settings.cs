using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Shared.Sydero.Android.Utilities;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// The settings list SettingsTaskLocal builds. Toggles save "true"/"false" under their
    /// preference key and the list is built again; the account row opens the accounts screen.
    /// Switching the statement password off first asks for the device credential.
    /// </summary>
    public class Fragment_Settings : BaseFragment
    {
        private View view;
        private RecyclerView list_settings;
        private SettingsAdapter adapter;
        private List<SettingPref> settings = new List<SettingPref>();

        /// <summary>
        /// The toggle waiting for the device credential; applied by SetLabels(VerifiedSecurity: true).
        /// </summary>
        private SettingPref pending;

        /// <summary>
        /// Preference key of each toggle row, by Uid.
        /// </summary>
        private static readonly Dictionary<string, string> Keys = new Dictionary<string, string>
        {
            { "3", "Settings_Value_Push" },
            { "7", "Settings_Key_Push_Gmail" },
            { "8", "Settings_Key_Push_Hotmail" },
            { "9", "SMSASkDefault" },
            { "10", "BankLockDefault" },
        };

        public override string GetTag()
        {
            return base.Class.SimpleName;
        }

        public override string GetTitle()
        {
            return LanguageConstants.Label_Settings;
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
                view = inflater.Inflate(Resource.Layout.Activity_Settings, container, false);
                try
                {
                    list_settings = view.FindViewById<RecyclerView>(Resource.Id.list_settings);
                    list_settings.SetLayoutManager(new LinearLayoutManager(CompatActivity, LinearLayoutManager.Vertical, false));
                    adapter = new SettingsAdapter(CompatActivity, settings);
                    adapter.ItemClick += Adapter_ItemClick;
                    list_settings.SetAdapter(adapter);
                    Load();
                }
                catch (Exception e)
                {
                    Toast.MakeText(CompatActivity, e.Message, ToastLength.Short).Show();
                    Utility.UpdateHockey("InitError", new Dictionary<string, string>() { { "Screen", "SettingsActivity" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", e.Message } }, true);
                }
            }
            return view;
        }

        private void Load()
        {
            TaskHelper.StartAsyncTaskinParallel(new SettingsTaskLocal(this, list_settings), CompatActivity);
        }

        /// <summary>
        /// Shows the rows SettingsTaskLocal built.
        /// </summary>
        public void Settings(List<SettingPref> items)
        {
            settings.Clear();
            if (items != null)
            {
                settings.AddRange(items);
            }
            adapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// With VerifiedSecurity the device credential was just confirmed, so the toggle that
        /// waited for it is applied.
        /// </summary>
        public override void SetLabels(bool VerifiedSecurity = false)
        {
            if (VerifiedSecurity && pending != null)
            {
                var row = pending;
                pending = null;
                Toggle(row);
            }
        }

        private void Adapter_ItemClick(object sender, int e)
        {
            try
            {
                var item = settings[e];
                if (item.Category == Constants.Settings_Category_Type_Toggle && Keys.ContainsKey(item.Uid))
                {
                    // Turning the statement password off is itself protected by the device lock.
                    if (item.Uid == "10" && bool.Parse(item.Value))
                    {
                        LockScreenHelper helper = backHandlerInterface.GetLockScreen();
                        if (helper.IsKeyEnabled)
                        {
                            pending = item;
                            helper.ShowAuthenticationScreen(null);
                            return;
                        }
                    }
                    Toggle(item);
                }
                else if (item.Uid == "4")
                {
                    backHandlerInterface.ReplaceFragment(LanguageConstants.Label_Accounts, backHandlerInterface.GetFragment(new Fragment_Accounts(), new Dictionary<string, object>()));
                }
                else if (item.Uid == "2")
                {
                    var language = item.Value == LanguageConstants.Language_Hindi ? LanguageConstants.Language_English : LanguageConstants.Language_Hindi;
                    Utility.SavePreference(CompatActivity, "Language_Key", language);
                    LanguageConstants.GetLabels(language);
                    backHandlerInterface.SetLabels();
                    Load();
                }
            }
            catch (Exception ex)
            {
                Toast.MakeText(CompatActivity, ex.Message, ToastLength.Short).Show();
                Utility.UpdateHockey("SettingsError", new Dictionary<string, string>() { { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message } }, true);
            }
        }

        private void Toggle(SettingPref item)
        {
            var value = (!bool.Parse(item.Value)).ToString().ToLower();
            Utility.SavePreference(CompatActivity, Keys[item.Uid], value);
            Utility.UpdateHockey("SettingsChanged", new Dictionary<string, string>() { { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Setting", Keys[item.Uid] }, { "Value", value } }, true);
            Load();
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // resultCode -1 is Activity.RESULT_OK: the device credential was confirmed.
            if (requestCode == LockScreenHelper.LockScreenRequestId)
            {
                if (resultCode == -1)
                {
                    SetLabels(VerifiedSecurity: true);
                }
                else
                {
                    pending = null;
                    Toast.MakeText(CompatActivity, "Failure: Unable to verify user's identity", ToastLength.Short).Show();
                }
            }
        }
    }
}

using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Sign-in: one screen at a time in the order LanguageConstants gives them (terms, language,
    /// number, one-time code, name, gender).
    /// </summary>
    public class Fragment_Login : BaseFragment
    {
        View view;
        FrameLayout screen;

        public override string GetTag()
        {
            return nameof(Fragment_Login);
        }

        public override string GetTitle()
        {
            return LanguageConstants.Label_Login;
        }

        /// <summary>
        /// Back leaves the app from the sign-in screens.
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
            view = inflater.Inflate(Resource.Layout.Fragment_Login, container, false);
            screen = view.FindViewById<FrameLayout>(Resource.Id.screen);
            ShowPrivacy();
            return view;
        }

        public override void SetLabels(bool complete = false)
        {
        }

        View Show(int layout)
        {
            hidekeyboard();
            screen.RemoveAllViews();
            return Activity.LayoutInflater.Inflate(layout, screen, true);
        }

        void ShowPrivacy()
        {
            var v = Show(Resource.Layout.Screen_Privacy);
            v.FindViewById<TextView>(Resource.Id.title_privacyscreen).Text = LanguageConstants.Screen_Privacy_Title;
            v.FindViewById<TextView>(Resource.Id.heading_common_screens).TextFormatted = Utility.GetFormatted(LanguageConstants.Screen_Privacy_SubTitle);
            var action = v.FindViewById<Button>(Resource.Id.action_privacyscreen);
            action.Text = LanguageConstants.Screen_Privacy_Action;
            action.Click += (sender, e) => ShowLanguage();
        }

        void ShowLanguage()
        {
            var v = Show(Resource.Layout.Screen_Language);
            v.FindViewById<TextView>(Resource.Id.title_langscreen).Text = LanguageConstants.Screen_Language_Title;
            v.FindViewById<TextView>(Resource.Id.heading_common_screens).Text = LanguageConstants.Screen_Language_SubTitle;
            var english = v.FindViewById<Button>(Resource.Id.action_langscreen1);
            var hindi = v.FindViewById<Button>(Resource.Id.action_langscreen2);
            english.Text = LanguageConstants.Action_Language_English;
            hindi.Text = LanguageConstants.Action_Language_Hindi;
            english.Click += (sender, e) => ChooseLanguage(LanguageConstants.Language_English);
            hindi.Click += (sender, e) => ChooseLanguage(LanguageConstants.Language_Hindi);
            var action = v.FindViewById<Button>(Resource.Id.action_langscreen);
            action.Text = LanguageConstants.Screen_Language_Action;
            action.Click += (sender, e) => ShowNumber();
        }

        /// <summary>
        /// The chosen language is saved and applied at once, and the screen is shown again in it.
        /// </summary>
        void ChooseLanguage(string language)
        {
            Utility.SavePreference(Activity, "Language_Key", language);
            LanguageConstants.GetLabels(language);
            ShowLanguage();
        }

        void ShowNumber()
        {
            var v = Show(Resource.Layout.Screen_Number);
            v.FindViewById<TextView>(Resource.Id.title_numberscreen).Text = LanguageConstants.Screen_Number_Title;
            v.FindViewById<TextView>(Resource.Id.heading_common_screens).Text = LanguageConstants.Screen_Number_SubTitle;
            v.FindViewById<EditText>(Resource.Id.phone_numberscreen).Hint = LanguageConstants.Screen_Number_Hint;
            v.FindViewById<Button>(Resource.Id.action_numberscreen).Text = LanguageConstants.Screen_Number_Action;
        }

        public void hidekeyboard()
        {
            var imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            imm.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
        }
    }
}

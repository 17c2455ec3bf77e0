using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Shared.Sydero.Android.Utilities;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Sign-in: one screen at a time in the order LanguageConstants gives them (terms, language,
    /// number, one-time code, name, gender), then LoginTask registers the number.
    /// </summary>
    public class Fragment_Login : BaseFragment
    {
        /// <summary>
        /// Seconds the code screen waits before it offers to send the code again.
        /// </summary>
        const int OtpWaitSeconds = 30;

        View view;
        FrameLayout screen;
        Handler timer = new Handler();
        string number;
        string name;
        string otp;
        OUser ouser;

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

        public override void OnDestroyView()
        {
            timer.RemoveCallbacksAndMessages(null);
            base.OnDestroyView();
        }

        public override void SetLabels(bool complete = false)
        {
        }

        View Show(int layout)
        {
            timer.RemoveCallbacksAndMessages(null);
            hidekeyboard();
            screen.RemoveAllViews();
            return Activity.LayoutInflater.Inflate(layout, screen, true);
        }

        void ShowPrivacy()
        {
            var v = Show(Resource.Layout.Screen_Privacy);
            v.FindViewById<TextView>(Resource.Id.title_privacyscreen).Text = LanguageConstants.Screen_Privacy_Title;
            var terms = v.FindViewById<TextView>(Resource.Id.heading_common_screens);
            terms.TextFormatted = Utility.GetFormatted(LanguageConstants.Screen_Privacy_SubTitle);
            terms.Click += (sender, e) => new PrivacyDialog(Activity).CreateDialogue();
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
            var field = v.FindViewById<EditText>(Resource.Id.phone_numberscreen);
            var layout = v.FindViewById<TextInputLayout>(Resource.Id.number_til);
            field.Hint = LanguageConstants.Screen_Number_Hint;
            if (number != null)
                field.Text = number;
            var action = v.FindViewById<Button>(Resource.Id.action_numberscreen);
            action.Text = LanguageConstants.Screen_Number_Action;
            action.Click += (sender, e) =>
            {
                var typed = field.Text.Trim();
                // A mailbox is named after a 10-digit mobile number.
                if (typed.Length != 10 || !long.TryParse(typed, out long digits))
                {
                    layout.Error = LanguageConstants.Hint_Number;
                    return;
                }
                layout.Error = null;
                number = typed;
                SendOtp();
            };
        }

        /// <summary>
        /// Asks the backend for a code for the number; a failure shows the code error screen.
        /// </summary>
        void SendOtp()
        {
            var activity = Activity;
            var loading = new LoadingDialog(CompatActivity);
            loading.Show(LanguageConstants.Toast_Loading_General);
            Task.Run(() => OTPHelper.Send_OtpFunction(new HockeyIHelper(), number)).ContinueWith(task =>
            {
                activity.RunOnUiThread(() =>
                {
                    loading.Hide();
                    if (task.Exception != null || task.Result == null || string.IsNullOrEmpty(task.Result.OTP))
                    {
                        var error = new InitSplashDialog_OtpError(activity);
                        error.ShowDialog(Resource.Drawable.error_, LanguageConstants.Otp_Error_Screen_Title, LanguageConstants.Otp_Error_Screen_Subitle,
                            LanguageConstants.Otp_Error_Screen_Action, (sender, e) => error.Dismiss());
                        return;
                    }
                    ouser = task.Result;
                    Toast.MakeText(activity, LanguageConstants.Toast_OTP_Sending, ToastLength.Short).Show();
                    ShowOtp();
                });
            });
        }

        void ShowOtp()
        {
            var v = Show(Resource.Layout.Screen_Otp);
            v.FindViewById<TextView>(Resource.Id.title_otpcreen).Text = LanguageConstants.Screen_Otp_Title;
            v.FindViewById<TextView>(Resource.Id.heading_common_screens).Text = LanguageConstants.Screen_Otp_SubTitle;
            var field = v.FindViewById<EditText>(Resource.Id.otpet_otpscreen);
            var layout = v.FindViewById<TextInputLayout>(Resource.Id.otp_til);
            field.Hint = LanguageConstants.Hint_Otp;
            var resend = v.FindViewById<TextView>(Resource.Id.action_resend_otpcreen);
            var trouble = v.FindViewById<TextView>(Resource.Id.action_trouble_otpcreen);
            var countdown = v.FindViewById<TextView>(Resource.Id.action_timer_otpcreen);
            resend.TextFormatted = Utility.GetFormatted(LanguageConstants.Screen_Otp_Action_Resend);
            trouble.TextFormatted = Utility.GetFormatted(LanguageConstants.Screen_Otp_Action_Trouble);
            resend.Visibility = ViewStates.Gone;
            trouble.Visibility = ViewStates.Gone;
            resend.Click += (sender, e) => SendOtp();
            // The trouble link goes back to the number screen, to correct the number.
            trouble.Click += (sender, e) => ShowNumber();
            CountDown(countdown, resend, trouble, OtpWaitSeconds);
            var action = v.FindViewById<Button>(Resource.Id.action_otpscreen);
            action.Text = LanguageConstants.Screen_Otp_Action;
            action.Click += (sender, e) =>
            {
                if (string.IsNullOrEmpty(field.Text))
                {
                    layout.Error = LanguageConstants.Toast_OTP_Sent;
                    return;
                }
                if (!field.Text.Trim().Equals(ouser.OTP))
                {
                    layout.Error = LanguageConstants.Hint_WrongOTP;
                    return;
                }
                otp = ouser.OTP;
                ShowName();
            };
        }

        /// <summary>
        /// Counts the wait down once a second; at zero the resend and trouble links show.
        /// </summary>
        void CountDown(TextView countdown, View resend, View trouble, int seconds)
        {
            countdown.Text = LanguageConstants.Screen_Otp_Timer + seconds;
            if (seconds == 0)
            {
                countdown.Visibility = ViewStates.Gone;
                resend.Visibility = ViewStates.Visible;
                trouble.Visibility = ViewStates.Visible;
                return;
            }
            timer.PostDelayed(() => CountDown(countdown, resend, trouble, seconds - 1), 1000);
        }

        void ShowName()
        {
            var v = Show(Resource.Layout.Screen_Name);
            v.FindViewById<TextView>(Resource.Id.title_namescreen).Text = LanguageConstants.Screen_Name_Title;
            v.FindViewById<TextView>(Resource.Id.heading_common_screens).Text = LanguageConstants.Screen_Name_SubTitle;
            var field = v.FindViewById<EditText>(Resource.Id.nameet_namescreen);
            var layout = v.FindViewById<TextInputLayout>(Resource.Id.name_til);
            field.Hint = LanguageConstants.Screen_Name_Hint;
            var action = v.FindViewById<Button>(Resource.Id.action_namescreen);
            action.Text = LanguageConstants.Screen_Name_Action;
            action.Click += (sender, e) =>
            {
                if (string.IsNullOrWhiteSpace(field.Text))
                {
                    layout.Error = LanguageConstants.Toast_EmptyFields;
                    return;
                }
                name = field.Text.Trim();
                // A returning user already has an account; only a new one is asked about gender.
                if (ouser.IsOld)
                    StartLoggging(true);
                else
                    ShowGender();
            };
        }

        void ShowGender()
        {
            var v = Show(Resource.Layout.Screen_Gender);
            v.FindViewById<TextView>(Resource.Id.heading_common_screens_1).Text = LanguageConstants.Screen_Gender_Title_Gender;
            v.FindViewById<TextView>(Resource.Id.heading_common_screens_2).Text = LanguageConstants.Screen_Gender_Title_Agroup;
            var gender = v.FindViewById<RadioGroup>(Resource.Id.radioGroup_gender);
            var agegroup = v.FindViewById<RadioGroup>(Resource.Id.radioGroup_agrp);
            var action = v.FindViewById<Button>(Resource.Id.action_namescreen);
            action.Text = LanguageConstants.Screen_Gender_Action;
            action.Click += (sender, e) =>
            {
                if (gender.CheckedRadioButtonId == -1 || agegroup.CheckedRadioButtonId == -1)
                {
                    Toast.MakeText(Activity, LanguageConstants.Toast_EmptyFields, ToastLength.Short).Show();
                    return;
                }
                Utility.UpdateHockey("Gender", new Dictionary<string, string>
                {
                    { "User", AppConfig.AddDefaultDomain(number) },
                    { "Gender", v.FindViewById<RadioButton>(gender.CheckedRadioButtonId).Text },
                    { "AgeGroup", v.FindViewById<RadioButton>(agegroup.CheckedRadioButtonId).Text }
                }, true);
                StartLoggging(true);
            };
        }

        /// <summary>
        /// Registers the number with the verified code; the retry dialog calls it again with false.
        /// </summary>
        public void StartLoggging(bool first)
        {
            if (first)
                Utility.UpdateHockey("Login Start", AppConfig.AddDefaultDomain(number), true);
            TaskHelper.Run_LoginTask(this, name, number, otp, ouser);
        }

        public void hidekeyboard()
        {
            backHandlerInterface.ShowHideKeyBoard(false);
        }
    }
}

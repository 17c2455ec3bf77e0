/*
 * Runs the Android application object's start-up and keeps account and analytics state for the
 * app. OnCreate reads the current network availability into IsInternetWorking and registers a
 * receiver for connectivity changes. It then initializes the image loader and Firebase Analytics.
 * Static helpers load the primary, Gmail and Outlook accounts from a SQLite store at UserPath into
 * static fields on Mail, then tag analytics with those users. Failures in these steps are caught
 * and reported through Utility.UpdateHockey instead of being thrown.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using MimeKit;
using Firebase.Analytics;

using Shared.Sydero.Android.Utilities;
using Exception = System.Exception;

namespace Shared.Sydero.Android
{
	[global::Android.App.Application]
	public class App : global::Android.App.Application, global::Android.App.Application.IActivityLifecycleCallbacks
	{
		private NetworkAvailability networkAvailability;
		private NetworkAvailabilityReceiver receiver;

		/// <summary>
		/// The Android runtime uses this handle-and-ownership constructor to create the managed
		/// wrapper, so it only passes both values to the base class.
		/// </summary>
		public App(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		public override void OnCreate()
		{
			base.OnCreate();
			// SetConnection runs before registration so IsInternetWorking already has a value
			// before any change notification overwrites it.
			SetConnection();
			// networkAvailability must be assigned before RegisterNetWorkRecivevers runs, because
			// that method calls it; otherwise the call fails and the error is only reported.
			networkAvailability = NetworkAvailability.getInstance();
			RegisterNetWorkRecivevers();
			Utility.InitImageLoaderApp(this);
			InitFirebaseAnalytics();
		}

		public void SetConnection()
		{
			try
			{
				IsInternetWorking = NetworkAvailability.isAvailable(ApplicationContext);
			}
			catch (Exception ex)
			{
				// The report's User entry falls back to the text "Null" when no primary account is
				// loaded; the other reports in this class do the same.
				Utility.UpdateHockey("AppConnectSetError", new Dictionary<string, string> { { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message } }, true);
			}
		}

		public void RegisterNetWorkRecivevers()
		{
			try
			{
				// The receiver is created once and kept, so calling this again passes the same
				// receiver instead of building a new one.
				if (receiver == null)
					receiver = new NetworkAvailabilityReceiver();
				networkAvailability.registerNetworkAvailability(this, receiver);
			}
			catch (Exception ex)
			{
				Utility.UpdateHockey("AppConnectRegError", new Dictionary<string, string> { { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message } }, true);
			}
		}

		public bool IsInternetWorking
		{
			get;
			private set;
		}

		public void onNetworkConnectionChanged(bool isConnected)
		{
			// Replaces whatever SetConnection last read with the value passed in.
			IsInternetWorking = isConnected;
		}

		/// <summary>
		/// Initializations the login.
		/// </summary>
		public static void InitLogin(bool wondermailonly = false)
		{
			// An account is reloaded only when its address or its login record is missing. For
			// example, if CurrentUser is set but CurrentUserLogin is null, the primary account is
			// read again. Passing wondermailonly as true skips the Gmail and Outlook checks.
			if (Mail.CurrentUser == null || Mail.CurrentUserLogin == null)
			{
				InitWondermailUser();
			}

			if (!wondermailonly)
			{
				if (Mail.CurrentUser_Gmail == null || Mail.CurrentUserLogin_Gmail == null)
					InitGmailUser();

				if (Mail.CurrentUser_Outlook == null || Mail.CurrentUserLogin_Outlook == null)
					InitOutlookUser();
			}
		}

		public static string UserPath
		{
			get { return Folder.DataBasePath_Accounts_User(); }
		}

		public static void InitLoginChanged()
		{
			// All three accounts are reloaded unconditionally, unlike InitLogin.
			InitWondermailUser();
			InitGmailUser();
			InitOutlookUser();
			try
			{
				new Java.Lang.Runnable(() =>
				{
					InitFirebaseUsers();
				});
			}
			catch (Exception)
			{

			}
		}

		public static void InitWondermailUser()
		{
			var sqlite = new MailSqlite();
			var count = sqlite.FindCount_UserLogin(UserPath);
			// When the count is zero, nothing on Mail changes, so a previously loaded account
			// stays in place.
			if (count > 0)
			{
				var userLogin = sqlite.GetSingle_UserLogin(UserPath);
				if (userLogin != null)
				{
					Mail.CurrentUserLogin = userLogin;
					var email = userLogin.Email;
					var name = userLogin.Name;
					Mail.CurrentUser = new MailboxAddress(name, email);
				}
				else
				{
					// Only the address is cleared here; CurrentUserLogin keeps whatever value it
					// had before.
					Mail.CurrentUser = null;
				}
			}
		}

		public static void InitGmailUser()
		{
			var sqlite = new MailSqlite();
			var count = sqlite.FindCount_UserLogin(UserPath);
			if (count > 0)
			{
				// Same steps as InitWondermailUser, except that AppConfig.GmailDomains is passed
				// to the lookup and the results go to the Gmail fields.
				var userLogin = sqlite.GetSingle_UserLogin(UserPath, AppConfig.GmailDomains);
				if (userLogin != null)
				{
					Mail.CurrentUserLogin_Gmail = userLogin;
					var email = userLogin.Email;
					var name = userLogin.Name;
					Mail.CurrentUser_Gmail = new MailboxAddress(name, email);
				}
				else
				{
					Mail.CurrentUser_Gmail = null;
				}
			}
		}

		public static void InitOutlookUser()
		{
			var sqlite = new MailSqlite();
			var count = sqlite.FindCount_UserLogin(UserPath);
			if (count > 0)
			{
				// The Outlook variant of the same lookup, using AppConfig.OutlookDomains.
				var userLogin = sqlite.GetSingle_UserLogin(UserPath, AppConfig.OutlookDomains);
				if (userLogin != null)
				{
					Mail.CurrentUserLogin_Outlook = userLogin;
					var email = userLogin.Email;
					var name = userLogin.Name;
					Mail.CurrentUser_Outlook = new MailboxAddress(name, email);
				}
				else
				{
					Mail.CurrentUser_Outlook = null;
				}
			}
		}

		public override void OnTerminate()
		{
			base.OnTerminate();
			// The empty lifecycle methods below only satisfy IActivityLifecycleCallbacks.
			UnregisterActivityLifecycleCallbacks(this);
		}

		public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
		{
		}

		public void OnActivityDestroyed(Activity activity)
		{
		}

		public void OnActivityPaused(Activity activity)
		{
		}

		public void OnActivityResumed(Activity activity)
		{
		}

		public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
		{
		}

		public void OnActivityStarted(Activity activity)
		{
		}

		public void OnActivityStopped(Activity activity)
		{
		}

		/// <summary>
		/// Shared by all three analytics helpers. It stays null until InitFirebaseAnalytics
		/// succeeds, and the other two helpers do nothing while it is null.
		/// </summary>
		static FirebaseAnalytics firebaseAnalytics;

		/// <summary>
		/// Initializations the firebase analytics.
		/// </summary>
		public static void InitFirebaseAnalytics()
		{
			try
			{
				firebaseAnalytics = FirebaseAnalytics.GetInstance(global::Android.App.Application.Context);
				firebaseAnalytics.SetAnalyticsCollectionEnabled(true);
				// The value is in milliseconds, so 2000 means two seconds.
				firebaseAnalytics.SetMinimumSessionDuration(2000);
			}
			catch (Exception exe)
			{
				ShowToast("FirebaseError:Init", exe.Message);
				Utility.UpdateHockey("FirebaseError", new Dictionary<string, string> { { "Error", exe.Message }, { "Method", "InitFirebaseAnalytics" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, false);
			}
		}

		/// <summary>
		/// Initializations the firebase users.
		/// </summary>
		public static void InitFirebaseUsers()
		{
			try
			{
				// Analytics user data is set only when a primary account is loaded. Gmail and
				// Outlook properties are added only when those accounts are also present.
				if (Mail.CurrentUser != null && firebaseAnalytics != null)
				{
					firebaseAnalytics.SetUserId(Mail.CurrentUser.Address);
					firebaseAnalytics.SetUserProperty("Name", Mail.CurrentUser.Name);
					firebaseAnalytics.SetUserProperty("Language", !string.IsNullOrEmpty(LanguageConstants.CurrentLanguage) ? LanguageConstants.CurrentLanguage : "Null");
					if (Mail.CurrentUser_Gmail != null)
						firebaseAnalytics.SetUserProperty("Gmail", !string.IsNullOrEmpty(Mail.CurrentUser_Gmail.Address) ? Mail.CurrentUser_Gmail.Address : "Null");
					if (Mail.CurrentUser_Outlook != null)
						firebaseAnalytics.SetUserProperty("Outlook", !string.IsNullOrEmpty(Mail.CurrentUser_Outlook.Address) ? Mail.CurrentUser_Outlook.Address : "Null");
				}
			}
			catch (Exception exe)
			{
				ShowToast("FirebaseError:User", exe.Message);
				Utility.UpdateHockey("FirebaseError", new Dictionary<string, string> { { "Error", exe.Message }, { "Method", "InitFirebaseUser" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, false);
			}
		}

		/// <summary>
		/// Tracks the firebase event.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="properties">Properties.</param>
		public static void TrackFirebaseEvent(string name, IDictionary<string, string> properties)
		{
			try
			{
				if (firebaseAnalytics != null && !string.IsNullOrEmpty(name))
				{
					var bundle = new Bundle();
					// A null properties dictionary throws here, and the catch below reports the
					// error.
					foreach (var pair in properties)
					{
						bundle.PutString(pair.Key, pair.Value);
					}

					// Conver event name to correct pattern, beacase no spaces!
					name = name.Replace(" ", "_");
					// For example, "Open Inbox" is logged as "Open_Inbox"; only spaces are
					// replaced.
					firebaseAnalytics.LogEvent(name, bundle);
				}
			}
			catch (Exception exe)
			{
				ShowToast("FirebaseError:Event", exe.Message);
				Utility.UpdateHockey("FirebaseError", new Dictionary<string, string> { { "Error", exe.Message }, { "Method", "InitFirebaseUser" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, false);
			}
		}

		/// <summary>
		/// Shows the toast.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="msg">Message.</param>
		public static void ShowToast(string name, string msg)
		{
		}
	}
}

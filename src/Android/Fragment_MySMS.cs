/*
 * Shows SMS-derived content grouped by SpecialCardGroup as ViewPager tabs. The view is inflated
 * once, and Init wires the pager, snackbar and tabs, then starts TaskHelper.Run_AnalyzeSMSTask
 * with arguments true and 2. SetMySms merges groups into ItemsDict, reorders them with
 * GetPriority, and rebuilds the MySMSPagerAdapter and TabLayout. SetTab and SetInnerTab choose a
 * page by finding the group's position among ItemsDict's keys, so key order must match page order.
 * OnActivityResult handles the lock-screen result before a bank statement is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Support.V7.Widget;
using Android.Widget;
using Android.Support.V4.View;
using Android.Support.V4.App;
using Newtonsoft.Json;
using Android.Support.Design.Widget;

namespace Shared.Sydero.Android
{

	public class Fragment_MySMS : BaseFragment
	{
		//MY SMS
		Snackbar snackbar;
		ViewPager pager;
		TabLayout tabLayout;

		LinearLayout ContentView;

		View View;

		MailSqlite sqlite;

		/// <summary>
		/// Values are passed to the pager adapter as they are; this class never inspects them.
		/// </summary>
		Dictionary<SpecialCardGroup, object> ItemsDict = new Dictionary<SpecialCardGroup, object>();

		MySMSPagerAdapter adapter_smspager;

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			menu.Clear();
			base.OnCreateOptionsMenu(menu, inflater);
		}

		public override void CheckPermissions()
		{
		}

		public override string GetTag()
		{
			return Class.SimpleName;
		}

		public override bool OnBackPressed()
		{
			// Go to Home Screen
			backHandlerInterface.SetHomeFragment();
			return true;
		}

		public override string GetTitle()
		{
			return "SMS Insights";
		}

		public override void OnResume()
		{
			base.OnResume();
			backHandlerInterface.SetTitle(GetTitle());
			SetTab();
		}


		void InitSnackbar()
		{
			try
			{
				snackbar = Snackbar.Make(pager, "Welcome to Wondermail", Snackbar.LengthIndefinite);

				var view = snackbar.View;
				var tv = view.FindViewById<TextView>(Resource.Id.snackbar_text);
				var txt = view.FindViewById<TextView>(Resource.Id.snackbar_action);

				tv.SetTextColor(global::Android.Graphics.Color.White);
			}
			catch (Exception e)
			{

			}
		}

		public void HideSnack()
		{
			try
			{
				if(snackbar!=null && snackbar.IsShown)
				{
					snackbar.Dismiss();
				}
			}
			catch (Exception e)
			{

			}
		}


		public void ShowSnack()
		{
			try
			{
				snackbar.SetText(LanguageConstants.Toast_Loading_General);
				snackbar.Show();
			}
			catch(Exception e)
			{
				
			}
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);


			if (View == null)
			{
				// Unlike the dashboard, this screen passes false to DisplayMenu.
				backHandlerInterface.DisplayMenu(this, false);
				View = inflater.Inflate(Resource.Layout.analyticsfrag, container, false);

				try
				{
					Init();
					Utility.UpdateHockey("MySMS View", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null",true);
				}
				catch (Exception e)
				{
					Toast.MakeText(CompatActivity, e.Message, ToastLength.Short).Show();

					Utility.UpdateHockey("InitError", new Dictionary<string, string>() {
					{ "Screen", "Fragment_MySMS" },
					{ "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
					{ "Error", e.Message }
					},true);
				}
			}

			return View;
		}

		public override void SetLabels(bool init = false)
		{

		}

		void Init()
		{
			sqlite = new MailSqlite();


			//MY SMS

			pager = View.FindViewById<ViewPager>(Resource.Id.pager);
			InitSnackbar();

			// The loading snackbar depends on the business task flag, not on the SMS task started
			// below.
			if (TaskHelper.Is_Business_TaskRunning)
			{
				ShowSnack();
			}


			ContentView = View.FindViewById<LinearLayout>(Resource.Id.layoutContent);
			tabLayout = View.FindViewById<TabLayout>(Resource.Id.tabLayout);

			SetLabels();

			pager.SaveFromParentEnabled = false;
			pager.OffscreenPageLimit = 0;

			TaskHelper.Run_AnalyzeSMSTask(Activity as MainActivity, true, 2);
		}

		public void AddFragMent(SpecialCardGroup group, object Items)
		{
			ItemsDict[group] = Items;
		}


		/// <summary>
		/// Lower values sort first, giving the tab order All (-1), Finances, Events, Reminders,
		/// Delivery, Personal, Offers; any other group gets 6 and comes last.
		/// </summary>
		public int GetPriority(SpecialCardGroup group)
		{
			switch (group)
			{
				case SpecialCardGroup.Delivery:
					return 3;
				case SpecialCardGroup.Events:
					return 1;
				case SpecialCardGroup.All:
					return -1;
				case SpecialCardGroup.Finances:
					return 0;
				case SpecialCardGroup.Offers:
					return 5;
				case SpecialCardGroup.Personal:
					return 4;
				case SpecialCardGroup.Reminders:
					return 2;
				default:
					return 6;
			}

		}

		void SetTab()
		{
			try
			{
				//Set Tab from Action
				string TabKey = "SpecialCardGroup";
				string jsonString = GetBundleString(TabKey);

				if (!string.IsNullOrEmpty(jsonString))
				{
					if (pager != null && adapter_smspager != null)
					{
						if (adapter_smspager.Count > 0)
						{
							// The bundle string is parsed into a group, and its position in
							// ItemsDict's keys is used as the page index; Array.IndexOf gives -1
							// if the group is absent.
							pager.SetCurrentItem(Array.IndexOf(ItemsDict.Keys.ToArray(), BConstants.ParseSpecialCardGroup(jsonString)),false);


							RemoveBundleKey(TabKey);
						}
					}
				}
			}
			catch (Exception e)
			{

			}
		}

		public void SetInnerTab(SpecialCardGroup group)
		{
			if (pager != null && adapter_smspager != null)
			{
				if (adapter_smspager.Count > 0)
				{
					// Uses the same key-position lookup as SetTab, for a group passed in directly
					// instead of read from the bundle.
					pager.SetCurrentItem(Array.IndexOf(ItemsDict.Keys.ToArray(), group), false);
				}
			}
		}

		public void SetMySms(Dictionary<SpecialCardGroup, object> items)
		{
			try
			{
				if (items != null && items.Count > 0)
				{
					ContentView.Visibility = ViewStates.Visible;

					int pos = tabLayout != null && tabLayout.TabCount > 0 ? tabLayout.SelectedTabPosition : -1;

					//Add Notifications
					if (ItemsDict == null)
					{
						ItemsDict = new Dictionary<SpecialCardGroup, object>();
					}
					
					foreach (var grp in items)
					{
						AddFragMent(grp.Key, grp.Value);
					}

					//Order to keep some occasions on top
					ItemsDict = ItemsDict.OrderBy(i => GetPriority(i.Key)).ToDictionary(i => i.Key, i => i.Value);

					adapter_smspager = new MySMSPagerAdapter(this, ItemsDict, ((FragmentActivity)CompatActivity).SupportFragmentManager);

					pager.Adapter = adapter_smspager;
					adapter_smspager.NotifyDataSetChanged();
					tabLayout.SetupWithViewPager(pager);

					//Only set Tab if not set earlier
					if (pos == -1)
					{
						SetTab();
					}
					else
					{
						// Restores the tab that was selected before the rebuild by its index.
						tabLayout.GetTabAt(System.Math.Max(pos, 0)).Select();
					}

				}
			}
			catch (Exception e)
			{

				Utility.UpdateHockey("MYSMSERROR", new Dictionary<string, string>() {
					{ "Method", "FilterSMS" },
					{ "Screen", "Fragment_MySMS" },
					{ "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
					{ "Error", e.Message },
					{ "InnerError", e.InnerException != null ? e.InnerException.Message : "Null" },
				}, true);

			}
		}

		public override void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			if (requestCode == Utilities.LockScreenHelper.LockScreenRequestId)
			{
				// -1 is Android's Result.Ok, meaning the lock-screen check succeeded.
				if (resultCode == -1)
				{
					// The account to show is read from static state on LockScreenHelper rather
					// than from the result intent.
					var receipt = Utilities.LockScreenHelper.BankAccount;
					if (receipt != null)
					{
						// sqlite comes from Init, which runs when the view is created.
						MySMSListFragment.ShowStatement(Activity, receipt, sqlite, null);
					}
					else
					{
						Toast.MakeText(Activity, "Oops: Unable get the data. Please try again!", ToastLength.Short).Show();
					}
				}
				else
				{
					Toast.MakeText(Activity, "Failure: Unable to verify user's identity", ToastLength.Short).Show();
				}
			}
		}

	}
}

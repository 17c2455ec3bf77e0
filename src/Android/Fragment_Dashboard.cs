/*
 * Shows business mail as category tabs in a ViewPager, with a card asking the user to link more
 * accounts. OnCreateView inflates the layout once, and Init wires the pager, snackbar, card and
 * tabs. GetBusinessFirst then starts either a cloud fetch or a cached analysis through TaskHelper.
 * UpdateBusiness takes a list, groups it into ItemsDict through AddFragMent, and rebuilds the
 * DashboardPagerAdapter and TabLayout. SetTab, called on resume and after a first rebuild, jumps
 * to the tab index stored in the fragment bundle under "Tab" and then removes that key, so a
 * requested tab applies once.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Support.V7.Widget;
using Android.Widget;
using System.Linq;
using System.Collections.Generic;
using Android.Support.V4.View;
using Android.Support.V4.App;
using Android.Provider;
using System;
using Android.Graphics;
using Shared.Sydero.Android;
using Android.Support.Design.Widget;
using Newtonsoft.Json;

namespace Shared.Sydero.Android
{
	public class Fragment_Dashboard : BaseFragment
	{
        //BUSINESS
        private const int ContactCode = 103;
		Snackbar snackbar;
		ViewPager pager;
		TabLayout tabLayout;

		LinearLayout ContentView;
		View View;
		MailSqlite sqlite;


		/// <summary>
		/// Keyed by the BType string, or "all" for the combined tab. Each value holds the
		/// upper-cased tab title and the date-ordered items. UpdateBusiness only adds or overwrites
		/// keys, so a category missing from a later list keeps its earlier tab.
		/// </summary>
		Dictionary<string, Tuple<string, List<BusinessMailWithCounts>>> ItemsDict = new Dictionary<string, Tuple<string, List<BusinessMailWithCounts>>>();
		//BUSINESS

		//Item 1
		public View Cardview_LinkAccount;
		TextView Card_LinkAccount_Title;
		TextView Card_LinkAccount_Desc;
		TextView Card_LinkAccount_ActionTv;
		CardView Card_LinkAccount_Action;

		public DashboardPagerAdapter adapter;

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
            // Returning true marks back as handled after moving to the home fragment.
            return true;
        }

        public override string GetTitle()
        {
            return "Dashboard";
        }

        public override void OnResume()
        {
            base.OnResume();
            backHandlerInterface.SetTitle(GetTitle());
            // SetTab does nothing until the adapter has pages, so a pending tab request waits for
            // UpdateBusiness.
            SetTab();
        }


		void InitSnackbar()
		{
			try
			{
				// The snackbar is anchored to the pager, so Init must find the pager before
				// calling this. An indefinite length keeps it showing until HideSnack dismisses
				// it.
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
				// The null check covers a call made before InitSnackbar, or after InitSnackbar
				// failed.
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
				// Replaces the welcome text with the loading message before showing.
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


			// The inflated view is kept in a field, so a fragment that is attached again returns
			// the same view without running Init again.
			if (View == null)
			{
				backHandlerInterface.DisplayMenu(this, true);
				View = inflater.Inflate(Resource.Layout.businessview, container, false);

				try
				{
					Init();
					// If Init throws, the error is shown as a toast and reported, and the partly
					// set-up view is still returned.
					Utility.UpdateHockey("Business List View", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null",true);
				}
				catch (Exception e)
				{
					Toast.MakeText(CompatActivity, e.Message, ToastLength.Short).Show();

					Utility.UpdateHockey("InitError", new Dictionary<string, string>() {
					{ "Screen", "BusinessListAct" },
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

		public void InitCardLinkAccount()
		{
			//getting the card and the views
			Cardview_LinkAccount = View.FindViewById<View>(Resource.Id.cardView_action);

			//Show/Hide
			if(!Mail.HasLinkedOtherAccount())
			{
				//show if no link account yet

				Cardview_LinkAccount.Visibility = ViewStates.Visible;

				Card_LinkAccount_Title = Cardview_LinkAccount.FindViewById<TextView>(Resource.Id.tv_title);
				Card_LinkAccount_Desc = Cardview_LinkAccount.FindViewById<TextView>(Resource.Id.tv_desc);
				Card_LinkAccount_Action = Cardview_LinkAccount.FindViewById<CardView>(Resource.Id.cvAction);
				Card_LinkAccount_ActionTv = Cardview_LinkAccount.FindViewById<TextView>(Resource.Id.tvAction);


                //setting the title
                Card_LinkAccount_Title.Text = "Add more businesses to Dashboard";
                Card_LinkAccount_Desc.Text = "Link your Gmail and other email accounts to Organizer.";
                Card_LinkAccount_ActionTv.Text = "Link Now";

                // Tapping the action opens the accounts fragment with a "Click" = "Account"
                // argument.
                Card_LinkAccount_Action.Click += (o, s) =>
				{
					backHandlerInterface.ReplaceFragment(LanguageConstants.Label_Accounts, backHandlerInterface.GetFragment(new Fragment_Accounts(), new Dictionary<string, object>() {
						{ "Click", "Account" }
					}), true);
				};
			}
			else
			{
				Cardview_LinkAccount.Visibility = ViewStates.Gone;
			}
		}

		void Init()
		{
			sqlite = new MailSqlite();

			pager = View.FindViewById<ViewPager>(Resource.Id.pager);
			InitSnackbar();

			// If a business task is already running when the view is built, the loading snackbar
			// shows at once.
			if (TaskHelper.Is_Business_TaskRunning)
			{
				ShowSnack();
			}

			//Initialize CardView
			InitCardLinkAccount();


			ContentView = View.FindViewById<LinearLayout>(Resource.Id.layoutContent);
			tabLayout = View.FindViewById<TabLayout>(Resource.Id.tabLayout);

			SetLabels();

			pager.SaveFromParentEnabled = false;
			pager.OffscreenPageLimit = 0;

			// Runs last because it uses sqlite and the views set up above.
			GetBusinessFirst();
		}

		private void GetBusinessFirst()
		{
			int count = sqlite.FindCount_BusinessMail(Folder.DataBasePath_Accounts_User());

			// Zero stored business mail for the user's database means nothing is cached, so the
			// cloud task runs. Otherwise the cached data goes through the SMS analysis task with
			// arguments true and 1.
			if (count == 0) //fetch from cloud. 0 if first time
			{
				TaskHelper.Run_BusinessTask(CompatActivity);
            }
			else
			{
				//Load Cache all
				TaskHelper.Run_AnalyzeSMSTask(Activity as MainActivity, true, 1);
			}


			//Show exception errors in a toast
			if (BusinessTasks.ExceptionList != null && BusinessTasks.ExceptionList.Count > 0)
			{
                // All collected task errors appear in one toast, joined with commas; for example,
                // "A" and "B" show as "A,B".
                Toast.MakeText(CompatActivity, string.Join(",", BusinessTasks.ExceptionList), ToastLength.Short).Show();

			}
		}

		void SetTab()
		{
			try
			{
				//Set Tab from Action
				string TabKey = "Tab";
				string jsonString = GetBundleString(TabKey);

				if (!string.IsNullOrEmpty(jsonString))
				{
					if (pager != null && adapter != null)
					{
						if (adapter.Count > 0)
						{
							// The bundle value is parsed as a tab index; "2" selects the third
							// tab. Non-numeric text throws, the catch absorbs it, and the key
							// stays in the bundle.
							pager.SetCurrentItem(int.Parse(jsonString), false);
							// The key is removed only after a successful switch, so a request made
							// before the adapter existed is tried again later.
							RemoveBundleKey(TabKey);
						}
					}
				}
			}
			catch(Exception e)
			{

			}
		}

		public void UpdateBusiness(List<BusinessMailWithCounts> items)
		{
			try
			{
				if (items != null && items.Count > 0)
				{
					List<IGrouping<string, BusinessMailWithCounts>> itemss = items.GroupBy(x => x.Business.BType).ToList();

					if (itemss != null && itemss.Count > 0)
					{
						ContentView.Visibility = ViewStates.Visible;

						// Remembers the selected tab across the rebuild; -1 means no tabs existed
						// yet, which is the first fill.
						int pos = tabLayout != null && tabLayout.TabCount > 0 ? tabLayout.SelectedTabPosition : -1;

						//Add Notifications
						if (ItemsDict == null)
						{
							ItemsDict = new Dictionary<string, Tuple<string, List<BusinessMailWithCounts>>>();
						}

						//Add ALL
						var LItemsAll = itemss.SelectMany(x => x.ToList()).ToList();
						if (LItemsAll != null && LItemsAll.Count > 0)
						{
							AddFragMent("all", "ALL", LItemsAll);
						}


						// Categories are visited in key order. A BType that ParseBuzzBType does
						// not map hits default and gets no tab of its own, but its items still
						// appear under ALL.
						foreach (var LItems in itemss.OrderBy(x => x.Key))
						{
							switch (BConstants.ParseBuzzBType(LItems.Key))
							{
								case BType.ECOMMERCE:

									AddFragMent(LItems.Key, LanguageConstants.Buzz_Categ_Ecommerce, LItems.ToList());
									break;

								case BType.FINANCE:

									AddFragMent(LItems.Key, LanguageConstants.Buzz_Categ_Finance, LItems.ToList());
									break;

								case BType.HEALTH:

									AddFragMent(LItems.Key, LanguageConstants.Buzz_Categ_Health, LItems.ToList());
									break;

								case BType.OTHERS:

									AddFragMent(LItems.Key, LanguageConstants.Buzz_Categ_Others, LItems.ToList());
									break;

								case BType.TRAVEL:

									AddFragMent(LItems.Key, LanguageConstants.Buzz_Categ_Travel, LItems.ToList());
									break;

								case BType.UTILITIES:

									AddFragMent(LItems.Key, LanguageConstants.Buzz_Categ_Utilities, LItems.ToList());
									break;

								default:
									break;
							}
						}


						// A new adapter is built over the whole ItemsDict on each call, then the
						// tabs are bound to the pager again.
						adapter = new DashboardPagerAdapter(Activity, true, ItemsDict, ((FragmentActivity)CompatActivity).SupportFragmentManager);

						pager.Adapter = adapter;
						adapter.NotifyDataSetChanged();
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
			}
			catch(Exception e)
			{
				Utility.UpdateHockey("BusinessError", new Dictionary<string, string>() {
						{ "Method", "UpdateBusiness" },
						{ "Screen", "BusinessListAct" },
						{ "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
						{ "Error", e.Message },
						{ "InnerError", e.InnerException != null ? e.InnerException.Message : "Null" },
						{ "Items", items != null && items.Count > 0 ? JsonConvert.SerializeObject(items) : "" },
				}, true);
			}
		}

		public void AddFragMent(string key, string Title, List<BusinessMailWithCounts> Items)
		{
			Title = Title.ToUpper();

			// An existing key is overwritten, so calling again for a category replaces its tab
			// contents.
			ItemsDict[key] = new Tuple<string, List<BusinessMailWithCounts>>(Title, Items.OrderByDate());
		}
	}
}

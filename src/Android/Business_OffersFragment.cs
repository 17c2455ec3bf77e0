/*
 * Lists the offer cards stored for the business shown by the parent detail fragment, and opens one
 * in a popup when it is tapped. The constructor prepares the database helper and an empty list.
 * OnCreateView inflates the layout once, hides the customer card and calls SetItems. SetItems
 * queries the cards on a background task and binds them on the UI thread from the continuation.
 * Adapter_ItemClick reads the same Items list the adapter was given.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;

namespace Shared.Sydero.Android
{
	public class Business_OffersFragment : BaseFragment_Inner
	{
		RecyclerView listview;
		Fragment_BusinessDetail context;
		global::Android.Support.V7.Widget.CardView card;
		MailSqlite sqlite;
		View View;
		List<BusinessMessage> Items;
		BusinessSmsAdapter adapter;
		public Business_OffersFragment(Fragment_BusinessDetail context)
		{
			this.context = context;
			sqlite = new MailSqlite();
			Items = new List<BusinessMessage>();
		}
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{

			if (View == null)
			{

				View = inflater.Inflate(Resource.Layout.personal_messages_fragment, container, false);
				listview = View.FindViewById<RecyclerView>(Resource.Id.recyclerView);
				card = View.FindViewById<global::Android.Support.V7.Widget.CardView>(Resource.Id.cardViewCustomerCard);
				card.Visibility = ViewStates.Gone;
				var lm = new LinearLayoutManager(Activity, global::Android.Widget.LinearLayout.Vertical, false);
				listview.SetLayoutManager(lm);
				
				SetItems();
			}
			return View;
		}
		public void SetItems()
		{
			try
			{
				Task.Factory.StartNew(() =>
				{
					string Folder_AccountsPath = Folder.DataBasePath_Accounts_User();
					// Restricts the query to the Offers special card group, and in the next line
					// to the current business's OrgId.
					List<string> filters = (new string[] { BConstants.GetSpecialCardGroup(SpecialCardGroup.Offers) }).ToList();
					var cards = sqlite.GetAllSpecialFilterCardAll(Folder_AccountsPath, filters, new List<string> { context.item.Business.OrgId });
					// Flattens every group's Item1 collection into one list and maps each card to
					// a BusinessMessage, using the card's Org as both Address and OrgId.
					return cards.SelectMany(x => x.Value.Item1.Select(y => y as SingleFilterCards)).Select(x => new BusinessMessage { Address = x.Org, Date = x.Date, Description = x.Full, OrgId = x.Org, Title = x.CTitle }).ToList();
				}).ContinueWith((x) => {
					Activity.RunOnUiThread(() =>
					{
						// Exception is checked first because reading Result on a faulted task
						// would throw. An empty result and a failure both fall through to the
						// placeholder, and only a failure is reported.
						if (x.Exception == null && x.Result.Count > 0)
						{
							listview.SetBackgroundColor(global::Android.Graphics.Color.White);
							Items = x.Result;
							this.adapter = new BusinessSmsAdapter(Activity, this.Items);
							listview.SetAdapter(adapter);
							adapter.ItemClick += Adapter_ItemClick;
							adapter.NotifyDataSetChanged();
							// Scrolls to the last offer, so with 5 offers it shows position 4.
							listview.ScrollToPosition(x.Result.Count - 1);
						}
						else
						{
							listview.SetBackgroundColor(new global::Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.whiteBackground)));
							listview.SetAdapter(new EmptyImageViewAdapter(Activity, $"No Offers found from <b>{context.item.Business.Title}</b>", true));
							if (x.Exception != null)
							{
								Utility.UpdateHockey("PersonalSMSError", new Dictionary<string, string>
								{
									 { "Method", "SetData"},
									 { "Screen","Fragment_Personal" },
									 {"User",Mail.CurrentUser!=null? Mail.CurrentUser.Address:"" },
									 { "Error",x.Exception.Message}
								}, true);
							}
						}
					});
				});

			}
			catch (Exception ex)
			{
				// Catches only failures thrown while starting the task. Errors inside the task
				// surface through x.Exception in the continuation.
				Utility.UpdateHockey("PersonalSMSError", new Dictionary<string, string>
								{
									 { "Method", "SetData" },
									 { "Screen","Fragment_Personal" },
									 {"User",Mail.CurrentUser!=null? Mail.CurrentUser.Address:"" },
									 { "Error", ex.Message }
								}, true);
			}
		}
		void Adapter_ItemClick(object sender, int e)
		{
			var item = Items[e];
			var alert = new global::Android.Support.V7.App.AlertDialog.Builder(Activity);
			alert.SetTitle(item.Title);
			RecyclerView recyclerview = new RecyclerView(Activity);

			recyclerview.SetLayoutManager(new LinearLayoutManager(Activity));
			

			// The popup reuses the SMS row adapter with a single entry built from the offer, and
			// parses the offer's date string to fill DateTime.
			recyclerview.SetAdapter(new RawSMSAdapter(Activity,
				new System.Collections.Generic.List<RawSMS>
				{
							new RawSMS
							{
								Body=item.Description,
								DateString=item.Date,
								DateTime=SpecialFormatDate.GetDateTime(item.Date)
							}
				}));

			alert.SetView(recyclerview);
			// The Close handler is empty, so the button only dismisses the alert.
			alert.SetNegativeButton(LanguageConstants.Action_Close, (o, s) =>
			{
			});
			alert.Show();
		}
	}
}

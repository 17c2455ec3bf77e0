/*
 * Shows a business's mails or documents in a RecyclerView, read from the local mail database of
 * each signed-in account. OnCreateView inflates the layout once and calls SetItems, which shows a
 * loading dialog and reads each account's Inbox on a background task into the shared items list.
 * The continuation then runs afterget on the UI thread, which binds the list through SetSubItems
 * and hides the dialog. An empty result shows a placeholder; when phone numbers were given,
 * tapping it hands the first number to the parent detail fragment. Tapping a mail opens a detail
 * fragment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Shared.Sydero.Android
{
	public class Business_DocsFragment : BaseFragment_Inner
	{
		BusinessMailAdapter adapter;
		/// <summary>
		/// Holds AMailTable rows mixed with account label strings. It is filled on the background
		/// task and read by position by the adapter and the click handler.
		/// </summary>
		List<object> items;
		RecyclerView recyclerView;

		bool docsonly;
		List<string> filters;
		List<string> Numbers;
		Fragment_BusinessDetail context;
		LoadingDialog dialog;
		MailSqlite sqlite;
		View View;
		public Business_DocsFragment(Fragment_BusinessDetail context, bool docsonly, List<string> filters, List<string> Numbers)
		{
			this.context = context;
			this.docsonly = docsonly;
			this.filters = filters;
			this.Numbers = Numbers;
		}
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{

			// The inflated view is kept in a field, so a second OnCreateView returns it without
			// reloading the mails.
			if (View == null)
			{

				View = inflater.Inflate(Resource.Layout.mail_fragment, container, false);
				sqlite = new MailSqlite();
				items = new List<object>();
				recyclerView = View.FindViewById<RecyclerView>(Resource.Id.recyclerView);
				dialog = new LoadingDialog((AppCompatActivity)Activity);
				#region Mail List
				var lm = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
				recyclerView.SetLayoutManager(lm);

				SetItems();
				#endregion
			}

			return View;
		}
		void Card_Click(object sender, EventArgs e)
		{
			backHandlerInterface.ReplaceFragment(LanguageConstants.Label_Accounts, backHandlerInterface.GetFragment(new Fragment_Accounts(), new Dictionary<string, object> { }), true);
		}
		void Adapter_ItemClick(object sender, int e)
		{
			// The position indexes the same items list the adapter was built from. The mail's Uuid
			// is passed under the Body key.
			var item = (AMailTable)items[e];
			context.backHandlerInterface.ReplaceFragment(Mail.Current_Business.Business.Title,
			   context.backHandlerInterface.GetFragment(new Fragment_BusinessMailDetail(),
			   new System.Collections.Generic.Dictionary<string, object> {
					   {"email",item.Account},
					   {"Bmail",true},
				   { "Body", item.Mail.Uuid}
			   }), true);
		}

		public void SetItems()
		{
			GetmailAsync(dialog);


		}

		async void GetmailAsync(LoadingDialog dialog)
		{
			try
			{
				dialog.Show(LanguageConstants.Toast_Loading_General);
				await Task.Factory.StartNew(() =>
				{
					try
					{
						// Keyed by address, so two sign-ins that share an address keep only the
						// later icon and label.
						var accounts = new Dictionary<string, System.Tuple<int, string>>();
						if (Mail.CurrentUser != null)
							accounts[Mail.CurrentUser.Address] = new System.Tuple<int, string>(Resource.Drawable.wondermail_1, "Wondermail".ToUpper());
						if (Mail.CurrentUser_Gmail != null)
							accounts[Mail.CurrentUser_Gmail.Address] = new System.Tuple<int, string>(Resource.Drawable.Small_Google, "gmail".ToUpper());
						if (Mail.CurrentUser_Outlook != null)
							accounts[Mail.CurrentUser_Outlook.Address] = new System.Tuple<int, string>(Resource.Drawable.Small_Outlook, "outlook".ToUpper());
						foreach (var item in accounts)
						{
							var messages = sqlite.GetList_MailsOrDocsBusiness(Folder.DataBasePath_Current_User(item.Key), "Inbox", filters, docsonly);
							if (messages != null && messages.Count > 0)
							{
								// Adds the account label only when more than one row is already
								// present. If the first account gives 3 mails, the second
								// account's mails get a label before them; if it gave 1 mail, no
								// label is added.
								if (this.items.Count > 1)
									this.items.Add(item.Value.Item2);
								this.items.AddRange(messages.Select(x => new AMailTable { Account = item.Key, Icon = item.Value.Item1, Mail = x }).ToList());
							}
						}
					}
					catch (Exception)
					{

					}
				}).ContinueWith((task) =>
				{
				// The worker catches its own exceptions, so a failed read still reaches afterget
				// and binds whatever rows were collected.
				if (task.Exception == null)
						{
							Activity.RunOnUiThread(() =>
							{
								afterget(dialog);
							});
						}

				});


			}
			catch (Exception e)
			{
				// Reached only for failures outside the worker, such as showing the dialog or the
				// awaited continuation throwing. The dialog is hidden here because afterget did
				// not run.
				Utility.UpdateHockey("BuzzDocsFrag Error", new Dictionary<string, string>()
				{
					{"User",Mail.CurrentUser!=null? Mail.CurrentUser.Address:"Null"},
					{ "Error", e.Message}
				}, true);
				dialog.Hide();

			}
		}
		void afterget(LoadingDialog dialog)
		{
			SetSubItems();
			dialog.Hide();
		}

		public void SetSubItems()
		{
			if (items != null && items.Count > 0)
			{
				recyclerView.SetBackgroundColor(global::Android.Graphics.Color.White);

				adapter = new BusinessMailAdapter(context.CompatActivity, items);
				recyclerView.SetAdapter(adapter);
				adapter.NotifyDataSetChanged();
				adapter.ItemClick += Adapter_ItemClick;
			}
			else
			{
				recyclerView.SetBackgroundColor(new global::Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.whiteBackground)));
				try
				{
					string text = "";
					text = $"No files to show from <b>{context.item.Business.Title}</b>";
					// With a number, tapping the empty view hands the first number, with 1, to the
					// parent detail fragment. Without one, the placeholder is built with true and
					// has no click handler.
					if (Numbers != null && Numbers.Count > 0)
					{
						var number = Numbers.FirstOrDefault();
						var adapter = new EmptyImageViewAdapter(Activity, text, false);
						adapter.ItemClick += (o, s) =>
						{
							context.HandleKnownClick(number, 1);
						};
						recyclerView.SetAdapter(adapter);
					}
					else
					{

						recyclerView.SetAdapter(new EmptyImageViewAdapter(Activity, text, true));
					}

				}
				catch (Exception )
				{
					// Fallback used when building the placeholder throws, for example while
					// reading the business title. It shows an empty text.
					recyclerView.SetAdapter(new EmptyViewAdapter(context.CompatActivity,""));
				}
			}
		}
	}
}

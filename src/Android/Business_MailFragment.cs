/*
 * Lists a business's inbox mails from every signed-in mail account in a RecyclerView, and opens a
 * tapped mail in Fragment_BusinessMailDetail. OnCreateView builds the view once and calls
 * SetItems. SetItems starts GetmailAsync and shows or hides a card inviting the user to link
 * another account. GetmailAsync fills the shared items list on a worker thread from each account's
 * SQLite database. It then returns to the UI thread, where afterget has SetSubItems bind either
 * the mail adapter or an empty-state adapter. The list mixes account label strings with AMailTable
 * rows, and the click handler reads positions back from that same list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MimeKit;
using Newtonsoft.Json;

namespace Shared.Sydero.Android
{
	public class Business_MailFragment : BaseFragment_Inner
	{
		private BusinessMailAdapter adapter;
		/// <summary>
		/// Filled by the worker thread and bound on the UI thread; holds account label strings and
		/// AMailTable entries in display order.
		/// </summary>
		private System.Collections.Generic.List<object> items;
		private RecyclerView recyclerView;
		/// <summary>
		/// docsonly and filters go unchanged into the SQLite query; numbers only matters for the
		/// empty state, where its first entry becomes the tap target.
		/// </summary>
		private bool docsonly;
		private List<string> filters;
		private List<string> numbers;
		private Fragment_BusinessDetail context;
		private TextView cardtitle;
		private View LinkView;

		private LoadingDialog dialog;

		private MailSqlite sqlite;

		public Business_MailFragment(Fragment_BusinessDetail context,bool docsonly,List<string> filters,List<string> numbers)
		{
			this.context = context;

			this.docsonly = docsonly;

			this.filters = filters;

			this.numbers = numbers;
		}

		private View View;
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The inflated view is kept, so a later call returns it as is and the mail load runs
			// only on the first call.
			if (View == null)
			{

				View = inflater.Inflate(Resource.Layout.BusinessMail_Fragment, container, false);

				sqlite = new MailSqlite();

				items = new System.Collections.Generic.List<object>();

				recyclerView = View.FindViewById<RecyclerView>(Resource.Id.rvText);

				LinkView = View.FindViewById<View>(Resource.Id.cardlink_button);

				cardtitle = LinkView.FindViewById<TextView>(Resource.Id.cardtitle);

				dialog = new LoadingDialog(CompatActivity);

				recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));

				SetItems();

			}

			return View;
		}

		private void Card_Click(object sender, EventArgs e)
		{
			backHandlerInterface.ReplaceFragment(LanguageConstants.Label_Accounts, backHandlerInterface.GetFragment(new Fragment_Accounts(),new System.Collections.Generic.Dictionary<string,object>()),true);
		}

		/// <summary>
		/// e is an adapter position into the same items list the adapter was built with; the mail's
		/// account and Uuid go to the detail screen under the email and Body keys, which that
		/// screen reads back.
		/// </summary>
		private void Adapter_ItemClick(object sender, int e)
		{
			AMailTable current = (AMailTable)items[e];

			string email = current.Account;

			string Uid = current.Mail.Uuid;
			
			context.backHandlerInterface.ReplaceFragment(
				Mail.Current_Business.Business.Title,
				context.backHandlerInterface.GetFragment(
					new Fragment_BusinessMailDetail(),
					new Dictionary<string,object>(){
						{ "email",email },
						{ "Bmail",true},
						{ "Body",Uid}
					}
				),
				true
			);
	   }
		
		public void SetItems()
		{
			// GetmailAsync returns at its first await, so the link card below is set while mails
			// are still loading.
			GetmailAsync(dialog);
			
			if (Mail.HasLinkedOtherAccount())
			{
				LinkView.Visibility = ViewStates.Gone;
			}
			else
			{
				LinkView.Visibility = ViewStates.Visible;

				cardtitle.TextFormatted = Utility.GetFormatted(string.Format("You can see your Gmail and other emails here.<br/><b><font color='{0}'>Link Now</font></b>", "#4466ec"));
				
				cardtitle.Click += (object o, EventArgs s) => {

					backHandlerInterface.ReplaceFragment(LanguageConstants.Label_Accounts, backHandlerInterface.GetFragment(new Fragment_Accounts(), new Dictionary<string, object>()
					{{"Click","Account"}
					}), true);
				};
			}
		}

		private async void GetmailAsync(LoadingDialog dialog)
		{
			try
			{
				dialog.Show(LanguageConstants.Toast_Loading_General);

				await System.Threading.Tasks.Task.Factory
					.StartNew(() =>
					{
						try
						{

							// Keyed by address, so if two sign-ins share one address the later
							// entry replaces the earlier and that database is read once. Each
							// value pairs the row icon with the upper-case label shown above that
							// account's mails.
							Dictionary<string, Tuple<int, string>> accs = new System.Collections.Generic.Dictionary<string, Tuple<int, string>>();

							if (Mail.CurrentUser != null)
							{
								accs[Mail.CurrentUser.Address] = new Tuple<int, string>(Resource.Drawable.sourceoftrust, "Wondermail".ToUpper());
							}

							if (Mail.CurrentUser_Gmail != null)
							{
								accs[Mail.CurrentUser_Gmail.Address] = new Tuple<int, string>(Resource.Drawable.gmail, "gmail".ToUpper());
							}

							if (Mail.CurrentUser_Outlook != null)
							{
								accs[Mail.CurrentUser_Outlook.Address] = new Tuple<int, string>(Resource.Drawable.outlook, "outlook".ToUpper());
							}

							foreach (var item in accs)
							{
								string email = item.Key;

								string path = Folder.DataBasePath_Current_User(email);

								List<SMailTable> mailList = sqlite.GetList_MailsOrDocsBusiness(path, "Inbox", filters, docsonly);

								if (mailList != null && mailList.Count > 0)
								{
									// A label is inserted only when the list already holds more
									// than one entry, so the first account with mail gets none.
									// For example, 3 mails from the first account followed by
									// Gmail mail gives rows 0–2, the label GMAIL at 3, then the
									// Gmail mails.
									if (items.Count > 1)
									{
										items.Add(item.Value.Item2);
									}

									items.AddRange(mailList
													.Select(x => 
									                        new AMailTable(){
										Account = item.Key,
														Icon = item.Value.Item1,
														Mail = x
									})
													.ToList());
								}

							}

						}
						catch (Exception)
						{
						}
					})
					.ContinueWith(delegate (System.Threading.Tasks.Task task)
					{
						// Errors inside the worker are absorbed by its own catch, so this branch
						// normally runs and shows whatever was gathered before a failure, even an
						// empty list.
						if (task.Exception == null)
						{
							Activity.RunOnUiThread(() =>
							{
								afterget(dialog);
							});
						}
					});

			}
			catch (Exception ex)
			{
				// Reached when showing the dialog, starting the task or the awaited continuation
				// throws; the dialog is hidden here because afterget did not run.
				Utility.UpdateHockey("BuzzMailFrag Error", new Dictionary<string,string>(){
					{ "User",Mail.CurrentUser != null ? Mail.CurrentUser.Address:"Null"},
					{ "Error",ex.Message },
				},true);

				dialog.Hide();
			}
		}

		private void afterget(LoadingDialog dialog)
		{
			SetSubItems();

			dialog.Hide();
		}

		public void SetSubItems()
		{
			// Each call with mails builds a fresh adapter over the whole items list and attaches
			// the click handler to it.
			if (items != null && items.Count > 0)
			{
				recyclerView.SetBackgroundColor(Color.White);
			
				adapter = new BusinessMailAdapter(context.CompatActivity, items);

				recyclerView.SetAdapter(adapter);

				adapter.NotifyDataSetChanged();

				adapter.ItemClick += Adapter_ItemClick;
			
			}
			else
			{
				recyclerView.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.white_pink)));

				try
				{

					// The empty-state message stays blank unless another account is linked, in
					// which case it names the business; a missing business makes this throw, and
					// the catch falls back to a blank EmptyViewAdapter.
					string title = "";

					if (Mail.HasLinkedOtherAccount())
					{
						title = string.Format("No emails to show. Register with <b>{0}</b> to receive emails.",context.item.Business.Title);
					}

					// With a phone number on file, a tap on the empty view hands the first number
					// and 1 to the parent's HandleKnownClick; otherwise the adapter is built with
					// true and gets no click handler.
					if (numbers != null && numbers.Count > 0)
					{
						string number = numbers.FirstOrDefault();

						EmptyImageViewAdapter adapter = new EmptyImageViewAdapter(Activity, title,false);

						adapter.ItemClick += (object o,int s) => {
							context.HandleKnownClick(number,1);
						};

						recyclerView.SetAdapter(adapter);
					}
					else
					{
						recyclerView.SetAdapter(new EmptyImageViewAdapter(Activity, title,true));
					}


				}
				catch (Exception)
				{
					
					recyclerView.SetAdapter(new EmptyViewAdapter(context.CompatActivity, ""));
				}
			}
		}
	
	}
}

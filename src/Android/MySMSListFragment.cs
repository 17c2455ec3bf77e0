using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Fragment listing one SMS card group. Exactly one of Items_Cards or Items_Personal is set,
    /// depending on which constructor ran, and cardGroup decides which one OnCreateView reads.
    /// </summary>
    public class MySMSListFragment : BaseFragment_Inner
    {
        List<SingleFilterCards> Items_Cards;
        List<Personal> Items_Personal;
        MailSqlite sqlite;
        SpecialCardGroup cardGroup;

        public MySMSListFragment(List<Personal> Items_Personal, SpecialCardGroup cardGroup)
        {
            this.Items_Personal = Items_Personal;
            this.cardGroup = cardGroup;
            sqlite = new MailSqlite();
        }
        public MySMSListFragment(List<SingleFilterCards> Items_Cards, SpecialCardGroup cardGroup)
        {
            this.Items_Cards = Items_Cards;
            this.cardGroup = cardGroup;
            sqlite = new MailSqlite();
        }
        /// <summary>
        /// Holds the inflated view so that recreating the fragment's view reuses it. The adapters
        /// and click handlers are attached only on the first call.
        /// </summary>
        View View;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
           
            // A null check rather than a fresh inflate. The recycler view keeps its adapter and
            // handlers when the fragment comes back from the back stack.
            if(View == null) { 
            View = inflater.Inflate(Resource.Layout.MySMSList, container, false);
            var layoutManager = new LinearLayoutManager(Activity);
            var recyclerView = (RecyclerView)View;

            recyclerView.SetLayoutManager(layoutManager);
            // Finances and Personal lists are never trimmed. Every other group is capped only when
            // it holds more than 5 cards.
            if (cardGroup != SpecialCardGroup.Finances && cardGroup != SpecialCardGroup.Personal)
            {
                // Offers keep 20 cards, Events and Reminders keep 5, and the rest keep 10. For
                // example, 12 Events cards become 5, while 8 other cards stay 8 because the cap is
                // 10.
                if (Items_Cards != null && Items_Cards.Count > 5)
                    Items_Cards = Items_Cards.Take(cardGroup == SpecialCardGroup.Offers ? 20 : (cardGroup == SpecialCardGroup.Events || cardGroup == SpecialCardGroup.Reminders) ? 5 : 10).ToList();
            }

            if (cardGroup == SpecialCardGroup.Personal)
            {
                var Adapter = new PersonalRecAdapter(Activity, true, Items_Personal);
                recyclerView.SetAdapter(Adapter);

                Adapter.ItemClick += (o, s) =>
                {
                    // The position indexes the list passed to the adapter, so Items_Personal must
                    // not change while the list is shown.
                    var item = Items_Personal[s.Position];
                    backHandlerInterface.ReplaceFragment(item.Title, backHandlerInterface.GetFragment(new Fragment_Personal(item.Title, item.Address), null));
                };
                Adapter.OptionClick += (o, s) =>
                {
                        // Item 0 shows the single message in a dialog. Item 1 opens the sender's
                        // full list, the same as tapping the row.
                        var item = Items_Personal[s.Position];
                        var popup = new global::Android.Support.V7.Widget.PopupMenu(Activity, s.View);
                        popup.Menu.Add(0, 0, 0, "View SMS");
                        popup.Menu.Add(0, 1, 1, "View all SMS from " + item.Title);
                        popup.MenuItemClick += (o1, s1) =>
                        {
                            switch (s1.Item.ItemId)
                            {
                                case 0:
                                    ShowSMSDialog(CompatActivity, item.Title, item.Body, item.Date);
                                    break;
                                case 1:
                                    backHandlerInterface.ReplaceFragment(item.Title,
                                        backHandlerInterface.GetFragment(new Fragment_Personal(item.Title, item.Address), null));
                                    break;
                            }
                        };
                        popup.Show();
                };
                Adapter.NotifyDataSetChanged();
            }
            else
            {
                var Adapter = new MySMSListAdapter(Activity, cardGroup, Items_Cards);
                recyclerView.SetAdapter(Adapter);

                // A full tap on a Finances card opens the statement. A full tap on any other card
                // shows the raw SMS through option 0.
                if (cardGroup.Equals(SpecialCardGroup.Finances))
                    Adapter.ItemClickFull += Adapter_ItemClickStatement;
                else
                {
                    Adapter.ItemClickFull += (o, s) =>
                    {
                        HandleCardOptionsClick(Activity, sqlite, 0, Items_Cards[s.Position]);
                    };
                }
                Adapter.ItemClick += (o, s) =>
                {
                    var popup = new global::Android.Support.V7.Widget.PopupMenu(Activity, s.View);
                    // For Finances, "View SMS" appears only for test users, so a normal user sees
                    // only options 1 and 2.
                    if (cardGroup.Equals(SpecialCardGroup.Finances))
                    {
                        if (Mail.IsTestUser())
                            popup.Menu.Add(0, 0, 0, "View SMS");
                    }
                    else
                        popup.Menu.Add(0, 0, 0, "View SMS");

                    // Menu item ids map directly onto the HandleCardOptionsClick switch: 0 for
                    // SMS, 1 for the sender list (the default branch), and 2 for the statement.
                    popup.Menu.Add(0, 1, 1, "View all SMS from " + (s.Item as SingleFilterCards).CTitle);
                    if (cardGroup.Equals(SpecialCardGroup.Finances))
                        popup.Menu.Add(0, 2, 2, "View Statement");

                        popup.MenuItemClick += (o1, s1) =>
                        {
                            // Items_Cards is read by position here, so it must stay aligned with
                            // the list the adapter shows, including the trimming above.
                            HandleCardOptionsClick(Activity, sqlite, s1.Item.ItemId, Items_Cards[s.Position]);
                        };

                    popup.Show();
                };
                Adapter.NotifyDataSetChanged();
            }
            }
            return View;
        }

        /// <summary>
        /// Shows one message in a dialog, using the same one-row RawSMS list layout as a card's
        /// full message.
        /// </summary>
        public static void ShowSMSDialog(AppCompatActivity activity, string title, string body, string date)
        {
            var builder = new AlertDialog.Builder(activity);
            builder.SetTitle(title);

            var recyclerView = new RecyclerView(activity);
            var layoutManager = new LinearLayoutManager(activity);
            recyclerView.SetLayoutManager(layoutManager);
            recyclerView.SetAdapter(new RawSMSAdapter(activity, new List<RawSMS>() {

                new RawSMS(){
                    Body = body,
                    DateString = date,
                    DateTime = SpecialFormatDate.GetDateTime(date)
                }
            }));
            builder.SetView(recyclerView);
            builder.SetNegativeButton(LanguageConstants.Action_Close, (o, s) => { });
            builder.Show();
        }
        /// <summary>
        /// Opens the bank statement for a card. If a lock key is enabled and bank lock is on, it
        /// hands off to the lock screen and returns without loading. A null lockScreenHelper skips
        /// the lock check entirely.
        /// </summary>
        public static void ShowStatement(FragmentActivity activity, SingleFilterCards item, MailSqlite sqlite, Shared.Sydero.Android.Utilities.LockScreenHelper lockScreenHelper)
        {
            if (lockScreenHelper != null && lockScreenHelper.IsKeyEnabled && IsProtected(activity))
                lockScreenHelper.ShowAuthenticationScreen(item);
            else
            {
                var dialog = new LoadingDialog(activity as AppCompatActivity);
                dialog.Show(LanguageConstants.Toast_Loading_General, true, false);

                // The key selects the account's statements. With no key, nothing is queried and
                // only a toast is shown.
                if (!string.IsNullOrEmpty(item.Key))
                {
                    // The database read and statement parsing run off the UI thread. Every UI
                    // change happens inside RunOnUiThread in the continuation.
                    Task.Factory.StartNew(() =>
                    {
                        return StatementHelper.GetSMSStatements(
                                           sqlite.GetBankStatements(Folder.DataBasePath_Accounts_User(), item.Type, item.Key));
                    }).ContinueWith(x =>
                    {
                        activity.RunOnUiThread(() =>
                        {
                            // The loading dialog is hidden before the result is checked, so it
                            // also closes on failure or empty results.
                            dialog.Hide();

                            // Reading x.Result is guarded by the Exception check, because reading
                            // Result on a faulted task throws.
                            if (x.Exception == null && x.Result != null && x.Result.Count > 0)
                            {
                                var values = SFC_Values.ParseList(item.Values);
                                var Account = SFCHelper.GetSFCValueAccount(values,
                                                                      (int)ItemType.VAC, item.Key);
                                var Bank = SFCHelper.GetSFCValue(values, (int)ItemType.BNK);

                                // Puts the bank name on the first line and the upper-cased account
                                // on the second. Account must not be null here, or ToUpper throws.
                                var CTitle = string.Format("{0}\n{1}", Bank, Account.ToUpper());

                                var builder = new AlertDialog.Builder(activity);
                                if (!string.IsNullOrEmpty(item.Logo))
                                {
                                    // LoadImageSync runs on the UI thread at this point, so a logo
                                    // not yet cached blocks until it loads.
                                    builder.SetIcon(new global::Android.Graphics.Drawables.BitmapDrawable(activity.Resources, ImageLoader.Instance.LoadImageSync(item.Logo)));
                                }
                                builder.SetTitle(CTitle ?? item.Title);

                                LayoutInflater infalInflater = ((Activity)activity).LayoutInflater;
                                View customView = infalInflater.Inflate(Resource.Layout.Chart_Content_CustomView, null);
                                LinearLayout layout_Balance = (LinearLayout)customView.FindViewById(Resource.Id.layout_Balance);
                                TextView txtBalance = (TextView)customView.FindViewById(Resource.Id.txtBalance);
                                TextView txtBalanceDate = (TextView)customView.FindViewById(Resource.Id.txtBalanceDate);

                                var Balance = StatementHelper.GetBalance(x.Result);
                                List<SMSStatement> filtered = new List<SMSStatement>();
                                // When a balance entry is found, it is shown in the header. It is
                                // removed from the list together with every BALANCE and LIMIT
                                // entry, so these do not appear twice.
                                if (Balance != null && Balance.Item3 != null)
                                {
                                    layout_Balance.Visibility = ViewStates.Visible;
                                    txtBalance.Text = Balance.Item2;
                                    txtBalanceDate.Text = Balance.Item1;
                                    filtered.AddRange(x.Result.Where(y => y != Balance.Item3 && y.Type != StatementType.BALANCE && y.Type != StatementType.LIMIT).ToList());
                                }
                                else
                                {
                                    layout_Balance.Visibility = ViewStates.Gone;
                                    filtered.AddRange(x.Result);
                                }


                                var recyclerView = (RecyclerView)customView.FindViewById(Resource.Id.recyclerView);
                                var layoutManager = new LinearLayoutManager(activity);
                                recyclerView.SetLayoutManager(layoutManager);
                                if (filtered != null && filtered.Count > 0)
                                {
                                    var Adapter = new StatementAdapter(activity, filtered);
                                    recyclerView.SetAdapter(Adapter);
                                    Adapter.ItemClick += (o, s) =>
                                    {
                                        var TEST = filtered[s];

                                        // Item2 refers to the same object as item, not a copy.
                                        // Setting Full and Date here changes the card itself for
                                        // later taps.
                                        var Item2 = item;
                                        Item2.Full = TEST.Full;
                                        Item2.Date = TEST.Date;

                                        HandleCardOptionsClick(activity, sqlite, 0, Item2);
                                    };
                                }
                                else
                                    recyclerView.SetAdapter(new EmptyViewAdapter(activity, "No Statements Found"));

                                builder.SetView(customView);
                                builder.SetNegativeButton(LanguageConstants.Action_Close, (o, s) => { });
                                builder.Show();
                            }
                            else
                                Toast.MakeText(activity, "No statement found", ToastLength.Short).Show();
                        });
                    });
                }
                else
                {
                  dialog.Hide();
                  Toast.MakeText(activity, "Account Number is Unknown", ToastLength.Short).Show();
                }
            }
        }
        private void Adapter_ItemClickStatement(object sender, ViewClick e)
        {
            ShowStatement(Activity, e.Item as SingleFilterCards, sqlite, backHandlerInterface.GetLockScreen());
        }
        /// <summary>
        /// Bank lock defaults to on. A missing or unparseable saved value is treated as true, so a
        /// bad setting never turns the lock off.
        /// </summary>
        public static bool IsProtected(FragmentActivity activity)
        {
            try
            {
                return bool.Parse(Utility.GetSavedReference(activity, "BankLockDefault", "true"));
            }
            catch (Exception)
            {
                return true;
            }
        }

        /// <summary>
        /// Dispatches card menu actions. 0 shows this card's message, 100 shows the text with
        /// clickable links, 2 opens the statement, and any other id lists all messages of the
        /// card's Type and Org. A null item only shows a toast.
        /// </summary>
        public static void HandleCardOptionsClick(FragmentActivity activity, MailSqlite sqlite, int id, SingleFilterCards item)
        {
            if (item != null)
            {
                switch (id)
                {
                    case 0:
                        var builder = new AlertDialog.Builder(activity);
                        builder.SetTitle(item.CTitle ?? item.Title);
                        if (!string.IsNullOrEmpty(item.Logo))
                        {
                            builder.SetIcon(new global::Android.Graphics.Drawables.BitmapDrawable(activity.Resources, ImageLoader.Instance.LoadImageSync(item.Logo)));
                        }
                        var recyclerView = new RecyclerView(activity);
                        var layoutManager = new LinearLayoutManager(activity);
                        recyclerView.SetLayoutManager(layoutManager);
                        recyclerView.SetAdapter(new RawSMSAdapter(activity, new List<RawSMS>() {

                        new RawSMS(){
                            Body = item.Full,
                            DateString = item.Date,
                            DateTime = SpecialFormatDate.GetDateTime(item.Date)
                        }
                    }));
                        builder.SetView(recyclerView);
                        builder.SetNegativeButton(LanguageConstants.Action_Close, (o, s) => { });
                        builder.Show();
                        break;
                    case 100:
                        AlertDialog.Builder builder3 = new AlertDialog.Builder(activity);
                        if (Mail.IsTestUser())
                            builder3.SetTitle(item.Title);
                        LayoutInflater infalInflater1 = ((Activity)activity).LayoutInflater;
                        View customView1 = infalInflater1.Inflate(Resource.Layout.TextView, null);
                        var message = (TextView)customView1;
                        message.Text = item.Full;
                        message.MovementMethod = Shared.Sydero.Android.Utilities.CustomLinkMovementMethod.getInstance(activity);
                        builder3.SetView(customView1);
                        builder3.SetNegativeButton(LanguageConstants.Action_Close, (o, s) => { });
                        builder3.Show();
                        break;
                    case 2:
                        // The lock screen is available only when the host activity implements
                        // BackHandlerInterface. Otherwise ShowStatement skips the lock check.
                        var lockScreenHelper = activity is BackHandlerInterface ? (activity as BackHandlerInterface).GetLockScreen() : null;
                        ShowStatement(activity, item, sqlite, lockScreenHelper);
                        break;
                    default:
                        Task.Factory.StartNew(() =>
                        {
                            return sqlite.GetAllSpecialFilterMsgByTitle(Folder.DataBasePath_Accounts_User(), item.Type, item.Org);
                        }).ContinueWith(x =>
                        {
                            // Any failure or empty result shows nothing at all, with no toast. The
                            // dialog is built on the UI thread only when there are messages.
                            if (x.Exception == null && x.Result != null && x.Result.Count > 0)
                            {
                                activity.RunOnUiThread(() =>
                                {
                                    var builder2 = new AlertDialog.Builder(activity);
                                    builder2.SetTitle(item.CTitle ?? item.Title);
                                    if (!string.IsNullOrEmpty(item.Logo))
                                    {
                                        builder2.SetIcon(new global::Android.Graphics.Drawables.BitmapDrawable(activity.Resources, ImageLoader.Instance.LoadImageSync(item.Logo)));
                                    }
                                    var recyclerView2 = new RecyclerView(activity);
                                    var layoutManager2 = new LinearLayoutManager(activity);
                                    recyclerView2.SetLayoutManager(layoutManager2);
                                    recyclerView2.SetAdapter(new RawSMSAdapter(activity, x.Result));
                                    builder2.SetView(recyclerView2);
                                    builder2.SetNegativeButton(LanguageConstants.Action_Close, (o, s) => { });
                                    builder2.Show();
                                });
                            }
                        });
                        break;
                }
            }
            else
                Toast.MakeText(activity, "Item is null", ToastLength.Short).Show();
        }
    }
}

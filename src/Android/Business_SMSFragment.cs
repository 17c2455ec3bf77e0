/*
 * Shows the SMS messages of one business inside a business detail screen. The parent
 * Fragment_BusinessDetail is passed in the constructor and supplies the business, the activity and
 * the data. SetItems starts an asynchronous load for that business with this fragment passed
 * along. ShowBusinessSMS then stores a result list and SetSubItems renders it, either as a
 * clickable list or as an empty-state message. Tapping a row opens a dialog showing that single
 * message. The other IBusiness members are empty here.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Shared.Sydero.Android;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V4.Widget;
using System;
using Android.Support.V7.App;
using Android.Support.V4.Content;
using Android.Graphics;
using Android.Util;
using Android.OS.Storage;
using static Android.Views.ViewGroup;
using Android.Runtime;

namespace Shared.Sydero.Android
{
    public class Business_SMSFragment : BaseFragment_Inner, IBusiness
    {
        private BusinessSmsAdapter adapter;
        private List<BusinessMessage> items;

        private RecyclerView recyclerView;
        private Fragment_BusinessDetail context;

        private CardView card;
        MailSqlite sqlite;

        public Business_SMSFragment(Fragment_BusinessDetail context)
        {
            this.context = context;
            this.sqlite = new MailSqlite();
            this.items = new List<BusinessMessage>();
        }
        /// <summary>
        /// Caches the inflated layout so repeated OnCreateView calls return the same view and do
        /// not start another load.
        /// </summary>
        global::Android.Views.View View;

        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (View == null)
            {
                View = inflater.Inflate(Resource.Layout.Business_SMS_Fragment, container, false);
                // Clears any earlier list before the new load starts.
                items = new List<BusinessMessage>();
                recyclerView = View.FindViewById<RecyclerView>(Resource.Id.recyclerView);
                card = View.FindViewById<CardView>(Resource.Id.cv_heading);
                // The heading card is always hidden in this fragment.
                card.Visibility = ViewStates.Gone;
                recyclerView.SetLayoutManager(new LinearLayoutManager(context.Activity, LinearLayoutManager.Vertical, false));
                SetItems();
            }
            return View;
        }

        public void SetItems()
        {
            // Runs in parallel and uses the parent's current business; the results arrive later
            // through ShowBusinessSMS, so the list is empty until then.
            TaskHelper.StartAsyncTaskinParallel(new GetSmsSingleBusiness_Task(context.CompatActivity, context.item.Business, this, false), context.Activity);
        }

        public void ShowBusinessSMS(List<BusinessMessage> results, BusinessMail item)
        {
            // Replaces the list wholesale; Adapter_ItemClick indexes into this same list, so it
            // must match what the adapter shows.
            this.items = results;
            SetSubItems();
        }

        public void SetSubItems()
        {
            if (items != null && items.Count > 0)
            {
                recyclerView.SetBackgroundColor(Color.White);
                // A fresh adapter is built on each call, so the click handler is attached only to
                // the new adapter.
                adapter = new BusinessSmsAdapter(context.CompatActivity, items);
                recyclerView.SetAdapter(adapter);
                adapter.NotifyDataSetChanged();
                adapter.ItemClick += Adapter_ItemClick;
            }
            else
            {
                // A null or empty result gives a coloured background with an empty-state adapter.
                recyclerView.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.colorPrimaryDark)));
                try
                {
                    // The business title is wrapped in bold HTML markup. If building this message
                    // or adapter throws, for example because the parent has no item, the catch
                    // falls back to the constant message.
                    var emptymessage = string.Format("No SMS found from <b>{0}</b>", context.item.Business.Title);
                    recyclerView.SetAdapter(new EmptyImageViewAdapter(context.CompatActivity, emptymessage, true));
                }
                catch (System.Exception)
                {
                    recyclerView.SetAdapter(new EmptyViewAdapter(context.CompatActivity, Constants.Message_Empty_Business_SMS));
                }
            }
        }

        void Adapter_ItemClick(object sender, int e)
        {
            // e is the tapped position, used directly as an index into items.
            var item = items[e];
            var builder1 = new global::Android.Support.V7.App.AlertDialog.Builder(Activity);
            builder1.SetTitle(item.Title);
            var recyclerview = new RecyclerView(Activity);
            recyclerview.SetLayoutManager(new LinearLayoutManager(Activity));
            var src = item.SMSBody;

            // Copies the message's SMSBody into a one-entry RawSMS list. Date fills both
            // DateString and the parsed DateTime.
            recyclerview.SetAdapter(new RawSMSAdapter(base.Activity, new List<RawSMS> {
                new RawSMS
                {
                    Source = src.Source,
                    Target = src.Target,
                    Date = src.Date,
                    Type = src.Type,
                    Body = src.Body,
                    DateString = src.Date,
                    DateTime = SpecialFormatDate.GetDateTime(src.Date)
                }
            }));
            builder1.SetView(recyclerview);

            // The empty handler only closes the dialog, since an AlertDialog button dismisses it
            // when tapped.
            builder1.SetNegativeButton(LanguageConstants.Action_Close, (o, s) =>
            {
            });
            builder1.Show();
        }

        /// <summary>
        /// These IBusiness members do nothing in this fragment.
        /// </summary>
        public void UpdateBusiness(List<BusinessMailWithCounts> items)
        {
        }

        public void ClickDistinct_FilterKeywords(List<string> filterwords)
        {
        }

        public void DisplayFilteredSMS(List<BusinessMessageSMS> items, string Filter, List<string> Keywords)
        {
        }

        public void DisplayFilteredSMS(BusinessMail item, List<BusinessMessageSMS> items, List<string> Keywords)
        {
        }
    }
}

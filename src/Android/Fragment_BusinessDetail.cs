/*
 * Shows one business's detail screen, taken from Mail.Current_Business, and routes taps on its
 * contacts to the dialer, the mail composer, a browser or a map. OnCreateView inflates the layout
 * once, fills the header and sets the colour. The first OnCreateOptionsMenu looks up the menu
 * items and starts a GenericTask. That task is handed GetGenericData, which reads the business's
 * generic records from SQLite and splits them by GType into the number, email, link, button and
 * CTA lists. It is also handed SetGenericData, which builds the action button, CTA strip, link
 * icons and the four-tab pager from those lists. Every tap ends in HandleClick, which maps a value
 * and type onto HandleKnownClick's intents. Two nested view-holder classes wire card clicks to
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using MimeKit;
using Newtonsoft.Json;
using Com.Nostra13.Universalimageloader.Core;
using static Shared.Sydero.BConstants;

namespace Shared.Sydero.Android
{
    public class Fragment_BusinessDetail : BaseFragment
    {
        /// <summary>
        /// The business being shown, copied from Mail.Current_Business in OnCreateView; the header,
        /// SetAction's fallbacks and the location menu read item.Business.
        /// </summary>
        public BusinessMailWithCounts item;
        MailSqlite sqlite;

        TabLayout tabLayout;
        ViewPager pager;

        TextView Title,Category,Country,Action,Description;
        ImageView Logo, Link;
        ImageLoader imageLoader;
        LinearLayout Options;
        BusinessDetailPagerAdapter adapter;
        CollapsingToolbarLayout collapsingToolbar;
        AppBarLayout barLayout;
        View colorView;

        RecyclerView ctarec;

        /// <summary>
        /// Kinds of tap target passed to HandleClick; Type_Unknown makes HandleClick guess the kind
        /// from the value's text.
        /// </summary>
        public const int Type_Email = 0;
        public const int Type_Call = 1;
        public const int Type_Link = 2;
        public const int Type_Location = 3;
        public const int Type_Unknown = 4;

        public override string GetTitle() => " ";
        public override void OnResume()
        {
            base.OnResume();
            backHandlerInterface.SetTitle(GetTitle());
        }
        public override void CheckPermissions()
        {
        }

        public override string GetTag() => Class.SimpleName;

        /// <summary>
        /// Pops this fragment and passes null to ChangeAppColor, undoing the colour
        /// SetBusinessTitle applied from the business's cover.
        /// </summary>
        public override bool OnBackPressed()
        {
            backHandlerInterface.PopBackStack();
            backHandlerInterface.ChangeAppColor(null);
            return true;
        }
        public override void SetLabels(bool complete = false)
        {
        }

        /// <summary>
        /// Filled by GetGenericData from the SQLite rows that have a non-empty TValue; the typed
        /// lists below are slices of it by GType and stay empty until the load succeeds.
        /// </summary>
        List<Business_Generic> Generics = new List<Business_Generic>();
        
        List<Business_Generic> Numbers = new List<Business_Generic>();
        List<Business_Generic> Emails = new List<Business_Generic>();
        List<Business_Generic> Links = new List<Business_Generic>();
        List<Business_Generic> Buttons = new List<Business_Generic>();
        List<Business_Generic> CTAs = new List<Business_Generic>();
        /// <summary>
        /// Caches the inflated layout, so a later OnCreateView returns the same view tree instead
        /// of inflating and wiring it again.
        /// </summary>
        View View;
        BusinessCtaAdapter ctaadpter;
        GenericTask task;
        /// <summary>
        /// Title shown once the app bar is scrolled off its expanded position; it stays a single
        /// space until SetBusinessDetail copies in the business title.
        /// </summary>
        string Btitle = " ";
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Runs only on the first creation; every lookup, listener and header value below is
            // set once per fragment instance.
            if (View == null)
            {
                backHandlerInterface.DisplayMenu(this, true);
                sqlite = new MailSqlite();
                View = inflater.Inflate(Resource.Layout.business_detail_layout, container, false);

                try
                {
                    collapsingToolbar = View.FindViewById<CollapsingToolbarLayout>(Resource.Id.collpasingToolbar);
                    barLayout = View.FindViewById<AppBarLayout>(Resource.Id.appbarlayout);
                    collapsingToolbar.SetExpandedTitleColor(global::Android.Graphics.Color.Transparent);
                    collapsingToolbar.SetCollapsedTitleTextColor(global::Android.Graphics.Color.White);
                    item = Mail.Current_Business;
                    
                    tabLayout = View.FindViewById<TabLayout>(Resource.Id.sliding_tabs);
                    pager = View.FindViewById<ViewPager>(Resource.Id.pager);
                    Title = View.FindViewById<TextView>(Resource.Id.mGTitle);
                    Category = View.FindViewById<TextView>(Resource.Id.category);
                    Country = View.FindViewById<TextView>(Resource.Id.country);
                    Description = View.FindViewById<TextView>(Resource.Id.description);
                    ctarec = View.FindViewById<RecyclerView>(Resource.Id.ctarec);
                    Logo = View.FindViewById<ImageView>(Resource.Id.logo);
                    Link = View.FindViewById<ImageView>(Resource.Id.link);
                    colorView = View.FindViewById<View>(Resource.Id.colorview);
                    Options = View.FindViewById<LinearLayout>(Resource.Id.option);
                    Action = View.FindViewById<TextView>(Resource.Id.cta);
                    barLayout.OffsetChanged += BarLayout_OffsetChanged;
                    this.imageLoader = ImageLoader.Instance;
                    imageLoader.HandleSlowNetwork(true);
                    // With four tabs, an offscreen limit of 4 keeps every tab page alive. Turning
                    // off SaveFromParentEnabled leaves the pager's state out of the parent's saved
                    // hierarchy.
                    pager.SaveFromParentEnabled = false;
                    pager.OffscreenPageLimit = 4;
                    SetBusinessTitle();

                    ctarec.SetLayoutManager(new LinearLayoutManager(Activity, LinearLayoutManager.Horizontal, false));
                    DividerItemDecoration itemDecor = new DividerItemDecoration(this.Activity,
                              DividerItemDecoration.Horizontal);
                    itemDecor.SetDrawable(ContextCompat.GetDrawable(this.Activity, Resource.Drawable.bluedivider));
                    ctarec.AddItemDecoration(itemDecor);
                } catch(Exception e)
                {
                    // Any failure while finding views or filling the header is logged with the
                    // user and the serialized item, and the view, possibly half set up, is still
                    // returned.
                    Utility.UpdateHockey(
                        "BusinessError", new Dictionary<string, string> {
                    {"Method","OnCreateView" },
                    {"Screen","Fragment_BusinessDetail" },
                    {"User",Mail.CurrentUser!=null?Mail.CurrentUser.Address:"Null" },
                    {"Error",e.Message },
                    {"InnerError",e.InnerException!=null?e.InnerException.Message:"Null" },
                    {"Item",item!=null?JsonConvert.SerializeObject(item):"Null" }
                }, true);
                }
            }
            return View;
        }
       /// <summary>
       /// Jumps the pager to the tab index carried as a string under the "Tab" bundle key. For
       /// example, "2" selects the third page, OFFERS. The key is removed after use so later calls
       /// leave the user's tab alone. It does nothing until the adapter has pages, and a value that
       /// is not a number is silently ignored.
       /// </summary>
       void SetTab()
        {
           try
           {
                string Tab_key = "Tab";
                string tab = GetBundleString(Tab_key);
                if (!string.IsNullOrEmpty(tab))
                {
                    if (pager != null && adapter != null && adapter.Count > 0)
                    {
                        pager.SetCurrentItem(int.Parse(tab), false);
                        RemoveBundleKey(Tab_key);
                    }

                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Reads the business's rows from the user's database and splits them by GType into the
        /// shared lists; the keyword rows (KW_MAIL) are returned as plain strings. With no rows,
        /// the lists keep their previous contents and null is returned. Failures are logged and
        /// then rethrown.
        /// </summary>
        public List<string> GetGenericData()
        {
            try
            {
                var path = Folder.DataBasePath_Accounts_User();
                // Rows whose TValue is empty are dropped here, so every later consumer can use
                // TValue as a dial, mail or link target.
                Generics = sqlite.GetBusinessDetailsByBusiness_Orgid(path, item.Business.OrgId).Where(x => !string.IsNullOrEmpty(x.TValue)).ToList();
                if (Generics != null&&Generics.Count>0)
                {
                    Numbers = Generics.Where(x => x.GType == GetBuzzGType(GType.CONTACT)).ToList();
                    Emails = Generics.Where(x => x.GType == GetBuzzGType(GType.EMAIL)).ToList();
                    Links = Generics.Where(x => x.GType == GetBuzzGType(GType.LINK)).ToList();
                    CTAs = Generics.Where(x => x.GType == GetBuzzGType(GType.CTA)).ToList();
                    Buttons = Generics.Where(x => x.GType == GetBuzzGType(GType.BUTTON)).ToList();
                    var keywords = Generics.Where(x => x.GType == GetBuzzGType(GType.KW_MAIL)).Select(n => n.TValue).ToList();
                    return keywords;
                }
            }
            catch (Exception e)
            {   Utility.UpdateHockey(
                    "BusinessError", new Dictionary<string, string> {
                    {"Method","GetGenericData"},
                    {"Screen","BusinessDetail" },
                    {"User",Mail.CurrentUser!=null?Mail.CurrentUser.Address:"Null" },
                    {"Error",e.Message },
                    {"InnerError",e.InnerException!=null?e.InnerException.Message:"Null" }
                }, true);
                throw e;
            }
            return null;
        }

        /// <summary>
        /// Receives the task's outcome. itemresult is cast with as, so anything other than a
        /// List&lt;string&gt; gives null keywords. It fills the header actions first, then builds
        /// the pager over the keywords and the number values, and finally applies any requested
        /// tab.
        /// </summary>
        void SetGenericData(string result,object itemresult)
        {
            try {
                
                var Keywords = itemresult as List<string>;
                // Must run after the lists are filled and after OnCreateOptionsMenu has stored the
                // menu items, because it toggles menuItem_call and menuItem_email.
                SetBusinessDetail();

                adapter = new BusinessDetailPagerAdapter(this, new List<string> { "MAILS", "SMS", "OFFERS", "FILES" }, Keywords,
                Numbers.Select(n => n.TValue).ToList(), ChildFragmentManager);
                pager.Adapter = adapter;
                adapter.NotifyDataSetChanged();
                tabLayout.SetupWithViewPager(pager);
                // Called only after the adapter is attached, because SetTab needs adapter.Count
                // above zero.
                SetTab();

            } catch (Exception e)
            {
                Utility.UpdateHockey(
                    "SetGenericData", new Dictionary<string, string> {
                    {"Method","SetData" },
                    {"Screen","BusinessDetail" },
                    {"User",Mail.CurrentUser!=null?Mail.CurrentUser.Address:"Null" },
                    {"Error",e.Message },
                    {"Result",result},
                    {"InnerError",e.InnerException!=null?e.InnerException.Message:"Null" }
                }, true);
            }
        }

        /// <summary>
        /// Starts the GenericTask created in OnCreateOptionsMenu; errors raised while starting it
        /// are logged and not rethrown.
        /// </summary>
        public void SetData()
        {
            try
            {
                TaskHelper.StartAsyncTaskinParallel(task, Activity);
            }
            catch (Exception e) {
                Utility.UpdateHockey(
                    "BusinessError", new Dictionary<string, string> {
                    {"Method","SetData" },
                    {"Screen","BusinessDetail" },
                    {"User",Mail.CurrentUser!=null?Mail.CurrentUser.Address:"Null" },
                    {"Error",e.Message },
                    {"InnerError",e.InnerException!=null?e.InnerException.Message:"Null" }
                }, true);
            }
        }
        /// <summary>
        /// Attaches the CTA strip's adapter only when CTAs exist; with none, the RecyclerView keeps
        /// no adapter and shows nothing.
        /// </summary>
        void SetCta()
        {
            if (CTAs!= null && CTAs.Count >0)
            {
                ctaadpter = new BusinessCtaAdapter(Activity, CTAs);
                ctaadpter.ItemClick += Ctaadpter_ItemClick;
                ctarec.SetAdapter(ctaadpter);
            }
        }

        /// <summary>
        /// e is the tapped position in the adapter built over CTAs, so it indexes that same list;
        /// CTA values are always opened as links.
        /// </summary>
        private void Ctaadpter_ItemClick(object sender, int e)
        {
            var item = CTAs[e];
            HandleClick(item.TValue, Type_Link);
        }

        /// <summary>
        /// A vertical offset of 0 means the collapsing toolbar is fully expanded and the big title
        /// is visible, so the bar title is blanked. Any scroll shows Btitle instead.
        /// </summary>
        private void BarLayout_OffsetChanged(object sender, AppBarLayout.OffsetChangedEventArgs e)
        {
            int offset = e.VerticalOffset;
            if (offset==0)
            {
                backHandlerInterface.SetTitle(GetTitle());
            }
            else
            {
                backHandlerInterface.SetTitle(Btitle);
            }
        }


        /// <summary>
        /// Fills the header from the business record. The logo goes through the shared image
        /// loader. BSType goes to the category view and BType to the country view.
        /// </summary>
        void SetBusinessTitle()
        {
            if (item != null && item.Business != null)
            {
                imageLoader.DisplayImage(item.Business.Logo, Logo, Utility.ImageLoaderOptions( 0));
                Title.Text = item.Business.Title;
                Category.Text = item.Business.BSType;
                Country.Text = item.Business.BType;
                Description.TextFormatted = Utility.GetFormatted(item.Business.STitle);
                // Only covers written as a colour string such as "#FF5722" tint the app bar,
                // colour strip and action button. ParseColor throws on a malformed value, which is
                // swallowed, so the default colours remain.
                if (!string.IsNullOrEmpty(item.Business.Cover)&& item.Business.Cover.StartsWith("#"))
                {
                    try
                    {
                        var c = Color.ParseColor(item.Business.Cover);
                        backHandlerInterface.ChangeAppColor(c);
                        colorView.SetBackgroundColor(c);
                        Action.SetBackgroundColor(c);
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Wires everything that depends on the loaded lists: menu visibility, the action button,
        /// the CTA strip, and the link icon and options area.
        /// </summary>
        void SetBusinessDetail()
        {
            if (item != null && item.Business != null)
            {
                Btitle = item.Business.Title;
                menuItem_call.SetVisible(Numbers != null && Numbers.Count > 0);
                menuItem_email.SetVisible(Emails != null && Emails.Count > 0);

                SetAction();

                SetCta();

                if (Links != null && Links.Count > 0)
                {
                    // Several links open a chooser sheet. Exactly one link opens directly. The
                    // same handler serves both the link icon and the options area.
                    if (Links.Count > 1)
                    {
                        EventHandler listener = (o, s) => {
                            showBottomSheetDialogLinks();
                        };
                        Link.Click += listener;
                        Options.Click += listener;
                    }
                    else
                    {
                        EventHandler listener = (o, s) => {
                            HandleClick(Links.FirstOrDefault().TValue, Type_Link);
                        };
                        Link.Click += listener;
                        Options.Click += listener;
                    }
                    
                }
                else
                {
                    // With no links both controls are hidden, so no handler is needed.
                    Link.Visibility = ViewStates.Gone;
                    Options.Visibility = ViewStates.Gone;
                }
            }
        }
        /// <summary>
        /// Picks a single main action in priority order: first button, then first number, then
        /// first email, then first link, then a map search. For example, with no buttons and one
        /// number, the button shows that number and a tap dials it. In the link and map branches,
        /// item is the fragment's field; the local item exists only in the button branch.
        /// </summary>
        private void SetAction()
        {
            if (Buttons!= null && Buttons.Count>0)
            {
                var item = Buttons.FirstOrDefault();
                Action.Text = item.Title;
                Action.Click += (o, s) => {
                    // Button values carry no kind, so Type_Unknown makes HandleClick classify them
                    // by their text.
                    HandleClick(item.TValue, Type_Unknown);
                };
            }
            else if (Numbers != null && Numbers.Count > 0)
            {
                var value = Numbers.FirstOrDefault().TValue;
                Action.Text = value;
                Action.Click += (o, s) => {
                    HandleClick(value, Type_Call);
                };
            }
            else if (Emails != null && Emails.Count > 0)
            {
                var value = Emails.FirstOrDefault().TValue;
                Action.Text = value;
                Action.Click += (o, s) => {
                    HandleClick(value, Type_Email);
                };
            }
            else if (Links != null && Links.Count > 0)
            {
                var value = Links.FirstOrDefault().TValue;
                Action.Text = $"Visit {item.Business.Title}";
                Action.Click += (o, s) => {
                    HandleClick(value, Type_Link);
                };
            }
            else
            {
                var value = "View On Map";
                Action.Text = value;
                Action.Click += (o, s) => {
                    // The map search uses the business title as its query, not an address.
                    HandleClick(item.Business.Title, Type_Location);
                };
            }
        }

        /// <summary>
        /// Performs the intent for a known kind after trimming the value. A type without a case,
        /// such as Type_Unknown, does nothing here.
        /// </summary>
        public void HandleKnownClick(string value, int type)
        {
            value = value.Trim();
            switch (type)
            {
                case Type_Call:
                    // ActionDial opens the dialer with the number filled in; it does not place the
                    // call.
                    var callIntent = new Intent(Intent.ActionDial, global::Android.Net.Uri.Parse("tel:" + value));
                    Activity.StartActivity(callIntent);
                    break;
                case Type_Email:
                    Intent listIntent = new Intent(CompatActivity, typeof(SendMail));
                    // Builds the recipient with the same string as display name and address, and
                    // passes its text form to SendMail as the "To" extra.
                    listIntent.PutExtra("To", new MailboxAddress(value, value).ToString());
                    Activity.StartActivity(listIntent);
                    break;
                case Type_Link:
                    Utility.OpenUrl(Activity,value);
                    break;
                case Type_Location:
                    // The geo URI centred on 0,0 with a q parameter asks a maps app to search for
                    // the value.
                    var website =$"geo:0,0?q={value}";
                    var locIntent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(website));
                    Activity.StartActivity(locIntent);
                    break;
            }
        }

        /// <summary>
        /// Resolves a tap into a concrete kind. Any type not listed falls to the default branch and
        /// opens as a link. Errors, such as no app for the intent, are shown as a short toast
        /// instead of escaping.
        /// </summary>
        public void HandleClick(string value, int type)
        {
            try {
                switch (type)
                {
                    case Type_Call:
                        HandleKnownClick(value, Type_Call);
                        break;
                    case Type_Email:
                        HandleKnownClick(value, Type_Email);
                        break;
                    default:
                        HandleKnownClick(value, Type_Link);
                        break;
                    case Type_Location:
                        HandleKnownClick(value, Type_Location);
                        break;
                    case Type_Unknown:
                        var s = value.ToLower();
                        if (s.ToLower().StartsWith("http"))
                        {
                            HandleKnownClick(value, Type_Link);
                            return;
                        }
                        if (s.Contains("@")&& !s.StartsWith("http"))
                        {
                            HandleKnownClick(value, Type_Email);
                            return;
                        }
                        
                        HandleKnownClick(value, Type_Call);
                        break;

                }
            } catch (Exception e)
            {
                Toast.MakeText(Activity, e.Message, ToastLength.Short).Show();
            }
        }
        IMenuItem menuItem_call, menuItem_location, menuItem_email;
        /// <summary>
        /// The menu may be inflated more than once. Item references are refreshed each time, but
        /// MenuCalled ensures the data load starts only once.
        /// </summary>
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            menu.Clear();
            inflater.Inflate(Resource.Menu.business_detail_menu, menu);

            menuItem_call = menu.FindItem(Resource.Id.menu_call);
            menuItem_email = menu.FindItem(Resource.Id.menu_email);
            menuItem_location = menu.FindItem(Resource.Id.menu_location);

             if (!MenuCalled)
            {
                // The task is created here rather than in OnCreateView so that the menu items
                // exist before SetGenericData toggles their visibility.
                task = new GenericTask(Activity, null, SetGenericData, GetGenericData);
                SetData();
                MenuCalled = true;
            }
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var id = item.ItemId;
            if (id == Resource.Id.menu_call)
            {
                // The menu item is hidden once Numbers is loaded empty, and with no numbers nothing
                // happens. Two or more numbers open a chooser sheet.
                if (Numbers.Count>1)
                {
                    showBottomSheetDialogGeneric(Numbers, Resource.Drawable.call_icon, Type_Call);
                }
                else if (Numbers.Count > 0)
                {
                    var num = Numbers.FirstOrDefault().TValue;
                    HandleClick(num, Type_Call);
                }
                return true;
            }
            else if (id == Resource.Id.menu_email)
            {
                // Same pattern as the call item: two or more addresses open a chooser sheet and
                // one opens the composer directly.
                if (Emails.Count > 1)
                {
                    showBottomSheetDialogGeneric(Emails, Resource.Drawable.mail_icon, Type_Email);
                }
                else if (Emails.Count > 0)
                {
                    var num = Emails.FirstOrDefault().TValue;
                    HandleClick(num, Type_Email);
                }
                return true;
            }
            else if (id == Resource.Id.menu_location)
            {
                // this.item is needed because the parameter named item is the menu item.
                var value = this.item.Business.Title;
                HandleClick(value, Type_Location);
                return true;
            }
            else if (id == global::Android.Resource.Id.Home)
            {
                return OnBackPressed();
            }
            return base.OnOptionsItemSelected(item);
        }
        /// <summary>
        /// Each entry's Id is its index in Links, which is how a tapped sheet row maps back to a
        /// link.
        /// </summary>
        public List<Menu> GetLinksMenu()
        {
            return Links.Select((x, i) => new Menu { Id = i, Title = x.Title, ImageIcon = GetLinkIcon(x.GSType) }).ToList();
        }
        public List<Menu> GetGenericsMenu(List<Business_Generic> items, int icon)
        {
            return items.Select((x, i) => new Menu { Id = i, Title = x.Title, ImageIcon = icon }).ToList();
        }
        /// <summary>
        /// Chooses an icon from the link's GSType. Website and unrecognised types use the generic
        /// link icon, and a GSType that fails to parse also falls back to it.
        /// </summary>
        int GetLinkIcon(string stype)
        {
            try
            {
                var s = BConstants.ParseBuzzGSType(stype);
                switch (s)
                {
                    case GSType.FACEBOOK: return Resource.Drawable.icon_facebook;
                    case GSType.INSTAGRAM: return Resource.Drawable.icon_instagram;
                    case GSType.TWITTER: return Resource.Drawable.icon_twitter;
                    case GSType.YOUTUBE: return Resource.Drawable.icon_youtube;
                    case GSType.WEBSITE: default: return Resource.Drawable.icon_link;
                }
            }
            catch (Exception)
            {
                return Resource.Drawable.icon_link;
            }
        }
        /// <summary>
        /// Holds whichever bottom sheet was shown last. Both sheet builders overwrite it, and both
        /// click handlers dismiss it after acting.
        /// </summary>
        private global::Android.Support.Design.Widget.BottomSheetDialog dialog;
        MenuAdapter bottomadapter;
        /// <summary>
        /// Set after the first OnCreateOptionsMenu so the data task is not restarted when the menu
        /// is rebuilt.
        /// </summary>
        bool MenuCalled = false;
        /// <summary>
        /// Shows every link in a bottom sheet, each with its own icon. Taps go to
        /// BottomadapterLinks_ItemClick, which opens the link and closes the sheet.
        /// </summary>
        public void showBottomSheetDialogLinks()
        {
            if (Links != null && Links.Count > 0)
            {
                RecyclerView view = new RecyclerView(Context);
                view.SetLayoutManager(new LinearLayoutManager(Context));

                bottomadapter = new MenuAdapter(Context, GetLinksMenu());
                bottomadapter.ItemClick += BottomadapterLinks_ItemClick;
                view.SetAdapter(bottomadapter);
                bottomadapter.NotifyDataSetChanged();
                dialog = new global::Android.Support.Design.Widget.BottomSheetDialog(Activity);
                dialog.SetContentView(view);
                dialog.Show();
            }
           
        }
        /// <summary>
        /// Shows a chooser sheet over any list with one shared icon. The tapped position indexes
        /// back into the same list, and its value is handled as the given type.
        /// </summary>
        public void showBottomSheetDialogGeneric(List<Business_Generic> items, int icon, int type)
        {
            if (items != null && items.Count > 0)
            {
                RecyclerView view = new RecyclerView(Context);
                view.SetLayoutManager(new LinearLayoutManager(Context));

                // This local adapter hides the bottomadapter field, so only the links sheet is
                // kept in that field.
                var bottomadapter = new MenuAdapter(Context, GetGenericsMenu(items, icon));
                bottomadapter.ItemClick += (o, e) => {
                   var item = items[e];
                   HandleClick(item.TValue, type);
                   if (dialog != null && dialog.IsShowing)
                   {
                       dialog.Dismiss();
                   }
                };
                view.SetAdapter(bottomadapter);
                bottomadapter.NotifyDataSetChanged();
                dialog = new global::Android.Support.Design.Widget.BottomSheetDialog(Activity);
                dialog.SetContentView(view);
                dialog.Show();
            }
        }

        /// <summary>
        /// e is a row position from GetLinksMenu, so it indexes Links directly.
        /// </summary>
        private void BottomadapterLinks_ItemClick(object sender, int e)
        {
            HandleClick(Links[e].TValue, Type_Link);
            if (dialog != null && dialog.IsShowing)
            {
                dialog.Dismiss();
            }
        }
    }

    /// <summary>
    /// Holds the views of one train card. The item view's click and the options area's click each
    /// report the holder's current AdapterPosition, the view tapped and Item. Item stays null until
    /// the adapter assigns it while binding.
    /// </summary>
    public class TrainCardHolder : RecyclerView.ViewHolder
    {
        public ImageView Logo { get; private set; }
        public LinearLayout Options { get; private set; }
        public TextView TravelVehicle { get; private set; }
        public TextView TravelPNR { get; private set; }
        public TextView TravelBoarding { get; private set; }
        public TextView TravelRoute { get; private set; }
        public TextView Date_Day { get; private set; }
        public TextView Date_Date { get; private set; }
        public TextView Date_Month { get; private set; }
        public SingleFilterCards Item { get; set; }
        public TrainCardHolder(View itemView, Action<ViewClick> listener, Action<ViewClick> listener_options) : base(itemView)
        {
            Logo = itemView.FindViewById<ImageView>(Resource.Id.logo);
            Options = itemView.FindViewById<LinearLayout>(Resource.Id.option);
            TravelVehicle = itemView.FindViewById<TextView>(Resource.Id.travelvehicle);
            TravelPNR = itemView.FindViewById<TextView>(Resource.Id.travelpnr);
            TravelBoarding = itemView.FindViewById<TextView>(Resource.Id.travelboard);
            TravelRoute = itemView.FindViewById<TextView>(Resource.Id.travelroute);
            Date_Day = itemView.FindViewById<TextView>(Resource.Id.date_day);
            Date_Date = itemView.FindViewById<TextView>(Resource.Id.date_date);
            Date_Month = itemView.FindViewById<TextView>(Resource.Id.date_month);
            // AdapterPosition is read when the click happens, not when the holder is built, so a
            // recycled holder reports its current row.
            itemView.Click += (sender, e) => listener(new ViewClick { Position = AdapterPosition, View = itemView, Item = Item });
            Options.Click += (sender, e) => listener_options(new ViewClick { Position = AdapterPosition, View = Options, Item = Item });

        }
    }
    /// <summary>
    /// Same as TrainCardHolder for flight cards: identical view lookups, with card and options
    /// clicks reported through separate callbacks.
    /// </summary>
    public class FlightCardHolder : RecyclerView.ViewHolder
    {
        public ImageView Logo { get; private set; }
        public LinearLayout Options { get; private set; }
        public TextView TravelVehicle { get; private set; }
        public TextView TravelPNR { get; private set; }
        public TextView TravelBoarding { get; private set; }
        public TextView TravelRoute { get; private set; }
        public TextView Date_Day { get; private set; }
        public TextView Date_Date { get; private set; }
        public TextView Date_Month { get; private set; }
        public SingleFilterCards Item { get; set; }
        public FlightCardHolder(View itemView, Action<ViewClick> listener, Action<ViewClick> listener_options) : base(itemView)
        {
            Logo = itemView.FindViewById<ImageView>(Resource.Id.logo);
            Options = itemView.FindViewById<LinearLayout>(Resource.Id.option);
            TravelVehicle = itemView.FindViewById<TextView>(Resource.Id.travelvehicle);
            TravelPNR = itemView.FindViewById<TextView>(Resource.Id.travelpnr);
            TravelBoarding = itemView.FindViewById<TextView>(Resource.Id.travelboard);
            TravelRoute = itemView.FindViewById<TextView>(Resource.Id.travelroute);
            Date_Day = itemView.FindViewById<TextView>(Resource.Id.date_day);
            Date_Date = itemView.FindViewById<TextView>(Resource.Id.date_date);
            Date_Month = itemView.FindViewById<TextView>(Resource.Id.date_month);
            itemView.Click += (sender, e) => listener(new ViewClick { Position = AdapterPosition, View = itemView, Item = Item });
            Options.Click += (sender, e) => listener_options(new ViewClick { Position = AdapterPosition, View = Options, Item = Item });

        }
    }

}

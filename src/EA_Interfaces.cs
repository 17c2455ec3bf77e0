/*
 * Declares the contracts shared by screens, helpers and the database layer. These cover callbacks
 * for mail lists, business and link data, contacts, location tracking and telemetry, plus the
 * navigation interface fragments use to swap screens. App-wide enums for home tabs, channel types,
 * send results and activity names live here as well.
 */
using Android.Content;
using Android.Database;
using Android.Database.Sqlite;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Telephony;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Gms.Location;
using Java.IO;
using System;
using System.Collections.Generic;
using static Android.Support.V7.Widget.RecyclerView;
using Shared.Sydero.Android.Utilities;
using Shared.Sydero.Dashboard;

namespace Shared.Sydero
{
    /// <summary>
    /// Lets mail loaders push results to a list screen, either replacing all rows or adding a batch
    /// at the top or bottom.
    /// </summary>
    public interface IMailUpdate
    {
        void SetMails();
        void AddItemNotify(bool isadded);
        void AddMailsToTop(List<SMailTable> list);
        void AddMailsToBottom(List<SMailTable> list);
    }

    public interface IPlatformDb
    {
        void PerformOSSpecific(string version);
    }


    public interface ICommonDb
    {
        string Update_Database(DatabaseManager manager, string path);
    }

    public interface IHockeyHelper
    {
        void TrackEvent(string name, Dictionary<string, string> prop);
    }

    /// <summary>
    /// Receives business results: the summarised list, the messages of one business, or SMS
    /// filtered by keywords.
    /// </summary>
    public interface IBusiness
    {
        void UpdateBusiness(List<BusinessMailWithCounts> items);
        void ShowBusinessSMS(List<BusinessMessage> items, BusinessMail item);
        void DisplayFilteredSMS(BusinessMail item, List<BusinessMessageSMS> items, List<string> Keywords);
    }

    public interface ILinks
    {
        void UpdateLinks(List<CLinks> items);
    }
}

namespace Shared.Sydero.Android
{
    public interface ILocationTracker
    {
        LocationRequest LocationRequest { set; get; }
        void StartTracking();
        void StopTracking();
        void InitTrackRequest();
    }

    /// <summary>
    /// Navigation host: screens build fragments with GetFragment, passing arguments as key-value
    /// pairs, then show them with ReplaceFragment or ReplaceTabFragment, which add to the back
    /// stack unless told otherwise.
    /// </summary>
    public interface BackHandlerInterface
    {
        void ReplaceTabFragment(HomeTabs tabs, IDictionary<string, object> keyValuePairs = null, bool addtobackstack = true);
        void ReplaceFragment(string Title, global::Android.Support.V4.App.Fragment fragment, bool addtobackstack = true);
        void SetHomeFragment();
        void PopBackStack();
        void SetTitle(string title);
        BaseFragment GetFragment(BaseFragment fragment, IDictionary<string, object> keyValuePairs);
        void DisplayMenu(BaseFragment fragment, bool show);
        void ClearBackStack();
        void SetLabels();
        View SnackParent();
        void ShowHideKeyBoard(bool show);
        void ShowSnack(string input, int length, string action, Action<View> handler);
        void HideSnack();
        /// <summary>
        /// Gives fragments the shared LockScreenHelper for credential checks.
        /// </summary>
        LockScreenHelper GetLockScreen();
        void ChangeAppColor(string color);
        void ChangeAppColor(Color color);
    }

    public interface IContactSuggestion
    {
        void onContactSuggestionChanged(List<EmailDetail> suggestions);
    }

    public interface IContactNumbers
    {
        void onContactsChanged(List<EmailDetail> contacts);
    }

    /// <summary>
    /// Receives the URL of a tapped link.
    /// </summary>
    public interface LinkClickHandler
    {
        void onLinkClick(string url);
    }

    /// <summary>
    /// Also serves as a fragment lookup key; DashboardListFragment finds the dashboard fragment
    /// with HomeTabs.Dashboard.
    /// </summary>
    public enum HomeTabs
    {
        Home,
        Dashboard,
        MySMS
    }

    public enum NChannelType
    {
        Push,
        Galvevel,
        Outlook,
        Gmail,
        Default,
        Others,
        Download,
    }

    public enum EnumSendResult
    {
        Success,
        Failure,
        Unknown,
        EmptyText
    }

    public enum ActNames
    {
        inbox,
        sent,
        compose,
        business,
        settings,
        accounts,
        contacts,
        refer,
        smart,
        home,
        outbox,
        search,
        app,
        hotmail,
        gmail,
        outlook,
        explore,
        shareid,
        apps,
        mysms,
        dashboard
    }
}

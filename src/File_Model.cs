/*
 * Defines the app's shared data shapes. These include callback interfaces that receive loaded
 * mails, registered users, contacts, attachments and feed items; contact card structs for labels,
 * phones, addresses and emails; and the enums that classify businesses, messages, queued sends,
 * card groups and font icons.
 */
using System.Collections.Generic;
using System.Threading;

namespace Shared.Sydero
{
    /// <summary>
    /// Each async callback takes the whole loaded result as one sequence.
    /// </summary>
    public interface MailsAsyncResponse
    {
        void Mails(IEnumerable<MailTable> result);
    }

    public interface EzmailUsersAsyncResponse
    {
        void EzmailUsers(IEnumerable<RegisterUser> result);
    }

    public interface ContactsAsyncResponse
    {
        void Contacts(IEnumerable<Contact> result);
    }

    public interface AttachmentsAsyncResponse
    {
        void Attachments(IEnumerable<MailAttachments> result);
    }

    public interface FeedsAsyncResponse
    {
        void Feeds(IEnumerable<RssItem> result);
    }

    public enum DisplayType
    {
        FullSMS,
        KeyValue
    }

    public enum Domains
    {
        WDMAIL,
        GMAIL,
        OUTLOOK,
    }

    public enum SubData
    {
        Default,
        Sender,
        SenderCombined
    }

    public enum GSType
    {
       INSTAGRAM,
       YOUTUBE,
       TWITTER,
       FACEBOOK,
       WEBSITE,
    }

    public enum HomeWorkType
    {
        home,
        work,
        
    }

    /// <summary>
    /// Label, Phone, Address and Email are value types, so a changed copy taken from a list leaves
    /// the stored entry unchanged until the copy is written back.
    /// </summary>
    public struct Label
    {
        public string address;
        public LabelType labelType;
    }

    public enum LabelType
    {
        DOM,
        INTL,
        POSTAL,
        PARCEL
    }

    public struct Phone
    {
        public string number;
        public HomeWorkType homeWorkType;
        public bool pref;
        public PhoneType phoneType;
    }

    public enum PhoneType
    {
        VOICE,
        FAX,
        MSG,
        CELL,
        PAGER
    }

    public struct Address
    {
        public string po;
        public string ext;
        public string street;
        public string locality;
        public string region;
        public string postcode;
        public string country;
        public HomeWorkType homeWorkType;
    }

    public struct Email
    {
        public string address;
        public HomeWorkType homeWorkType;
        public bool pref;
    }

    public enum EmailType
    {
        Number,
        Email,
        FUNCTION,
        TS
    }

    public enum GType
    {
        CONTACT,
        WEBSITE,
        DOMAIN,
        ADDRESS,
        EMAIL,
        KW_SMS,
        KW_MAIL,
        KW_SPECIAL,
        KW_COMPARE,
        KW_COMBINED,
        CTA,
        BUTTON,
        LINK
    }

    public enum StatementType
    {
        DEBIT,
        CREDIT,
        BALANCE,
        LIMIT,
        /// <summary>
        /// UNKNOWN is pinned to -1, which keeps it outside the range 0 to 3 that DEBIT through
        /// LIMIT take by default.
        /// </summary>
        UNKNOWN = -1
    }

    /// <summary>
    /// Implicit values follow declaration order: BANK 0 through COFFEE 23, with OTHERS at 18 rather
    /// than last, so a member inserted before the end shifts every later value.
    /// </summary>
    public enum BSType
    {
        BANK,
        WALLET,
        FLIGHT,
        BUS,
        TRAIN,
        TAXI,
        HOTEL,
        FOOD,
        SHOP,
        PROMO,
        RECHARGE,
        ELECTRICITY,
        GAS,
        OFFER,
        HOSPITAL,
        PATHLAB,
        FITNESS,
        PETROLPUMP,
        OTHERS,
        PHARMACY,
        WATER,
        DTH,
        MOVIE,
        COFFEE
    }

    public enum BType
    {
        FINANCE,
        TRAVEL,
        UTILITIES,
        HEALTH,
        ECOMMERCE,
        OTHERS
    }

    public enum BMSGType
    {
        MAIL,
        SMS,
        SPECIAL,
        CONTACT,
    }

    public enum QType
    {
        Mail,
        Loc,
        Gift,
        Invite
    }

    /// <summary>
    /// Same member names and order as QStatus, so each has the same underlying value (MailPending 0
    /// through SmsSent 3), and a cast between the two maps each member to its same-named
    /// counterpart.
    /// </summary>
    public enum SendStatus
    {
        MailPending,
        MailSent,
        SmsPending,
        SmsSent
    }

    public enum QStatus
    {
        MailPending,
        MailSent,
        SmsPending,
        SmsSent
    }

    /// <summary>
    /// Ask is 0, Send 1 and Cancel -1, so default(QPerm) is Ask.
    /// </summary>
    public enum QPerm
    {
        Ask,
        Send,
        Cancel = -1
    }

    /// <summary>
    /// Explicit values run from Events 1 to Delivery 6, with Other -1 and All -2; no member is 0,
    /// so default(SpecialCardGroup) has no name.
    /// </summary>
    public enum SpecialCardGroup
    {
        Events = 1,
        Finances = 2,
        Reminders= 3,
        Offers=4,
        Personal=5,
        Delivery=6,
        Other= -1,
        All=-2
    }

    /// <summary>
    /// Values are explicit and out of declaration order, with Other -1 and None 0 sitting between
    /// Dues 5 and Train 6; default(SpecialCardCover) is None.
    /// </summary>
    public enum SpecialCardCover
    {
        Event = 1,
        Finance = 2,
        Order = 3,
        Offer = 4,
        Dues = 5,
        Other = -1,
        Train = 6,
        Flight = 7,
        Bank=8,
        Credit=9,
        Personal=10,
        None = 0
    }

    /// <summary>
    /// Members take values from 0 upward in declaration order, so inserting one mid-list shifts
    /// every later value; FontAwesomeManager.Awesomify takes these members.
    /// </summary>
    public enum FontAwesomeIcon
    {
        Bars,
        Calendar,
        Child,
        Cog,
        Eye,
        Filter,
        Link,
        ListOrderedList,
        PencilSquareOutline,
        Picture,
        PlayCircleOutline,
        SignOut,
        Sliders,
        Attachment,
        Download,
        Save,
        Folder,
        Remove,
        Spinner,
        Envelope,
        Reply,
        Forward,
        Delete,
        Send,
        Inbox,
        Tag,
        Archive,
        Play,
        EllipsisV,
        Search,
        Contacts,
        Pencil,
        Star,
        Commmenting,
        FileDocument,
        FilePDF,
        FileExcel,
        FilePPT,
        FileImage,
        File,
        FileText,
        Back,
        Home,
        NewsPaper,
        Group,
        Phone,
        Refresh,
        ShoppingCart,
        Smiley,
        IconPlus,
        IconMinus,
        User,
        BackCircle,
        Translate,
        Toggle_On,
        Toggle_Off,
        Push_cloud,
        Circle_O,
        Chevron_d,
        Chevron_u,
        Train,
        Sticky_note_o,
        Credit_card,
        Rupee,
        Globe,
        Map_Signs,
        Circle_Bg,
        Map_Marker,
        Mobile,
        Map,
        Calendar_o,
        Square_bg,
        Music,
        Android,
        Zip,
        Video,
        Keyboard,
        Check,
        Plus,
        AttheRate,
        Folder_O,
        Folder_Open_O,
        Bookmark,
        Bookmark_O,
        Hashtag,
        UserPlus,
        Clock,
        Power_Off,
        Exclamation_circle,
        Check_Circle,
        Envelope_Square,
        Envelope_O,
        Lock,
        Stop,
        Hammer,
        Registered,
        ReplyAll,
        AddressBook,
        AddressBook_O,
        Taxi,
        Aeroplane,
        Tags,
        Film,
        Check_Square_O,
        Bell,
        Bell_O,
        Chevron_Circle_Down,
        Expand,
        Angle_Double_Down,
        Heartbeat,
        Angle_Left,
        Angle_Right,
        Comment_O,
        Info,
        Cycle,
        Bus,
        Hotel,
        InfoC,
        CloseWindow,
        Barcode,
        Send_O,
        User_O,
        QRCode,
        Desktop,
        Unlock,
    }
}

/*
 * Gathers shared constants: keys for intents, notifications, background work and settings, status
 * values for send and refresh tasks, settings defaults and settings choice lists. Most string
 * constants hold their own name as their value, so they work as distinct keys. The RefreshTask
 * status texts, attachment states and Message_Empty_Business_SMS hold readable text instead.
 * Settings values, numbers and booleans included, are kept as strings, so readers compare or parse
 * them. Const values are compiled into each calling assembly, so changing one means rebuilding
 * those callers.
 */
namespace Shared.Sydero
{
    public class Constants
    {
        public const string OtherAccountAdded = "OtherAccountAdded";
        /// <summary>
        /// The constructor does nothing. Every member is static or const, so instances hold no
        /// state.
        /// </summary>
        public Constants()
        {

        }
        /// <summary>
        /// Choice list for refresh-rate settings, stored as strings. Of the defaults below, only
        /// Settings_Value_RefreshRate_Mails_Default ("60") appears in it. Because the field is
        /// static readonly, the array reference is fixed but its elements can still be changed by
        /// any code, and such a change affects every reader.
        /// </summary>
        public static readonly string[] Values_RefreshRate = new string[] { "60", "120", "240", "480" };
        /// <summary>
        /// These strings are lowercase, but bool.ToString gives "True" and "False", so comparing
        /// against it needs a case-insensitive check.
        /// </summary>
        public static readonly string[] Values_Toggle = new string[] { "true", "false" };
        public const string link_type_zodiac = "link_type_zodiac";
        public const string link_type_entertainment = "link_type_entertainment";
        public const string link_type_utilities = "link_type_utilities";

        /// <summary>
        /// Send-task keys and states. Each value equals its name, so as long as the names differ,
        /// no two of these constants share a value.
        /// </summary>
        public const string SendTask_Status = "SendTask_Status";
        public const string SendTask_Message = "SendTask_Message";

        public const string SendTask_Status_Sending_Started = "SendTask_Status_Sending_Started";
        public const string SendTask_Status_Sending_Mails = "SendTask_Status_Sending_Mails";
        public const string SendTask_Status_NoMailsFound = "SendTask_Status_NoMailsFound";

        public const string SendTask_Status_Sending_Completed = "SendTask_Status_Sending_Completed";
        public const string SendTask_Status_Sending_Failed = "SendTask_Status_Sending_Failed";
        public const string SendTask_Status_Sending_NoInternet = "SendTask_Status_Sending_NoInternet";
        public const string SendTask_Status_Sending_Completed_Mail = "SendTask_Status_Sending_Completed_Mail";

        public const string SendMessage_Status = "SendMessage_Status";

        public const string SendTask_Status_Dismiss = "SendTask_Status_Dismiss";

        public const string RefreshTask_Status = "RefreshTask_Status";
        public const string RefreshTask_Message = "RefreshTask_Message";
        /// <summary>
        /// Unlike the send-task states, these refresh states hold readable text. Editing the
        /// wording therefore also changes any string compared against them.
        /// </summary>
        public const string RefreshTask_Status_Refreshing_Started = "Getting new emails";
       
        public const string RefreshTask_Status_NewMailsFound = "Got new emails";
        public const string RefreshTask_Status_NoMailsFound = "No new emails found";

        public const string RefreshTask_Status_Refreshing_Completed = "Refreshing Completed";
        public const string RefreshTask_Status_Refreshing_Failed = "Refreshing Failed";
        public const string RefreshTask_Status_Refreshing_NoInternet = "No Internet Found";

        public const string RefreshTask_Status_Dismiss = "RefreshTask_Status_Dismiss";
        
        public const string SmsNotificationOnline = "SmsNotificationOnline";
        public const string SmsNotificationReceiver = "SmsNotificationReceiver";
        public const string SmsNotificationMail = "SmsNotificationMail";
        public const string SmsNotificationMailUId = "SmsNotificationMailUId";
        public const string SmsNotificationId = "SmsNotificationId";
        public const string SmsNotificationAction_Send = "SmsNotificationAction_Send";
        public const string SmsNotificationAction_Cancel = "SmsNotificationAction_Cancel";
        public const string SmsNotificationMailItem = "SmsNotificationMailItem";
        public const string SmsNotificationMailItemList = "SmsNotificationMailItemList";
        public const string SmsNotificationAsk = "SmsNotificationAsk";
        public const string SmsNotificationRunTask = "SmsNotificationRunTask";

        /// <summary>
        /// The attachment states hold single words rather than their own names.
        /// </summary>
        public const string Attachment_Exist_Type_View = "View";
        public const string Attachment_Exist_Type_Downloading = "Downloading";
        public const string Attachment_Exist_Type_Download = "Download";
        public const string Contact_Type = "Contact_Type";
        public const string Contact_Type_Email = "Contact_Type_Email";
        public const string Contact_Type_Email_Added = "Contact_Type_Email_Added";
        public const string Contact_Type_Phone = "Contact_Type_Phone";
        public const string Contact_Card_Default = "Contact_Card_Default";
        public const string Contact_Card_Person = "Contact_Card_Person";

        public const string Contact_Card_AllMails = "Contact_Card_AllMails";
        public const string Contact_Card_AllMails_Attachment = "Contact_Card_AllMails_Attachment";
        public const string Intent_Uid = "Intent_Uid";
        public const string Intent_To = "Intent_To";
        public const string Intent_Folder = "Intent_Folder";
        public const string Intent_Url = "Intent_Url";

        /// <summary>
        /// Outcome values are plain strings, so results are matched by string equality and each
        /// value must stay distinct from the others.
        /// </summary>
        public const string Success = "Success";
        public const string NoInternet = "NoInternet";
        public const string Failure = "Failure";
        public const string NoAction = "NoActon";
        public const string Empty = "Empty";
        public const string LastMail_Key = "LastMail_Key";
        public const string LastMail_Value = "LastMail_Value";
     

        public const string BackgroundMails = "BackgroundMails";
        
        public const string Status = "Status";

        public const string SentMails = "SentMails";

        public const string NewMails = "NewMails";
        public const string NewMailsHome = "NewMailsHome";
        public const string NewMails_SpecialFolder = "NewMails_SpecialFolder";
        public const string DeletedMails = "DeletedMails";
        public const string DeletedMails_List = "DeletedMails_List";

        public const string NewUsers = "NewUsers";     
        public const string NewNews = "NewNews";
        public const string NewBusiness = "NewBusiness";
        /// <summary>
        /// Holds a readable message rather than a key.
        /// </summary>
        public const string Message_Empty_Business_SMS = "No SMS found from this business";

        public const string Background = "Background";
        public const string StartBackground = "StartBackground";
        public const string BackgroundStopped = "BackgroundStopped";

 
        public const string BackgroundFetch = "BackgroundFetch";
        public const string BackgroundDelete = "BackgroundDelete";
        public const string BackgroundSend = "BackgroundSend";
        public const string BackgroundUsers = "BackgroundUsers";
        public const string BackgroundNews = "BackgroundNews";

        public const string Reply = "Reply";
        public const string ReplyAll = "ReplyAll";
        public const string Forward = "Forward";
        public const string Delete = "Delete";
        public const string New = "New";
        public const string Send = "Send";

        public const string BackgroundMailsStarted = "BackgroundMailsStarted";
        public const string BackgroundMailsEnded = "BackgroundMailsEnded";
        public const string ForegroundMailsStarted_Upwards = "ForegroundMailsStarted_Upwards";
        public const string ForegroundMailsEnded_Upwards = "ForegroundMailsEnded_Upwards";
        public const string ForegroundMailsStarted_Downwards = "ForegroundMailsStarted_Downwards";
        public const string ForegroundMailsEnded_Downwards = "ForegroundMailsEnded_Downwards";

        public const string ForegroundSpecialMailsStarted = "ForegroundSpecialMailsStarted";
        public const string ForegroundSpecialMailsEnded = "ForegroundSpecialMailsEnded";

        public const string BackgroundNewssStarted = "BackgroundNewssStarted";
        public const string BackgroundNewssEnded = "BackgroundNewssEnded";
        public const string BackgroundBusinessStarted = "BackgroundBusinessStarted";
        public const string BackgroundBusinessEnded = "BackgroundBusinessEnded";
        /// <summary>
        /// The only int constant here. Its value 3 matches the send refresh default "3", which is
        /// kept as a string below.
        /// </summary>
        public const int DefaultServciceRefreshRate = 3;
        public const string Mails_MainTainPositonFromLast = "Mails_MainTainPositonFromLast";
        public const string Mails_MainTainPositonFromTop = "Mails_MainTainPositonFromTop";

        public const string URL = "URL";
        public const string URL_Title = "URL_Title";
        public const string DownloadStarted = "DownloadStarted";
        public const string DownloadCompleted = "DownloadCompleted";
        public const string InlineStarted = "InlineStarted";
        public const string InlineCompleted = "InlineCompleted";
        public const string Category_English = "Category_English";
        public const string Category_Hindi = "Category_Hindi";
        public const string Category_Youtube_Bollywood = "Category_Youtube_Bollywood";
        public const string Category_Youtube_OldHindi = "Category_Youtube_OldHindi";

        public const string Language_Hindi = "Language_Hindi";
        public const string Language_English = "Language_English";
        public const string Language_Key = "Language_Key";
        public const string Language_Changed = "Language_Changed";
        public const string Settings_Category_Type = "Settings_Category_Type";
        public const string Settings_Category_Type_Toggle = "Settings_Category_Type_Toggle";
        public const string Settings_Category_Type_Text = "Settings_Category_Type_Text";
        public const string Settings_Category_Type_Dialogue = "Settings_Category_Type_Dialogue";

        public const string Settings_Key_RefreshRate_Mails = "Settings_Key_RefreshRate_Mails";
        public const string Settings_Key_RefreshRate_News = "Settings_Key_RefreshRate_News";
        public const string Settings_Key_RefreshRate_Send = "Settings_Key_RefreshRate_Send";

        /// <summary>
        /// Defaults are strings; for example, the mail default needs int.Parse("60") to give 60.
        /// </summary>
        public const string Settings_Value_RefreshRate_Mails_Default = "60";
        public const string Settings_Value_RefreshRate_Mails_Default_Others = "20";
        public const string Settings_Value_RefreshRate_News_Default = "180";
        public const string Settings_Value_RefreshRate_Send_Default = "3";
        public const string Settings_Value_RefreshRate_Business_Default = "30";

        public const string Settings_Value_UnderConstruction = "Settings_Value_UnderConstruction";
        public const string Settings_Value_Push = "Settings_Value_Push";

        public const string UnderConstruction_Changed = "UnderConstruction_Changed";

        public const string Account_AccountChanged = "Account_AccountChanged";
        

        public const string Settings_Key_Push_News = "Settings_Key_Push_News";
        public const string Settings_Key_Push_Gmail = "Settings_Key_Push_Gmail";
        public const string Settings_Key_Push_Hotmail = "Settings_Key_Push_Hotmail";
        
        /// <summary>
        /// The push defaults use "false", one of the Values_Toggle entries, so they pass a check
        /// against that list.
        /// </summary>
        public const string Settings_Key_Push_Gmail_Default = "false";
        public const string Settings_Key_Push_Hotmail_Default = "false";
       

        public const string Login_Key_PolicyChanged = "Login_Key_PolicyChanged";

        public const string SMSASkDefault = "SMSASkDefault";
        public const string BankLockDefault = "BankLockDefault";
        public const string ExceptionASkDefault = "ExceptionASkDefault";
    }
}

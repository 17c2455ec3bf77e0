/*
 * Holds the program's user-facing text as static properties grouped by screen, dialog or message
 * kind, plus string constants used as language keys. GetLabels assigns the texts for a key and
 * records it in CurrentLanguage. The static constructor calls GetLabels on first use of the class,
 * so the labels are set before any of them can be read. The switch has one section, shared by the
 * English key and default, so every key, null included, yields the English texts. The values are
 * shared state overwritten in place, so a caller that copied a label keeps the old text after a
 * later GetLabels call.
 */
namespace Shared.Sydero
{
    /// <summary>
    /// Every member is static, so labels are read through the type name. An instance would hold no
    /// state of its own, and all readers in the process see the same values.
    /// </summary>
    public class LanguageConstants
    {
        /// <summary>
        /// The key constants hold their own names as text. GetLabels compares its argument with
        /// these using ordinal, case-sensitive string equality. Language_Hindi has no case of its
        /// own in the switch, so passing it reaches the default section.
        /// </summary>
        public const string Language_Hindi = "Language_Hindi";
        public const string Language_English = "Language_English";
        /// <summary>
        /// These are const, so the compiler copies their values into each caller at build time.
        /// Changing a value here only reaches callers once they are rebuilt.
        /// </summary>
        public const string Language_Key = "Language_Key";
        public const string Language_Changed = "Language_Changed";

        // Languages
        public static string CurrentLanguage { get; set; }

        //Contact

        public static string ContactCard_AllMails { get; set; }
        /// <summary>
        /// The contact-card texts are assigned first in GetLabels. No assignment there depends on
        /// another, since each reads only literals or SharedConstants.appName, so their order can
        /// change freely.
        /// </summary>
        public static string ContactCard_AllMails_Attachments { get; set; }

        // Actions

        public static string Action_Close { get; set; }
        /// <summary>
        /// The setters are public, so any code may replace an action text. Such a change lasts only
        /// until the next GetLabels call, which writes the section's value back over it.
        /// </summary>
        public static string Action_Click { get; set; }
        public static string Action_Read { get; set; }
        public static string Action_ReadFull { get; set; }
        public static string Action_SendMail { get; set; }
        public static string Action_Attachment { get; set; }
        public static string Action_Attach { get; set; }
        public static string Action_Refresh { get; set; }
        /// <summary>
        /// The English section gives this the same Devanagari text as Action_Language_Hindi, not an
        /// English word. A control bound to it therefore shows that text while English is active.
        /// </summary>
        public static string Action_Language { get; set; }
        public static string Action_Reply { get; set; }
        public static string Action_ReplyAll { get; set; }
        public static string Action_Forward { get; set; }
        public static string Action_Delete { get; set; }
        public static string Action_Cancel { get; set; }
        public static string Action_Confirm { get; set; }
        public static string Action_AllMails { get; set; }
        public static string Action_ComposeMail { get; set; }
        public static string Action_CommunityAllMails { get; set; }
        public static string Action_CommunityComposeMail { get; set; }
        public static string Action_On { get; set; }
        public static string Action_Off { get; set; }
        /// <summary>
        /// Each holds the name of one language. The English section writes "English" here and, for
        /// the Hindi entry, the same text it gives Action_Language.
        /// </summary>
        public static string Action_Language_English { get; set; }
        public static string Action_Language_Hindi { get; set; }

        public static string Action_Login { get; set; }
        public static string Action_ContactSend { get; set; }
        public static string Action_ContactShare { get; set; }
        public static string Action_ContactAdd { get; set; }
        public static string Action_SendMail_Community { get; set; }
        public static string Action_Attachment_Download { get; set; }
        public static string Action_Attachment_View { get; set; }
        public static string Action_Attachment_Downloading { get; set; }
        public static string Action_Account_Add { get; set; }
        public static string Action_OTP { get; set; }
        public static string Action_Web_Reload { get; set; }
        public static string Action_Web_Okay { get; set; }
        public static string Action_Retry { get; set; }
        public static string Action_OTP_Resend { get; set; }
        public static string Action_Pullto_Refresh { get; set; }
        public static string Action_Send_Greeting { get; set; }
        public static string Action_Send_GreetingContact { get; set; }
        public static string Action_Previous { get; set; }
        public static string Action_Next { get; set; }
        /// <summary>
        /// The six Action_Add texts each contain a \n escape. Each one holds a newline character
        /// and spans two lines wherever the displaying control honours line breaks.
        /// </summary>
        public static string Action_AddFile { get; set; }
        public static string Action_AddImg { get; set; }
        public static string Action_AddLoc { get; set; }
        public static string Action_AddGreet { get; set; }
        public static string Action_AddBcard { get; set; }
        public static string Action_AddVcard { get; set; }


        /// <summary>
        /// GetLabels assigns the labels in a different order than they are declared here. Each
        /// assignment is independent of the others, so neither order has any effect.
        /// </summary>
        public static string Label_Favourites { get; set; }
        public static string Label_Contacts { get; set; }
        public static string Label_Inbox { get; set; }
        public static string Label_AllMails { get; set; }
        public static string Label_BusinessMails { get; set; }
        public static string Label_BusinessMails2 { get; set; }
        public static string Label_SpecialFilters { get; set; }
        public static string Label_ComposeMail { get; set; }
        public static string Label_SearchMails { get; set; }
        public static string Label_SentMails { get; set; }
        public static string Label_Settings { get; set; }
        /// <summary>
        /// Label_Login is not a plain literal. GetLabels joins SharedConstants.appName into it, and
        /// the resulting string is fixed at the moment of that call.
        /// </summary>
        public static string Label_Login { get; set; }
        public static string Label_Language { get; set; }
        public static string Label_ReadMail { get; set; }
        public static string Label_TestersFeedback { get; set; }
        public static string Label_TestersLogin { get; set; }
        public static string Label_Extras { get; set; }
        public static string Label_Minutes { get; set; }
        public static string Label_Community_Contact { get; set; }
        public static string Label_Options_Image { get; set; }
        public static string Label_EmptyData { get; set; }
        public static string Label_Accounts { get; set; }
        public static string Label_Junk { get; set; }
        public static string Label_Outbox { get; set; }
        public static string Label_Invite { get; set; }
        public static string Label_NameChange { get; set; }
        public static string Label_UnderConstruction { get; set; }
        public static string Label_ShowPin { get; set; }
        public static string Label_Notification { get; set; }
        public static string Label_Greetings { get; set; }
        public static string Label_Explore { get; set; }
        public static string Label_InviteId { get; set; }
        public static string Label_ViewAll { get; set; }

        //Header

        public static string Header_News { get; set; }
        /// <summary>
        /// Some header names differ from their text: Header_Quickmails holds "Business
        /// Communication" and Header_InternetForYou holds "Popular Apps". To find the property
        /// behind a shown heading, search GetLabels by the text.
        /// </summary>
        public static string Header_Latestmails { get; set; }
        public static string Header_Communitymails { get; set; }
        public static string Header_Quickmails { get; set; }
        public static string Header_Jokes { get; set; }
        public static string Header_Utilities { get; set; }
        public static string Header_Songs { get; set; }
        public static string Header_Horoscope { get; set; }
        public static string Header_Entertainment { get; set; }
        public static string Header_Address { get; set; }
        public static string Header_Numbers { get; set; }
        public static string Header_Websites { get; set; }
        public static string Header_Emails { get; set; }
        public static string Header_EmailMessages { get; set; }
        public static string Header_InternetForYou { get; set; }
        public static string Header_GreetingPreview { get; set; }
        public static string Header_Greetings_Card { get; set; }
        public static string Header_Docs { get; set; }

        // Settings
        public static string Settings_Frequency { get; set; }
        /// <summary>
        /// Settings_Language holds "Select Language", the same words as Screen_Language_Title. The
        /// two are separate properties, so they can differ per language.
        /// </summary>
        public static string Settings_Language { get; set; }
        public static string Settings_Notifications { get; set; }
        public static string Settings_Accounts { get; set; }

        // Hints

        public static string Hint_Name { get; set; }
        /// <summary>
        /// Hint_To lists name, number and email as the recipient forms. It is display text only,
        /// and nothing here parses or checks input.
        /// </summary>
        public static string Hint_Number { get; set; }
        public static string Hint_Password { get; set; }
        public static string Hint_WriteHere { get; set; }
        public static string Hint_To { get; set; }
        public static string Hint_CC { get; set; }
        public static string Hint_Subject { get; set; }
        public static string Hint_WriteEmail { get; set; }
        public static string Hint_WrongOTP { get; set; }
        public static string Hint_Otp { get; set; }
        public static string Hint_Greeting_Tags { get; set; }

        // Options

        public static string Option_Image { get; set; }
        /// <summary>
        /// Option_Video is given the plural "Videos" while the other options are singular, as
        /// assigned in GetLabels.
        /// </summary>
        public static string Option_File { get; set; }
        public static string Option_Music { get; set; }
        public static string Option_Video { get; set; }

        // Toasts

        public static string Toast_Internet_Working { get; set; }
        /// <summary>
        /// Toast texts hold no placeholders, so callers show them as they are. The toasts that
        /// mention the app have SharedConstants.appName joined in when GetLabels runs.
        /// </summary>
        public static string Toast_Internet_NotWorking { get; set; }
        public static string Toast_Mail_Sending { get; set; }
        public static string Toast_Mail_Sent { get; set; }
        public static string Toast_EmptyFields { get; set; }
        public static string Toast_Loading_General { get; set; }
        public static string Toast_Loading_News { get; set; }
        public static string Toast_Loading_Mails { get; set; }
        public static string Toast_Loading_Mail { get; set; }
        public static string Toast_Loading_Contacts { get; set; }
        public static string Toast_Loading_Settings { get; set; }
        public static string Toast_Loading_GettingLocation { get; set; }
        public static string Toast_Mails_Added { get; set; }
        public static string Toast_Mails_NotAdded { get; set; }
        public static string Toast_File_Download_Started { get; set; }
        public static string Toast_File_Download_Completed { get; set; }
        /// <summary>
        /// Toast_Sucess and Toast_SucessfullyLoggedIn are spelled this way in their names, and
        /// callers must use these exact identifiers.
        /// </summary>
        public static string Toast_Sucess { get; set; }
        public static string Toast_Error { get; set; }
        public static string Toast_SucessfullyLoggedIn { get; set; }
        public static string Toast_Attachment_Remove { get; set; }
        public static string Toast_Mail_Deleting { get; set; }
        public static string Toast_Account_Select_Default { get; set; }
        public static string Toast_Account_Data_Remove { get; set; }
        public static string Toast_Web_Loading { get; set; }
        public static string Toast_Web_Error { get; set; }
        public static string Toast_OTP_Sent { get; set; }
        public static string Toast_OTP_Sending { get; set; }
        public static string Toast_Mailbox_Creating { get; set; }
        public static string Toast_User_Creating { get; set; }
        public static string Toast_Loading_FirstTime { get; set; }
        public static string Toast_Loading_GettingSMSUsers { get; set; }
        public static string Toast_LocationSettings { get; set; }

        // Location

        public static string Action_LocationSettings { get; set; }

        // SMS Dialog

        public static string Dialogue_Sms_Title { get; set; }
        /// <summary>
        /// Both descriptions carry inline tags: &lt;b&gt; in each, and &lt;br/&gt; in the second.
        /// They need a control that renders that markup. Dialogue_Sms_Descriptionwithno ends with a
        /// colon and a space, so text appended to it follows directly.
        /// </summary>
        public static string Dialogue_Sms_Description { get; set; }
        public static string Dialogue_Sms_Descriptionwithno { get; set; }
        public static string Dialogue_Sms_Confirm { get; set; }
        public static string Dialogue_Sms_Cancel { get; set; }

        // Delete Dialog

        public static string Dialogue_Delete_Title { get; set; }
        /// <summary>
        /// Confirm and cancel words repeat across several dialog groups. Each group has its own
        /// properties, so their texts can differ per language even though they match here.
        /// </summary>
        public static string Dialogue_Delete_Description { get; set; }
        public static string Dialogue_Delete_Confirm { get; set; }
        public static string Dialogue_Delete_Cancel { get; set; }

        // Delete Account Dialog

        public static string Dialogue_Account_Select { get; set; }
        /// <summary>
        /// In English, Dialogue_Account_Delete and Dialogue_Account_Delete_Title differ only by a
        /// trailing "!!".
        /// </summary>
        public static string Dialogue_Account_Delete { get; set; }
        public static string Dialogue_Account_Delete_Title { get; set; }
        public static string Dialogue_Account_Delete_Cancel { get; set; }
        public static string Dialogue_Account_Delete_Confirm { get; set; }

        // Contact Dialog

        public static string Dialogue_Contact_Title { get; set; }
        /// <summary>
        /// The contact dialog's Cancel property holds "Close" rather than "Cancel", as assigned in
        /// GetLabels.
        /// </summary>
        public static string Dialogue_Contact_Title_Email { get; set; }
        public static string Dialogue_Contact_Cancel { get; set; }
        public static string Dialogue_Contact_Delete { get; set; }
        public static string Dialogue_Contact_SendMail { get; set; }

        // Dialog Sms Ask

        public static string Dialogue_SMSASk_Home { get; set; }

        // Mail Header

        public static string Mail_Header_To { get; set; }
        /// <summary>
        /// Mail_Header_Date holds "Sent" in English, so the date row is labelled by when the mail
        /// was sent rather than by the word Date.
        /// </summary>
        public static string Mail_Header_CC { get; set; }
        public static string Mail_Header_From { get; set; }
        public static string Mail_Header_Subject { get; set; }
        public static string Mail_Header_Date { get; set; }

        //Notfound

        public static string NotFound_Mails { get; set; }
        public static string NotFound_General { get; set; }
        public static string NotFound_Contacts { get; set; }

        // Sent Status

        public static string Sent_Status_Pending { get; set; }
        public static string Sent_Status_Sucessful { get; set; }

        // UserDetail

        public static string UserDetail_YourPin { get; set; }
        /// <summary>
        /// UserDetail_ShowPin holds the same text as Label_ShowPin. The two are assigned
        /// separately, so changing one leaves the other as it was.
        /// </summary>
        public static string UserDetail_ShowPin { get; set; }
        public static string UserDetail_YourPinChange { get; set; }
        public static string UserDetail_TipPinChange { get; set; }
        public static string UserDetail_YourNameChange { get; set; }

        // SCREEN 0 - TERMS AND CONDITIONS

        public static string Screen_Privacy_Title { get; set; }
        /// <summary>
        /// Screen_Privacy_SubTitle embeds a &lt;u&gt; tag and the app name. It also quotes
        /// Screen_Privacy_Action's text inside single quotes, so rewording the action needs the
        /// subtitle reworded to match.
        /// </summary>
        public static string Screen_Privacy_SubTitle { get; set; }
        public static string Screen_Privacy_Action { get; set; }

        // SCREEN 0 - CHANGE LANGUAGE

        public static string Screen_Language_Title { get; set; }
        public static string Screen_Language_SubTitle { get; set; }
        public static string Screen_Language_Action { get; set; }

        // SCREEN 1 - NUMBER

        public static string Screen_Number_Title { get; set; }
        /// <summary>
        /// Screen_Number_SubTitle contains two \n escapes in a row, which put an empty line between
        /// its two sentences.
        /// </summary>
        public static string Screen_Number_SubTitle { get; set; }
        public static string Screen_Number_Action { get; set; }
        public static string Screen_Number_Hint { get; set; }

        // SCREEN 2 - OTP

        public static string Screen_Otp_Title { get; set; }
        /// <summary>
        /// Screen_Otp_Action_Resend and Screen_Otp_Action_Trouble wrap their link words in
        /// &lt;u&gt; tags. Screen_Otp_Timer ends in a space, so anything joined after it stays
        /// separated.
        /// </summary>
        public static string Screen_Otp_SubTitle { get; set; }
        public static string Screen_Otp_Action { get; set; }
        public static string Screen_Otp_Action_Resend { get; set; }
        public static string Screen_Otp_Action_Trouble { get; set; }
        public static string Screen_Otp_Timer { get; set; }

        // SCREEN 3 - NAME

        public static string Screen_Name_Title { get; set; }
        public static string Screen_Name_SubTitle { get; set; }
        public static string Screen_Name_Action { get; set; }
        public static string Screen_Name_Hint { get; set; }

        // SCREEN 4 - GENDER

        public static string Screen_Gender_Action { get; set; }
        /// <summary>
        /// The gender screen has two titles, one for gender and one for age group, and a single
        /// action text.
        /// </summary>
        public static string Screen_Gender_Title_Gender { get; set; }
        public static string Screen_Gender_Title_Agroup { get; set; }


        // Toast 
        
        public static string SendMail_Toast_Empty_To { get; set; }
        /// <summary>
        /// Each empty-field toast names the one missing part of a mail: recipient, subject or body.
        /// </summary>
        public static string SendMail_Toast_Empty_Subject { get; set; }
        public static string SendMail_Toast_Empty_Body { get; set; }

        /// <summary>
        /// These three cover the combinations of subject and body. When only one is empty, the text
        /// is a yes-or-no question; when both are empty, it is a request to fill one in.
        /// </summary>
        public static string SendMail_Toast_SubjectButNoBody { get; set; }
        public static string SendMail_Toast_NoSubjectButBody { get; set; }
        public static string SendMail_Toast_BothEmpty { get; set; }

        /// <summary>
        /// In English these are "OK" and "Cancel", answer words for the question-style texts above.
        /// </summary>
        public static string SendMail_Toast_Action_Ok { get; set; }
        public static string SendMail_Toast_Action_Cancel { get; set; }

        // Business Labels

        public static string Business_Label_subtitle { get; set; }
        /// <summary>
        /// In English the numeric suffixes map to Emails, Documents and SMS in that order, and the
        /// subtitle holds "Contact".
        /// </summary>
        public static string Business_Label_action1 { get; set; }
        public static string Business_Label_action2 { get; set; }
        public static string Business_Label_action3 { get; set; }

        public static string Settings_Notifications_Galvevel { get; set; }
        public static string Settings_Notifications_News { get; set; }
        public static string Settings_Notifications_Gmail { get; set; }
        public static string Settings_Notifications_Hotmail { get; set; }

        public static string Settings_AskSms { get; set; }
        public static string Settings_AskBank { get; set; }


        // Business Dialog

        public static string Dialogue_Business_Gmail {
            // The Dialogue_Business_* setters here are internal, so only code in the same assembly
            // can assign them. GetLabels qualifies, while Dialogue_Business_DescAdd below stays
            // publicly settable.
            get;internal set;
        }
        public static string Dialogue_Business_Outlook {
            get;internal set;
        }
        public static string Dialogue_Business_Desc {
            get;internal set;
        }

        public static string Dialogue_Business_DescAdd { get; set; }

        // Dialog 1

        public static string Dialogue_AskSms_Title { get; set; }
        /// <summary>
        /// NoteLabel, Note1 and Note2 are separate properties, so a heading and two note paragraphs
        /// can be laid out independently.
        /// </summary>
        public static string Dialogue_AskSms_Desc { get; set; }
        public static string Dialogue_AskSms_Action { get; set; }
        public static string Dialogue_AskSms_Check { get; set; }
        public static string Dialogue_AskSms_Note1 { get; set; }
        public static string Dialogue_AskSms_Note2 { get; set; }
        public static string Dialogue_AskSms_NoteLabel { get; set; }


        // CC Options

        public static string Toast_CC_Disabled { get; set; }


        // Like n Dislike

        public static string Toast_Dislike_Message { get; set; }
        /// <summary>
        /// Like and dislike each have a message text and a short word.
        /// </summary>
        public static string Toast_Like_Message { get; set; }
        public static string Toast_Dislike { get; set; }
        public static string Toast_Like { get; set; }



        // Attachment BottomSheet Task
        public static string Attach_Sheet_Title { get; internal set; }

        // Share BottomSheet Task

        public static string Share_Wdmail { get; internal set; }
        /// <summary>
        /// Share_Wdmail and Share_Whatsapp have internal setters, while Share_Others, Share_Fb and
        /// Share_SMS have public ones. GetLabels assigns all five either way.
        /// </summary>
        public static string Share_Whatsapp { get; internal set; }
        public static string Share_Others { get; set; }
        public static string Share_Fb { get; set; }
        public static string Share_SMS { get; set; }

        // Tell BottomSheet Task

        public static string Tell_Wdmail { get; internal set; }
        /// <summary>
        /// The Tell texts split their setters the same way as the Share texts: the first two are
        /// internal and the rest are public.
        /// </summary>
        public static string Tell_Whatsapp { get; internal set; }
        public static string Tell_Others { get; set; }
        public static string Tell_Fb { get; set; }
        public static string Tell_SMS { get; set; }

        // Share Via Text

        public static string Share_Wdmail_Via { get; set; }
        /// <summary>
        /// Share_Fb_via has a lowercase "via" in its name, unlike the other three. In English,
        /// Share_Wdmail_Via reads "Sent via" while the others read "Shared via".
        /// </summary>
        public static string Share_Whatsapp_Via { get; set; }
        public static string Share_Others_Via { get; set; }
        public static string Share_Fb_via { get; set; }

        // Refer BottomSheet Task

        public static string Refer_Wdmail { get; internal set; }
        /// <summary>
        /// The Refer texts split their setters the same way: the first two are internal and the
        /// rest are public.
        /// </summary>
        public static string Refer_Whatsapp { get; internal set; }
        public static string Refer_Others { get; set; }
        public static string Refer_Fb { get; set; }
        public static string Refer_SMS { get; set; }

        public static string Dialogue_Refer_Title { get; set; }
        public static string Dialogue_Refer_Share_Title { get; set; }
        public static string Dialogue_Refer_Share_Desc { get; set; }
        /// <summary>
        /// This is the only int property. GetLabels writes 0 into it on each call, so any value set
        /// elsewhere is replaced whenever labels are reloaded.
        /// </summary>
        public static int Dialogue_Refer_Icon { get; set; }

        // Invite Id

        public static string Dialogue_ReferID_Title { get; set; }
        public static string Dialogue_ReferID_Desc { get; set; }

        public static string Dialogue_ReferID_Share_Title { get; set; }
        /// <summary>
        /// Dialogue_ReferID_Share_Text holds the literal token {id}. It is not an interpolated
        /// string, so the braces stay as written and the token must be replaced by the code that
        /// uses the text. Passing it to string.Format would throw a FormatException, because a
        /// format item must begin with a numeric index.
        /// </summary>
        public static string Dialogue_ReferID_Share_Text { get; set; }

        // Share Location

        public static string Share_Loc_Mail_Sub { get; set; }
        /// <summary>
        /// Share_Loc_NoLocation and Share_Loc_NoLocation_Retry are two failure texts: the first
        /// asks for location to be enabled, the second asks for a retry.
        /// </summary>
        public static string Share_Loc_Mail_Title { get; set; }
        public static string Share_Loc_Mail_Action { get; set; }
        public static string Share_Loc_NoLocation { get; set; }
        public static string Share_Loc_NoLocation_Retry { get; set; }

        public static string Submit { get; set; }

        // Otp Error Screen

        public static string Otp_Error_Screen_Title { get; set; }
        /// <summary>
        /// Otp_Error_Screen_Subitle is spelled this way in its name, and callers must use that
        /// identifier.
        /// </summary>
        public static string Otp_Error_Screen_Subitle { get; set; }
        public static string Otp_Error_Screen_Action { get; set; }

        // Contacts 

        public static string Subject_ContactShare { get; set; }

        // Themed Buzz Greetings Categories

        public static string Buzz_Categ_Finance { get; set; }
        /// <summary>
        /// GetLabels assigns these categories in alphabetical order of their text, not in the order
        /// they are declared here.
        /// </summary>
        public static string Buzz_Categ_Ecommerce { get; set; }
        public static string Buzz_Categ_Travel { get; set; }
        public static string Buzz_Categ_Utilities { get; set; }
        public static string Buzz_Categ_Health { get; set; }
        public static string Buzz_Categ_Others { get; set; }

        // Close Send Screen

        public static string Close_SendScreen_Title { get; set; }
        /// <summary>
        /// Close_SendScreen_Cancel holds "Resume", the same word that Close_SendScreen_Subtitle
        /// tells the user to click.
        /// </summary>
        public static string Close_SendScreen_Subtitle { get; set; }
        public static string Close_SendScreen_Cancel { get; set; }
        public static string Close_SendScreen_Draft_Save { get; set; }
        public static string Close_SendScreen_Draft_Discard { get; set; }
        public static string Close_SendScreen_Close { get; set; }

        /// <summary>
        /// A static constructor runs once, before the first access to any static member of the
        /// class, including the CurrentLanguage setter. So CurrentLanguage is always still null
        /// when this check runs.
        /// </summary>
        static LanguageConstants()
        {
            // The check therefore passes on that single run. For example, reading Label_Inbox
            // first triggers this constructor, and the read returns "Inbox" instead of null.
            if (string.IsNullOrEmpty(CurrentLanguage))
            {
                CurrentLanguage = Language_English;
                // Calling GetLabels from inside the static constructor works because the runtime
                // lets the initializing thread reach the class's statics while initialization is
                // still in progress.
                GetLabels(CurrentLanguage);
            }

        }


        /// <summary>
        /// Overwrites the static label properties in place and returns nothing, so callers read the
        /// properties afterwards. It can be called again at any time, and each call writes the
        /// section's values again.
        /// </summary>
        public static void GetLabels(string language)
        {
            // A switch on a string uses ordinal equality. A null argument matches no case label
            // and goes to default.
            switch (language)
            {
                // English and default share one section, so GetLabels(Language_Hindi) and
                // GetLabels("fr") run exactly the same assignments as GetLabels(Language_English).
                case Language_English:
                default:
                    // CurrentLanguage is set to the English key whatever was passed. After
                    // GetLabels(Language_Hindi), for example, it reads Language_English rather
                    // than the requested key.
                    CurrentLanguage = Language_English;


                    // The assignments below only overwrite values. A property this section skips
                    // keeps whatever it held before the call, so a further language section must
                    // assign every property it needs changed, or the previous language's text
                    // stays.
                    ContactCard_AllMails = "All Mails";
                    ContactCard_AllMails_Attachments = "Mails with Attachment";

                    Action_Close = "Close";

                    // Actions
                    Action_Language = "हिंदी";
                    Action_AllMails = "All Mails";
                    Action_ComposeMail = "Compose Mail";
                    Action_Delete = "Delete";
                    Action_SendMail = "Send Mail";
                    Action_Attachment = "Add Attachment";
                    Action_ReadFull = "Read Full News";
                    Action_Refresh = "Refresh";
                    Action_Reply = "Reply";
                    Action_Forward = "Forward";
                    Action_ReplyAll = "Reply All";
                    Action_CommunityComposeMail = "Contact Us";
                    Action_CommunityAllMails = "Inbox";

                    Action_Language_English = "English";
                    Action_Language_Hindi = "हिंदी";

                    Action_On = "On";
                    Action_Off = "Off";

                    Action_Login = "Login";
                    Action_ContactAdd = "Click To Add";
                    Action_ContactSend = "Click To Send Email";
                    Action_ContactShare = "Share this Contact";
                    Action_SendMail_Community = "Click To Send";

                    Action_Attachment_Download = "Download";
                    Action_Attachment_Downloading = "Downloading";
                    Action_Attachment_View = "View";

                    Action_Account_Add = "Add Account";
                    Action_Cancel = "Cancel";

                    Action_OTP = "Send OTP";
                    Action_Web_Reload = "Refresh";
                    Action_Web_Okay = "Ok";

                    Action_Retry = "Retry";
                    Action_OTP_Resend = "Resend";

                    Action_Pullto_Refresh = "Click to Refresh";
                    Action_Confirm = "Confirm";

                    Action_Send_Greeting = "Send Greeting";
                    Action_Send_GreetingContact = "Click to Send Greeting";

                    Action_Previous = "Previous";
                    Action_Next = "Next";

                    // The \n escapes put a newline character inside each string, splitting each
                    // action label into two lines.
                    Action_AddFile = "Send\nDocument";
                    Action_AddImg = "Send\nPhoto";
                    Action_AddLoc = "Send\nLocation";
                    Action_AddGreet = "Send\nGreetings";
                    Action_AddBcard = "Send\nBusinessCard";
                    Action_AddVcard = "Send\nContact";

                    // Labels

                    Label_Favourites = "Favourites";
                    Label_Minutes = "Mins";
                    Label_Inbox = "Inbox";
                    Label_BusinessMails = "Business Mails";
                    Label_BusinessMails2 = "Emails/SMS From";
                    Label_SpecialFilters = "SMS Organizer";
                    Label_AllMails = "All Mails";
                    Label_ComposeMail = "Compose";
                    Label_Contacts = "Contacts";
                    Label_SearchMails = "Search";
                    Label_TestersFeedback = "Feedback";
                    Label_TestersLogin = "Tester's Login";
                    Label_Language = "Language";
                    Label_Settings = "Settings";
                    Label_SentMails = "Sent Mails";
                    Label_Outbox = "Outgoing Mail Status";
                    Label_ReadMail = "Read Mail";
                    // SharedConstants.appName is read when this assignment runs and joined into
                    // the text. The stored string does not change when the label is read later.
                    Label_Login = "Welcome To " + SharedConstants.appName;
                    Label_Extras = "Extras";
                    Label_Community_Contact = "Contact Us";
                    Label_Options_Image = "Select an Option";
                    Label_EmptyData = "Loading Data for you...";
                    Label_Accounts = "Accounts";
                    Label_Junk = "Junk E-Mail";
                    Label_UnderConstruction = "Under Construction";
                    Label_ShowPin = "Web Login PIN";
                    Label_Notification = "Alerts";
                    Label_Greetings = "Greetings";
                    Label_Invite = "Invite Friends";
                    Label_NameChange = "Change Name";
                    Label_Explore = "Explore";
                    Label_InviteId = "Tell Your Email ID";
                    Label_ViewAll = "View All";

                    // Headers

                    Header_Latestmails = "Latest Emails";
                    Header_News = "Today's News";
                    Header_Quickmails = "Business Communication";
                    Header_Jokes = "Jokes";
                    Header_Utilities = "Utilities";
                    Header_Horoscope = "Horoscope";
                    Header_Songs = "Songs";
                    Header_Communitymails = "Community Mails";
                    Header_Entertainment = "Entertainment";
                    Header_Address = "Address";
                    Header_Numbers = "Phone Numbers";
                    Header_Websites = "Web Sites";
                    Header_EmailMessages = "Messages";
                    Header_Emails = "Email Addresses";
                    Header_InternetForYou = "Popular Apps";
                    Header_GreetingPreview = "Greeting Preview";
                    Header_Greetings_Card = "Make a Greeting Card";
                    Header_Docs = "Your Documents";


                    // Settings 

                    Settings_Frequency = "Mails Refresh Frequency";
                    Settings_Notifications = "Push Notifications";
                    Settings_Language = "Select Language";
                    Settings_Accounts = "Manage Accounts";
                    Settings_AskSms = "Auto Send SMS";
                    Settings_AskBank = "Statement Password";

                    //Hints

                    Hint_Name = "Full Name";
                    Hint_Number = "Phone Number";
                    Hint_Password = "Password";

                    Hint_Subject = "Subject";
                    Hint_To = "Name, Number, Email";
                    Hint_CC = "CC";
                    Hint_WriteEmail = "Write a new email here..";
                    Hint_WriteHere = "Write Here";
                    Hint_WrongOTP = "Wrong OTP !!";
                    Hint_Otp = "OTP";
                    Hint_Greeting_Tags = "Tag Friend";

                    // Options

                    Option_File = "File";
                    Option_Image = "Image";
                    Option_Music = "Music";
                    Option_Video = "Videos";

                    // Toasts

                    Toast_EmptyFields = "Check Empty Fields !!";
                    Toast_Internet_NotWorking = "Inetrnet Not Working !!";
                    Toast_Internet_Working = "Internet Working";
                    Toast_Loading_Contacts = "Please Wait !! Loading Contacts..";
                    Toast_Loading_General = "Please Wait !! Loading Data....";
                    Toast_Loading_Mails = "Please Wait !! Loading Mails....";
                    Toast_Loading_Mail = "Please Wait !! Loading Mail....";
                    Toast_Loading_News = "Please Wait !! Loading News....";
                    Toast_Loading_Settings = "Please Wait !! Loading Settings....";
                    Toast_Loading_GettingLocation = "Please Wait !! Getting Location....";
                    Toast_Mails_Added = "Got New Mails";
                    Toast_Mails_NotAdded = "No More Mails";
                    Toast_Mail_Sending = "Sending Mail....";
                    Toast_Mail_Sent = "Mail is being Sent !!";
                    Toast_Sucess = "Success !!";
                    Toast_SucessfullyLoggedIn = "Sucessfully Logged In !!";
                    Toast_Error = "Error !!";
                    Toast_Attachment_Remove = "Long Press To Remove Attachment !!";
                    Toast_Mail_Deleting = "Please Wait !! Deleting Mail....";
                    Toast_Account_Select_Default = "Your Default Account Would be Selected !!";
                    Toast_Account_Data_Remove = "Your complete Data Would be Deleted !!";
                    Toast_File_Download_Started = "Downloading File Please Wait...";
                    Toast_File_Download_Completed = "Download File Completed";
                    Toast_Web_Error = "Oops..Could Not Load Page !!";
                    Toast_Web_Loading = "Getting Data From External Websites..Might Take Some Time !!";
                    // Both OTP toasts state that the code has 6 digits. That number is only text
                    // here, and nothing in this class checks any code's length.
                    Toast_OTP_Sent = "Please Enter the 6 Digit OTP sent on your Phone.";
                    Toast_OTP_Sending = "6 Digit OTP has been sent on your Phone";
                    // These four toasts embed SharedConstants.appName between fixed phrases. Each
                    // value is built once, when this call runs.
                    Toast_Mailbox_Creating = "Creating your Email Address on " + SharedConstants.appName + ". Please wait..";
                    Toast_User_Creating = "Registering your Details on " + SharedConstants.appName + ". Please wait..";
                    Toast_Loading_FirstTime = "You are Registered on " + SharedConstants.appName + ". Please wait while we get data for you..";
                    Toast_Loading_GettingSMSUsers = "Getting users those are not on " + SharedConstants.appName + ". Please wait for a while.";


                    // Delete Dialog

                    Dialogue_Delete_Cancel = "Cancel";
                    Dialogue_Delete_Confirm = "Confirm";
                    Dialogue_Delete_Title = "Delete Mail !!";
                    Dialogue_Delete_Description = "Are You Sure to Delete this E-Mail ??";

                    // SMS Dialog

                    Dialogue_Sms_Cancel = "Cancel";
                    Dialogue_Sms_Confirm = "Confirm";
                    Dialogue_Sms_Title = "Send E-mail as SMS !!";
                    // The <b> and </b> tags are ordinary characters in the string. The app name
                    // only shows in bold if the dialog renders markup.
                    Dialogue_Sms_Description = "Email link as SMS will be sent to those who are not on <b>" + SharedConstants.appName + "</b>. Please Click Confirm to Send.";
                    // This repeats Dialogue_Sms_Description and adds a <br/> plus a trailing ": ",
                    // so recipient text joined onto the end starts after the colon on a new line.
                    Dialogue_Sms_Descriptionwithno = "Email link as SMS will be sent to those who are not on <b>" + SharedConstants.appName + "</b>. Please Click Confirm to Send. <br/> S.M.S recipients are : ";

                    //Delete Account Dialog

                    Dialogue_Account_Delete = "Delete Account";
                    Dialogue_Account_Select = "Select Account";

                    Dialogue_Account_Delete_Cancel = "Cancel";
                    Dialogue_Account_Delete_Confirm = "Confirm";
                    Dialogue_Account_Delete_Title = "Delete Account !!";



                    // Contact Dialog

                    Dialogue_Contact_Cancel = "Close";
                    Dialogue_Contact_Delete = "Delete";
                    Dialogue_Contact_SendMail = "Send Mail";
                    Dialogue_Contact_Title = "Contact Details";
                    Dialogue_Contact_Title_Email = "Email Details";


                    // Dialog Sms Ask

                    Dialogue_SMSASk_Home = "Continue";


                    // Mail Header

                    Mail_Header_Date = "Sent";
                    Mail_Header_From = "From";
                    Mail_Header_To = "To";
                    Mail_Header_Subject = "Subject";
                    Mail_Header_CC = "CC";

                    //Notfound

                    NotFound_General = "No Data Found !!";
                    NotFound_Mails = "No Mails Found !!";
                    NotFound_Contacts = "No Contacts Found !!";

                    // Sent Status

                    Sent_Status_Pending = "Mail will be send soon";
                    Sent_Status_Sucessful = "Mail Sent Sucessfully";


                    // UserDetail

                    UserDetail_YourPin = "Your Web Login PIN is";
                    UserDetail_ShowPin = "Web Login PIN";
                    UserDetail_YourPinChange = "Change Web Pin";
                    UserDetail_TipPinChange = "Please Do not share this with anyone!";
                    UserDetail_YourNameChange = "Change Your Name";

                    // SCREEN 0 - TERMS AND CONDITIONS

                    Screen_Privacy_Action = "Agree and Continue";
                    Screen_Privacy_Title = "Terms and Conditions";
                    // This subtitle quotes the exact text of Screen_Privacy_Action, assigned just
                    // before it. The two must be kept matched when either is reworded.
                    Screen_Privacy_SubTitle = "Tap 'Agree and Continue' to accept " + SharedConstants.appName + " <u>Terms of Service and Privacy Policy</u>.";

                    // SCREEN 0 - CHANGE LANGUAGE

                    Screen_Language_Action = "Next";
                    Screen_Language_SubTitle = "Click button to select a language you know.";
                    Screen_Language_Title = "Select Language";

                    // SCREEN 1 - NUMBER

                    Screen_Number_Action = "Next";
                    Screen_Number_Hint = "phone number";
                    // The app name starts this string, and the \n\n pair separates the
                    // verification sentence from the instruction to enter the country code and
                    // number.
                    Screen_Number_SubTitle = SharedConstants.appName + " will send an SMS message to verify your phone number.\n\nEnter your country code and phone number.";
                    Screen_Number_Title = "Verify your number";

                    // SCREEN 2 - OTP

                    Screen_Otp_Action = "Next";
                    // The <u> tags underline only the word meant as the link.
                    // Screen_Otp_Action_Trouble below does the same with "Click Here".
                    Screen_Otp_Action_Resend = "Click <u>here</u> to resend SMS";
                    Screen_Otp_Action_Trouble = "Having trouble sending OTP? <u>Click Here</u>";
                    // The trailing space in Screen_Otp_Timer is part of the literal, so anything
                    // appended to it follows after a space.
                    Screen_Otp_Timer = "Waiting for OTP ";
                    Screen_Otp_SubTitle = "OTP is in process. Please wait for a while...";
                    Screen_Otp_Title = "Verify your number";

                    // SCREEN 3 - NAME

                    Screen_Name_Action = "Next";
                    Screen_Name_SubTitle = "This is how your name will appear in emails";
                    Screen_Name_Title = "Your Full Name";
                    Screen_Name_Hint = "enter your full name here";

                    // SCREEN 4 - GENDER

                    Screen_Gender_Action = "Next";
                    Screen_Gender_Title_Agroup = "Select Your Age Group";
                    Screen_Gender_Title_Gender = "Select Your Gender";


                    // Toast 

                    SendMail_Toast_Empty_To = "Please Enter atleast one recipient's name, number or email";
                    SendMail_Toast_Empty_Subject = "Please Enter a short subject of email message";
                    SendMail_Toast_Empty_Body = "Please Enter a short description of email message";
                    SendMail_Toast_NoSubjectButBody = "Do you want to send email message  without a title ?";
                    SendMail_Toast_SubjectButNoBody = "Do you want to send email message  without a description ?";
                    SendMail_Toast_BothEmpty = "Please enter atleast a short title or short description for the email.";
                    SendMail_Toast_Action_Ok = "OK";
                    SendMail_Toast_Action_Cancel = "Cancel";

                    // Buissness Label

                    Business_Label_action1 = "Emails";
                    Business_Label_action2 = "Documents";
                    Business_Label_action3 = "SMS";
                    Business_Label_subtitle = "Contact";


                    Settings_Notifications_Galvevel = "Galvevel Notifications";
                    Settings_Notifications_News = "News Notifications";
                    Settings_Notifications_Gmail = "Gmail Notifications";
                    Settings_Notifications_Hotmail = "Hotmail Notifications";


                    // These three properties have internal setters. The assignments compile
                    // because GetLabels sits inside the same class.
                    Dialogue_Business_Gmail = "Add Gmail Account Here" ;
                    Dialogue_Business_Outlook = "Add Outlook Account Here";
                    Dialogue_Business_Desc = "In this section, you can see Emails,Text messages and Contact Information of businesses you interact with.";

                    // Dialogue_Business_DescAdd ends with the app name followed by a period, both
                    // joined when this runs.
                    Dialogue_Business_DescAdd = "Link your existing Gmail and Outlook (Hotmail) accounts and read all important Business Emails in "+SharedConstants.appName+ ".";

                    // Attachment

                    Attach_Sheet_Title = "Attachment";

                    // Ask SMS

                    Dialogue_AskSms_Title = "Please Confirm";
                    Dialogue_AskSms_Desc = "If required an SMS will be sent from your phone.";
                    Dialogue_AskSms_Action = "Confirm";
                    Dialogue_AskSms_Check = "Do not ask me again";

                    Dialogue_AskSms_Note1 = "When you send email to a phone number and the receiving person does not have Galvevel app, an SMS will be sent from your phone to inform him/her.";
                    Dialogue_AskSms_Note2 = "All People will recieve emails independent of each other.";

                    Dialogue_AskSms_NoteLabel = "How it works :";


                    // CC Options

                    Toast_CC_Disabled = "Cannot Use CC when sending mail to Mobile Number";

                    // Like n Dislike

                    Toast_Dislike_Message = "Oops!! You didn't Liked it !!";
                    Toast_Like_Message = "Great!! You Liked it !!";
                    Toast_Dislike = "Dislike";
                    Toast_Like = "Like";

                    // Share 

                    Share_Wdmail = "Forward via " + SharedConstants.appName;
                    Share_Whatsapp = "Share via Whatsapp";
                    Share_Others = "Share via Other Apps";
                    Share_Fb = "Share via Facebook";
                    Share_SMS = "Share via SMS";

                    // Tell

                    Tell_Wdmail = "Tell them now on " + SharedConstants.appName;
                    Tell_Whatsapp = "Tell them now on  Whatsapp";
                    Tell_Others = "Tell them now on other Apps";
                    Tell_Fb = "Tell them now on Facebook";
                    Tell_SMS = "Tell them now on SMS";

                    // Share Via Text

                    Share_Wdmail_Via = "Sent via "+ SharedConstants.appName;
                    Share_Whatsapp_Via = "Shared via " + SharedConstants.appName;
                    Share_Others_Via= "Shared via " + SharedConstants.appName;
                    Share_Fb_via = "Shared via " + SharedConstants.appName;

                    // Refer

                    Refer_Wdmail = "Invite via "+SharedConstants.appName;
                    Refer_Whatsapp = "Invite via Whatsapp";
                    Refer_Others = "Invite via  Other Apps";
                    Refer_Fb = "Invite via Facebook";
                    Refer_SMS = "Invite via SMS";

                    // The refer title and share title are both built with SharedConstants.appName,
                    // so they change only when GetLabels runs again.
                    Dialogue_Refer_Title = "Invite your contacts to " + SharedConstants.appName;

                    Dialogue_Refer_Share_Title = SharedConstants.appName+" App Invite";
                    // The share description ends with "at:" and contains no link. Whatever should
                    // follow must be joined on by the code that sends it.
                    Dialogue_Refer_Share_Desc = "I am using " + SharedConstants.appName + " and love it. Make your mobile number your email ID; send email even to mobile numbers, store important documents! Download android app at:";
                    // This value is reset to 0 on each GetLabels call, replacing any value
                    // assigned elsewhere.
                    Dialogue_Refer_Icon = 0;

                    Dialogue_ReferID_Title = "Tell your email ID to your contacts";
                    Dialogue_ReferID_Desc = "Tell them now so they can send you an email when needed";

                    Dialogue_ReferID_Share_Title = "My new email ID";
                    // The {id} token stays as literal text here. It is not substituted by this
                    // class.
                    Dialogue_ReferID_Share_Text = "My new email ID is {id} It is easy to remember! You can now send me emails and documents on this ID ";

                    // Location

                    Toast_LocationSettings = "Please turn on your Location from your phone's settings.";
                    Action_LocationSettings = "Open Settings";

                    Share_Loc_Mail_Sub = "My Location";
                    Share_Loc_Mail_Title = "This is my current location";
                    Share_Loc_Mail_Action = "View on map";
                    Share_Loc_NoLocation = "Couldn't get the location. Make sure location is enabled on the device.";
                    Share_Loc_NoLocation_Retry = "Couldn't get the location!! Please try again.";

                    Submit = "Submit";

                    // Contacts

                    Subject_ContactShare = "Contact Card";

                    // OTP Error

                    Otp_Error_Screen_Title = "Unable to send OTP !!";
                    Otp_Error_Screen_Subitle = "We're sorry for the inconvenience caused to you. Please try after some time. Thank you.";
                    Otp_Error_Screen_Action = "Close";

                    // Themed Buzz Greetings Categories

                    Buzz_Categ_Ecommerce = "Ecommerce";
                    Buzz_Categ_Finance = "Finance";
                    Buzz_Categ_Health = "Health";
                    Buzz_Categ_Others = "Others";
                    Buzz_Categ_Travel = "Travel";
                    Buzz_Categ_Utilities = "Utilities";

                    // Close Send Screen

                    Close_SendScreen_Title = "Discard Mail";
                    // The subtitle names 'Resume', which is the text given to
                    // Close_SendScreen_Cancel just below.
                    Close_SendScreen_Subtitle = "Are you sure you want to discard this mail ? Click 'Resume' to continue.";
                    Close_SendScreen_Cancel = "Resume";
                    Close_SendScreen_Close = "Close";
                    Close_SendScreen_Draft_Save = "Save As Draft";
                    Close_SendScreen_Draft_Discard = "Discard";

                    // The break ends the only section in the switch, so for any argument the
                    // method returns right after these assignments.
                    break;

            }
        }
    }
}

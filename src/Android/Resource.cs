/*
 * Gives each layout, menu and string resource a fixed integer id, grouped into three nested
 * classes of public int constants. Code elsewhere reads a value such as
 * Resource.Layout.Activity_Main and passes it to an Android API that takes a resource id. Because
 * the fields are const, each number is copied into the calling code when that code is built, so a
 * changed value reaches only callers that are rebuilt. Each nested class has a static constructor
 * that calls the platform's resource id manager, and a private constructor so nothing outside the
 * class can create an instance. Warning 1591, raised for public members without XML documentation,
 * is off from here until the restore at the end.
 */
#pragma warning disable 1591

namespace Shared.Sydero.Android
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		public partial class Layout
		{
			
			/// <summary>
			/// First layout id. The Layout constants rise by exactly one per line in declaration
			/// order: this one is 2130968576, and the last, window_contact_info, is 2130968830.
			/// That is a difference of 254 across 255 entries, so no two layouts share a value and
			/// a switch over them cannot have clashing case labels.
			/// </summary>
			public const int abc_action_bar_title_item = 2130968576;
			
			public const int abc_action_bar_up_container = 2130968577;
			
			public const int abc_action_menu_item_layout = 2130968578;
			
			public const int abc_action_menu_layout = 2130968579;
			
			public const int abc_action_mode_bar = 2130968580;
			
			public const int abc_action_mode_close_item_material = 2130968581;
			
			public const int abc_activity_chooser_view = 2130968582;
			
			public const int abc_activity_chooser_view_list_item = 2130968583;
			
			public const int abc_alert_dialog_button_bar_material = 2130968584;
			
			public const int abc_alert_dialog_material = 2130968585;
			
			public const int abc_alert_dialog_title_material = 2130968586;
			
			public const int abc_dialog_title_material = 2130968587;
			
			public const int abc_expanded_menu_layout = 2130968588;
			
			public const int abc_list_menu_item_checkbox = 2130968589;
			
			public const int abc_list_menu_item_icon = 2130968590;
			
			public const int abc_list_menu_item_layout = 2130968591;
			
			public const int abc_list_menu_item_radio = 2130968592;
			
			public const int abc_popup_menu_header_item_layout = 2130968593;
			
			public const int abc_popup_menu_item_layout = 2130968594;
			
			public const int abc_screen_content_include = 2130968595;
			
			public const int abc_screen_simple = 2130968596;
			
			public const int abc_screen_simple_overlay_action_mode = 2130968597;
			
			public const int abc_screen_toolbar = 2130968598;
			
			public const int abc_search_dropdown_item_icons_2line = 2130968599;
			
			public const int abc_search_view = 2130968600;
			
			public const int abc_select_dialog_material = 2130968601;
			
			/// <summary>
			/// Names are sorted with letter case ignored, which is why this capitalized name
			/// follows abc_select_dialog_material and comes before appwidget_smart. Because layout
			/// values follow that order, a larger id always means a name further down this list.
			/// </summary>
			public const int Activity_Accounts_View = 2130968602;
			
			public const int Activity_BusinessDetail = 2130968603;
			
			public const int Activity_BusinessList = 2130968604;
			
			public const int Activity_Contacts = 2130968605;
			
			public const int Activity_Dashboard = 2130968606;
			
			public const int Activity_GmailLogin = 2130968607;
			
			public const int Activity_Home = 2130968608;
			
			public const int Activity_Links = 2130968609;
			
			public const int Activity_MailDetail = 2130968610;
			
			public const int Activity_MailDetail_SentLocal = 2130968611;
			
			public const int Activity_Main = 2130968612;
			
			public const int Activity_MySMS = 2130968613;
			
			public const int Activity_Personal = 2130968614;
			
			public const int Activity_Search = 2130968615;
			
			public const int Activity_SendMail = 2130968616;
			
			public const int Activity_SentLocal = 2130968617;
			
			public const int Activity_Settings = 2130968618;
			
			public const int Activity_SmartScreen3 = 2130968619;
			
			/// <summary>
			/// appwidget_smart (2130968620) and AppWidgetCommunity (2130968621) are separate
			/// constants. C# names are case-sensitive, so callers must use the exact spelling of
			/// the one they want.
			/// </summary>
			public const int appwidget_smart = 2130968620;
			
			public const int AppWidgetCommunity = 2130968621;
			
			public const int BusinessEmailWindow = 2130968622;
			
			public const int BusinessInboxWindow = 2130968623;
			
			public const int BusinessMailDetailWindow = 2130968624;
			
			public const int BusinessSmsWindow = 2130968625;
			
			public const int BusinessTabsWindow = 2130968626;
			
			public const int BusinessWindow = 2130968627;
			
			/// <summary>
			/// BusinessWindow is 2130968627 and this entry is 2130968628. A bare name always sorts
			/// directly ahead of longer names that begin with it, so suffixed variants sit next to
			/// it in both order and value.
			/// </summary>
			public const int BusinessWindow_Generic = 2130968628;
			
			public const int card_item_accounts = 2130968629;
			
			public const int card_item_actionlayout = 2130968630;
			
			public const int card_item_applinks = 2130968631;
			
			public const int card_item_bank = 2130968632;
			
			public const int card_item_business_mails = 2130968633;
			
			public const int card_item_business_pagerfragment = 2130968634;
			
			public const int card_item_business_sectionheader = 2130968635;
			
			public const int card_item_business_sms = 2130968636;
			
			public const int card_item_clinks = 2130968637;
			
			public const int card_item_compose_icons = 2130968638;
			
			public const int card_item_contact = 2130968639;
			
			public const int card_item_contact_share = 2130968640;
			
			public const int card_item_creditcard = 2130968641;
			
			public const int card_item_cta = 2130968642;
			
			public const int card_item_dashboard = 2130968643;
			
			public const int card_item_dashboard_home = 2130968644;
			
			public const int card_item_delivery = 2130968645;
			
			public const int card_item_dtabs_home = 2130968646;
			
			public const int card_item_dues = 2130968647;
			
			/// <summary>
			/// card_item_dues_old follows card_item_dues (2130968647 then 2130968648). Names that
			/// share a prefix get neighbouring values only because of the name sort; the numbers
			/// carry no other link between them.
			/// </summary>
			public const int card_item_dues_old = 2130968648;
			
			public const int card_item_empty_action = 2130968649;
			
			public const int card_item_emptybuzz = 2130968650;
			
			public const int card_item_flight = 2130968651;
			
			public const int card_item_flight_old = 2130968652;
			
			public const int card_item_footer = 2130968653;
			
			public const int card_item_header = 2130968654;
			
			public const int card_item_inbox = 2130968655;
			
			public const int card_item_inbox_home = 2130968656;
			
			public const int card_item_menu = 2130968657;
			
			public const int card_item_menu_nav = 2130968658;
			
			public const int card_item_offers = 2130968659;
			
			public const int card_item_personal_card = 2130968660;
			
			public const int card_item_personal_home = 2130968661;
			
			public const int card_item_personal_sms = 2130968662;
			
			public const int card_item_settings = 2130968663;
			
			public const int card_item_sms = 2130968664;
			
			public const int card_item_sms_header = 2130968665;
			
			public const int card_item_smsview = 2130968666;
			
			public const int card_item_statement = 2130968667;
			
			public const int card_item_status_pager = 2130968668;
			
			public const int card_item_status_pager_w = 2130968669;
			
			public const int card_item_train = 2130968670;
			
			public const int card_item_train_old = 2130968671;
			
			public const int card_item_user_info = 2130968672;
			
			/// <summary>
			/// CardList comes after every card_item_ entry because the underscore sorts before
			/// letters, so "card_" precedes "cardl".
			/// </summary>
			public const int CardList = 2130968673;
			
			public const int CardView = 2130968674;
			
			/// <summary>
			/// CardView is 2130968674 and this entry is 2130968675. The same rule on underscores is
			/// why CardViewAttach, at 2130968693, appears only after cardview_welcome_short.
			/// </summary>
			public const int cardview_bank = 2130968675;
			
			public const int cardview_compose = 2130968676;
			
			public const int cardview_creditcard = 2130968677;
			
			public const int cardview_dashboard = 2130968678;
			
			public const int cardview_delivery = 2130968679;
			
			public const int cardview_dues = 2130968680;
			
			public const int cardview_empty = 2130968681;
			
			public const int cardview_flight = 2130968682;
			
			public const int cardview_header = 2130968683;
			
			public const int cardview_header_action = 2130968684;
			
			public const int cardview_inbox = 2130968685;
			
			public const int cardview_linkaccount = 2130968686;
			
			public const int cardview_offers = 2130968687;
			
			public const int cardview_personal = 2130968688;
			
			public const int cardview_statement = 2130968689;
			
			public const int cardview_train = 2130968690;
			
			public const int cardview_welcome = 2130968691;
			
			public const int cardview_welcome_short = 2130968692;
			
			public const int CardViewAttach = 2130968693;
			
			public const int CardViewFeed = 2130968694;
			
			public const int CardViewZodiac = 2130968695;
			
			public const int chip_layout_number = 2130968696;
			
			/// <summary>
			/// The five com_facebook_ layouts take the consecutive values 2130968697 to 2130968701,
			/// in the same order as the list.
			/// </summary>
			public const int com_facebook_activity_layout = 2130968697;
			
			public const int com_facebook_device_auth_dialog_fragment = 2130968698;
			
			public const int com_facebook_login_fragment = 2130968699;
			
			public const int com_facebook_smart_device_dialog_fragment = 2130968700;
			
			public const int com_facebook_tooltip_bubble = 2130968701;
			
			public const int ContextWindow = 2130968702;
			
			public const int CPassWindow = 2130968703;
			
			public const int design_bottom_navigation_item = 2130968704;
			
			public const int design_bottom_sheet_dialog = 2130968705;
			
			public const int design_layout_snackbar = 2130968706;
			
			public const int design_layout_snackbar_include = 2130968707;
			
			public const int design_layout_tab_icon = 2130968708;
			
			public const int design_layout_tab_text = 2130968709;
			
			public const int design_menu_item_action_area = 2130968710;
			
			public const int design_navigation_item = 2130968711;
			
			public const int design_navigation_item_header = 2130968712;
			
			public const int design_navigation_item_separator = 2130968713;
			
			public const int design_navigation_item_subheader = 2130968714;
			
			public const int design_navigation_menu = 2130968715;
			
			public const int design_navigation_menu_item = 2130968716;
			
			public const int design_text_input_password_icon = 2130968717;
			
			public const int Dialog_Tips = 2130968718;
			
			public const int Dialog_Tips2 = 2130968719;
			
			public const int Dialogue = 2130968720;
			
			public const int Edit_Greeting_Layout = 2130968721;
			
			public const int emptydata = 2130968722;
			
			public const int FeedDetail = 2130968723;
			
			public const int FeedItem = 2130968724;
			
			public const int FilterKeywords_CardView = 2130968725;
			
			public const int FilterKeywordsWindow = 2130968726;
			
			public const int Fixed = 2130968727;
			
			public const int FooterView_Links_Alter = 2130968728;
			
			public const int Fragment_Home = 2130968729;
			
			public const int Fragment_Login = 2130968730;
			
			public const int Fragment_MySms_All = 2130968731;
			
			public const int FScreen_Id = 2130968732;
			
			public const int FScreen_Init_Status = 2130968733;
			
			public const int FScreen_Name = 2130968734;
			
			public const int FScreen_Otp = 2130968735;
			
			public const int FScreen_Privacy = 2130968736;
			
			public const int Header_Popup = 2130968737;
			
			public const int HeaderView_Links = 2130968738;
			
			public const int HeaderView_Links_Alter = 2130968739;
			
			public const int HeaderView_Links_Alter_Large = 2130968740;
			
			public const int HeaderView_Links_Alter_White = 2130968741;
			
			public const int HelpPopup = 2130968742;
			
			/// <summary>
			/// The six hockeyapp_ layouts run from 2130968743 to 2130968748, one per line.
			/// </summary>
			public const int hockeyapp_activity_expiry_info = 2130968743;
			
			public const int hockeyapp_activity_feedback = 2130968744;
			
			public const int hockeyapp_activity_login = 2130968745;
			
			public const int hockeyapp_activity_update = 2130968746;
			
			public const int hockeyapp_fragment_update = 2130968747;
			
			public const int hockeyapp_view_feedback_message = 2130968748;
			
			public const int ImgWindow = 2130968749;
			
			public const int list_item_attachment = 2130968750;
			
			public const int list_item_business_pagerfragment = 2130968751;
			
			public const int list_item_cards_buzz = 2130968752;
			
			public const int list_item_chips = 2130968753;
			
			public const int list_item_context_window = 2130968754;
			
			public const int list_item_context_window_new = 2130968755;
			
			public const int list_item_mail_sent_alter_tick2 = 2130968756;
			
			public const int list_item_zodiac_alter4 = 2130968757;
			
			public const int loading_footer = 2130968758;
			
			public const int loadingdata = 2130968759;
			
			public const int LoadingDialog = 2130968760;
			
			public const int MenuHeader = 2130968761;
			
			public const int messenger_button_send_blue_large = 2130968762;
			
			public const int messenger_button_send_blue_round = 2130968763;
			
			public const int messenger_button_send_blue_small = 2130968764;
			
			public const int messenger_button_send_white_large = 2130968765;
			
			public const int messenger_button_send_white_round = 2130968766;
			
			public const int messenger_button_send_white_small = 2130968767;
			
			public const int NewsWindow = 2130968768;
			
			public const int NewsWindow_Alter = 2130968769;
			
			/// <summary>
			/// The fifteen notification_ layouts fill 2130968770 to 2130968784 in list order. The
			/// last of them, notification_template_part_time, is directly followed in value by
			/// pagerview_dashboard.
			/// </summary>
			public const int notification_action = 2130968770;
			
			public const int notification_action_tombstone = 2130968771;
			
			public const int notification_media_action = 2130968772;
			
			public const int notification_media_cancel_action = 2130968773;
			
			public const int notification_template_big_media = 2130968774;
			
			public const int notification_template_big_media_custom = 2130968775;
			
			public const int notification_template_big_media_narrow = 2130968776;
			
			public const int notification_template_big_media_narrow_custom = 2130968777;
			
			public const int notification_template_custom_big = 2130968778;
			
			public const int notification_template_icon_group = 2130968779;
			
			public const int notification_template_lines_media = 2130968780;
			
			public const int notification_template_media = 2130968781;
			
			public const int notification_template_media_custom = 2130968782;
			
			public const int notification_template_part_chronometer = 2130968783;
			
			public const int notification_template_part_time = 2130968784;
			
			public const int pagerview_dashboard = 2130968785;
			
			public const int pagerview_mysms = 2130968786;
			
			public const int Popup_Mails = 2130968787;
			
			public const int PrivacyWindow = 2130968788;
			
			/// <summary>
			/// The Screen_ layouts run without a gap from 2130968789 to Screen_WebPin at
			/// 2130968811, twenty-three entries in all.
			/// </summary>
			public const int Screen_AddAccount = 2130968789;
			
			public const int Screen_AlreadyExist = 2130968790;
			
			public const int Screen_Gender = 2130968791;
			
			public const int Screen_Gmail_Status = 2130968792;
			
			public const int Screen_Init = 2130968793;
			
			public const int Screen_Init_OtpError = 2130968794;
			
			public const int Screen_Init_Retry = 2130968795;
			
			public const int Screen_Language = 2130968796;
			
			public const int Screen_Language_Alter = 2130968797;
			
			public const int Screen_Name = 2130968798;
			
			public const int Screen_Number = 2130968799;
			
			public const int Screen_Otp = 2130968800;
			
			public const int Screen_Outlook_Login = 2130968801;
			
			public const int Screen_Outlook_Status = 2130968802;
			
			public const int Screen_Privacy = 2130968803;
			
			public const int Screen_Push_Img = 2130968804;
			
			public const int Screen_Push_Link = 2130968805;
			
			public const int Screen_Push_TImg = 2130968806;
			
			public const int Screen_Refer_TImg = 2130968807;
			
			public const int Screen_ReferId = 2130968808;
			
			public const int Screen_SmsAsk = 2130968809;
			
			public const int Screen_Update = 2130968810;
			
			public const int Screen_WebPin = 2130968811;
			
			public const int searchable_list_dialog = 2130968812;
			
			public const int select_dialog_item_material = 2130968813;
			
			public const int select_dialog_multichoice_material = 2130968814;
			
			public const int select_dialog_singlechoice_material = 2130968815;
			
			public const int SplashScreen = 2130968816;
			
			public const int SplashWithText = 2130968817;
			
			public const int support_simple_spinner_dropdown_item = 2130968818;
			
			public const int tab_business_icon = 2130968819;
			
			public const int tab_home_icon = 2130968820;
			
			public const int Toast_Layout = 2130968821;
			
			public const int tooltip = 2130968822;
			
			public const int two_buttons = 2130968823;
			
			public const int UrlHeaderView = 2130968824;
			
			public const int UrlRowView = 2130968825;
			
			public const int user_info = 2130968826;
			
			public const int user_info_alter = 2130968827;
			
			public const int Video_Progress = 2130968828;
			
			public const int WebWindow = 2130968829;
			
			/// <summary>
			/// Last layout id, 2130968830. Together with 2130968576 at the top, it bounds the full
			/// Layout range.
			/// </summary>
			public const int window_contact_info = 2130968830;
			
			/// <summary>
			/// A static constructor runs at most once per class. It is triggered by the runtime's
			/// type initialization rules and hands off to ResourceIdManager.UpdateIdValues. Menu
			/// and String have the same constructor, so each class makes this call on its own first
			/// initialization.
			/// </summary>
			static Layout()
			{
				// If this call throws, the exception surfaces as a TypeInitializationException the
				// first time Layout is used. Every later attempt to use the type throws again for
				// the rest of the process.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// Private and empty, so code outside Layout cannot create an instance. The class
			/// serves only as a Resource.Layout prefix for the constants.
			/// </summary>
			private Layout()
			{
			}
		}
		
		public partial class Menu
		{
			
			/// <summary>
			/// The six menu ids are consecutive, 2131689472 to 2131689477, in name order. This
			/// range lies above both the layout range and the string range, so a menu id never
			/// equals any other id in this file.
			/// </summary>
			public const int menu_blank = 2131689472;
			
			public const int menu_buzz_detail = 2131689473;
			
			public const int menu_compose = 2131689474;
			
			public const int menu_home = 2131689475;
			
			public const int menu_inbox = 2131689476;
			
			/// <summary>
			/// Last menu id, 2131689477.
			/// </summary>
			public const int menu_maildetail = 2131689477;
			
			/// <summary>
			/// Same pattern as in Layout: runs at most once for Menu and forwards to the platform's
			/// resource id manager.
			/// </summary>
			static Menu()
			{
				// If this call fails, every later use of Menu throws a
				// TypeInitializationException.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// Prevents instances of Menu from outside the class; only the constants matter.
			/// </summary>
			private Menu()
			{
			}
		}
		
		public partial class String
		{
			
			/// <summary>
			/// String ids do not follow declaration order. The names are sorted, but the values
			/// jump around, so neighbours in the list need not be neighbours in value. Across the
			/// 211 entries, the smallest is 2131230720 (gcm_defaultSenderId) and the largest is
			/// 2131230930 (privacy_description), a span that holds exactly as many values as there
			/// are entries.
			/// </summary>
			public const int abc_action_bar_home_description = 2131230771;
			
			public const int abc_action_bar_up_description = 2131230772;
			
			public const int abc_action_menu_overflow_description = 2131230773;
			
			public const int abc_action_mode_done = 2131230774;
			
			public const int abc_activity_chooser_view_see_all = 2131230775;
			
			public const int abc_activitychooserview_choose_application = 2131230776;
			
			public const int abc_capital_off = 2131230777;
			
			public const int abc_capital_on = 2131230778;
			
			/// <summary>
			/// A worked gap: abc_capital_on just above is 2131230778, and this entry is 2131230789.
			/// The ten values in between belong to abc_search_hint through
			/// abc_toolbar_collapse_description (2131230779 to 2131230787) and search_menu_title
			/// (2131230788), all declared further down. The twelve abc_font_family_ entries then
			/// run without a gap up to 2131230800.
			/// </summary>
			public const int abc_font_family_body_1_material = 2131230789;
			
			public const int abc_font_family_body_2_material = 2131230790;
			
			public const int abc_font_family_button_material = 2131230791;
			
			public const int abc_font_family_caption_material = 2131230792;
			
			public const int abc_font_family_display_1_material = 2131230793;
			
			public const int abc_font_family_display_2_material = 2131230794;
			
			public const int abc_font_family_display_3_material = 2131230795;
			
			public const int abc_font_family_display_4_material = 2131230796;
			
			public const int abc_font_family_headline_material = 2131230797;
			
			public const int abc_font_family_menu_material = 2131230798;
			
			public const int abc_font_family_subhead_material = 2131230799;
			
			public const int abc_font_family_title_material = 2131230800;
			
			public const int abc_search_hint = 2131230779;
			
			public const int abc_searchview_description_clear = 2131230780;
			
			public const int abc_searchview_description_query = 2131230781;
			
			public const int abc_searchview_description_search = 2131230782;
			
			public const int abc_searchview_description_submit = 2131230783;
			
			public const int abc_searchview_description_voice = 2131230784;
			
			public const int abc_shareactionprovider_share_with = 2131230785;
			
			public const int abc_shareactionprovider_share_with_application = 2131230786;
			
			public const int abc_toolbar_collapse_description = 2131230787;
			
			/// <summary>
			/// app_name sits in the list between abc_toolbar_collapse_description (2131230787) and
			/// appbar_scrolling_view_behavior (2131230801), yet its value is 2131230889. Always
			/// look up a string id by name, never by its position here.
			/// </summary>
			public const int app_name = 2131230889;
			
			/// <summary>
			/// appbar_scrolling_view_behavior (2131230801), bottom_sheet_behavior (2131230802) and
			/// character_counter_pattern (2131230803) continue the run that ends with the
			/// abc_font_family_ entries.
			/// </summary>
			public const int appbar_scrolling_view_behavior = 2131230801;
			
			public const int bottom_sheet_behavior = 2131230802;
			
			public const int businesshint = 2131230920;
			
			public const int character_counter_pattern = 2131230803;
			
			/// <summary>
			/// The com_facebook_ strings take the consecutive values 2131230748 to 2131230770 in
			/// list order. messenger_send_button_text, declared much later, holds 2131230747, just
			/// below this run.
			/// </summary>
			public const int com_facebook_device_auth_instructions = 2131230748;
			
			public const int com_facebook_image_download_unknown_error = 2131230749;
			
			public const int com_facebook_internet_permission_error_message = 2131230750;
			
			public const int com_facebook_internet_permission_error_title = 2131230751;
			
			public const int com_facebook_like_button_liked = 2131230752;
			
			public const int com_facebook_like_button_not_liked = 2131230753;
			
			public const int com_facebook_loading = 2131230754;
			
			public const int com_facebook_loginview_cancel_action = 2131230755;
			
			public const int com_facebook_loginview_log_in_button = 2131230756;
			
			public const int com_facebook_loginview_log_in_button_continue = 2131230757;
			
			public const int com_facebook_loginview_log_in_button_long = 2131230758;
			
			public const int com_facebook_loginview_log_out_action = 2131230759;
			
			public const int com_facebook_loginview_log_out_button = 2131230760;
			
			public const int com_facebook_loginview_logged_in_as = 2131230761;
			
			public const int com_facebook_loginview_logged_in_using_facebook = 2131230762;
			
			public const int com_facebook_send_button_text = 2131230763;
			
			public const int com_facebook_share_button_text = 2131230764;
			
			public const int com_facebook_smart_device_instructions = 2131230765;
			
			public const int com_facebook_smart_device_instructions_or = 2131230766;
			
			public const int com_facebook_smart_login_confirmation_cancel = 2131230767;
			
			public const int com_facebook_smart_login_confirmation_continue_as = 2131230768;
			
			public const int com_facebook_smart_login_confirmation_title = 2131230769;
			
			public const int com_facebook_tooltip_default = 2131230770;
			
			/// <summary>
			/// From this entry to the wear update text, the values climb by one per line,
			/// 2131230729 to 2131230742, with one exception: the unknown_issue entry, which is out
			/// of step. common_open_on_phone and the two sign-in button texts continue at
			/// 2131230743 to 2131230745, and fcm_fallback_notification_channel_label follows at
			/// 2131230746.
			/// </summary>
			public const int common_google_play_services_enable_button = 2131230729;
			
			public const int common_google_play_services_enable_text = 2131230730;
			
			public const int common_google_play_services_enable_title = 2131230731;
			
			public const int common_google_play_services_install_button = 2131230732;
			
			public const int common_google_play_services_install_text = 2131230733;
			
			public const int common_google_play_services_install_title = 2131230734;
			
			public const int common_google_play_services_notification_channel_name = 2131230735;
			
			public const int common_google_play_services_notification_ticker = 2131230736;
			
			/// <summary>
			/// At 2131230728, this value is lower than every other common_google_play_services_
			/// entry. It appears at this point in the list only because of its name.
			/// </summary>
			public const int common_google_play_services_unknown_issue = 2131230728;
			
			public const int common_google_play_services_unsupported_text = 2131230737;
			
			public const int common_google_play_services_update_button = 2131230738;
			
			public const int common_google_play_services_update_text = 2131230739;
			
			public const int common_google_play_services_update_title = 2131230740;
			
			public const int common_google_play_services_updating_text = 2131230741;
			
			public const int common_google_play_services_wear_update_text = 2131230742;
			
			public const int common_open_on_phone = 2131230743;
			
			public const int common_signin_button_text = 2131230744;
			
			public const int common_signin_button_text_long = 2131230745;
			
			public const int default_web_client_id = 2131230722;
			
			public const int desc_google_icon = 2131230928;
			
			public const int disconnect = 2131230927;
			
			public const int empty_tv_desc = 2131230892;
			
			public const int empty_tv_title = 2131230891;
			
			public const int facebook_app_id = 2131230929;
			
			public const int fcm_fallback_notification_channel_label = 2131230746;
			
			public const int firebase_database_url = 2131230723;
			
			/// <summary>
			/// gcm_defaultSenderId holds the smallest string id, 2131230720. The next values up,
			/// 2131230721 to 2131230727, belong in turn to google_app_id, default_web_client_id,
			/// firebase_database_url, google_api_key, google_crash_reporting_api_key,
			/// google_storage_bucket and project_id, which are spread through the list.
			/// </summary>
			public const int gcm_defaultSenderId = 2131230720;
			
			public const int google_api_key = 2131230724;
			
			public const int google_app_id = 2131230721;
			
			public const int google_crash_reporting_api_key = 2131230725;
			
			public const int google_storage_bucket = 2131230726;
			
			/// <summary>
			/// hello is 2131230888. The next four values, 2131230889 to 2131230892, go to app_name,
			/// newemailid, empty_tv_title and empty_tv_desc, though those names are scattered
			/// across the list.
			/// </summary>
			public const int hello = 2131230888;
			
			/// <summary>
			/// From here the hockeyapp_ strings form one unbroken run, one value per line. It
			/// starts at 2131230811 on this entry and ends at 2131230887 on
			/// hockeyapp_update_version_details_label, seventy-seven entries with list order and
			/// value order in agreement.
			/// </summary>
			public const int hockeyapp_crash_dialog_app_name_fallback = 2131230811;
			
			public const int hockeyapp_crash_dialog_message = 2131230812;
			
			public const int hockeyapp_crash_dialog_negative_button = 2131230813;
			
			public const int hockeyapp_crash_dialog_neutral_button = 2131230814;
			
			public const int hockeyapp_crash_dialog_positive_button = 2131230815;
			
			public const int hockeyapp_crash_dialog_title = 2131230816;
			
			public const int hockeyapp_dialog_error_message = 2131230817;
			
			public const int hockeyapp_dialog_error_title = 2131230818;
			
			public const int hockeyapp_dialog_negative_button = 2131230819;
			
			public const int hockeyapp_dialog_positive_button = 2131230820;
			
			public const int hockeyapp_download_failed_dialog_message = 2131230821;
			
			public const int hockeyapp_download_failed_dialog_negative_button = 2131230822;
			
			public const int hockeyapp_download_failed_dialog_positive_button = 2131230823;
			
			public const int hockeyapp_download_failed_dialog_title = 2131230824;
			
			public const int hockeyapp_error_no_network_message = 2131230825;
			
			public const int hockeyapp_expiry_info_text = 2131230826;
			
			public const int hockeyapp_expiry_info_title = 2131230827;
			
			public const int hockeyapp_feedback_attach_file = 2131230828;
			
			public const int hockeyapp_feedback_attach_picture = 2131230829;
			
			public const int hockeyapp_feedback_attachment_button_text = 2131230830;
			
			public const int hockeyapp_feedback_attachment_error = 2131230831;
			
			public const int hockeyapp_feedback_attachment_loading = 2131230832;
			
			public const int hockeyapp_feedback_email_hint = 2131230833;
			
			public const int hockeyapp_feedback_email_hint_required = 2131230834;
			
			public const int hockeyapp_feedback_failed_text = 2131230835;
			
			public const int hockeyapp_feedback_failed_title = 2131230836;
			
			public const int hockeyapp_feedback_fetching_feedback_text = 2131230837;
			
			public const int hockeyapp_feedback_generic_error = 2131230838;
			
			public const int hockeyapp_feedback_last_updated_text = 2131230839;
			
			public const int hockeyapp_feedback_max_attachments_allowed = 2131230840;
			
			public const int hockeyapp_feedback_message_hint = 2131230841;
			
			public const int hockeyapp_feedback_message_hint_required = 2131230842;
			
			public const int hockeyapp_feedback_name_hint = 2131230843;
			
			public const int hockeyapp_feedback_name_hint_required = 2131230844;
			
			public const int hockeyapp_feedback_refresh_button_text = 2131230845;
			
			public const int hockeyapp_feedback_response_button_text = 2131230846;
			
			public const int hockeyapp_feedback_select_file = 2131230847;
			
			public const int hockeyapp_feedback_select_picture = 2131230848;
			
			public const int hockeyapp_feedback_send_button_text = 2131230849;
			
			public const int hockeyapp_feedback_send_generic_error = 2131230850;
			
			public const int hockeyapp_feedback_send_network_error = 2131230851;
			
			public const int hockeyapp_feedback_sending_feedback_text = 2131230852;
			
			public const int hockeyapp_feedback_subject_hint = 2131230853;
			
			public const int hockeyapp_feedback_subject_hint_required = 2131230854;
			
			public const int hockeyapp_feedback_title = 2131230855;
			
			public const int hockeyapp_feedback_validate_email_empty = 2131230856;
			
			public const int hockeyapp_feedback_validate_email_error = 2131230857;
			
			public const int hockeyapp_feedback_validate_name_error = 2131230858;
			
			public const int hockeyapp_feedback_validate_subject_error = 2131230859;
			
			public const int hockeyapp_feedback_validate_text_error = 2131230860;
			
			public const int hockeyapp_login_email_hint = 2131230861;
			
			public const int hockeyapp_login_email_hint_required = 2131230862;
			
			public const int hockeyapp_login_headline_text = 2131230863;
			
			public const int hockeyapp_login_headline_text_email_only = 2131230864;
			
			public const int hockeyapp_login_login_button_text = 2131230865;
			
			public const int hockeyapp_login_missing_credentials_toast = 2131230866;
			
			public const int hockeyapp_login_password_hint = 2131230867;
			
			public const int hockeyapp_login_password_hint_required = 2131230868;
			
			public const int hockeyapp_paint_dialog_message = 2131230869;
			
			public const int hockeyapp_paint_dialog_negative_button = 2131230870;
			
			public const int hockeyapp_paint_dialog_neutral_button = 2131230871;
			
			public const int hockeyapp_paint_dialog_positive_button = 2131230872;
			
			public const int hockeyapp_paint_indicator_toast = 2131230873;
			
			public const int hockeyapp_paint_menu_clear = 2131230874;
			
			public const int hockeyapp_paint_menu_save = 2131230875;
			
			public const int hockeyapp_paint_menu_undo = 2131230876;
			
			public const int hockeyapp_permission_dialog_negative_button = 2131230877;
			
			public const int hockeyapp_permission_dialog_positive_button = 2131230878;
			
			public const int hockeyapp_permission_update_message = 2131230879;
			
			public const int hockeyapp_permission_update_title = 2131230880;
			
			public const int hockeyapp_update_button = 2131230881;
			
			public const int hockeyapp_update_dialog_message = 2131230882;
			
			public const int hockeyapp_update_dialog_negative_button = 2131230883;
			
			public const int hockeyapp_update_dialog_positive_button = 2131230884;
			
			public const int hockeyapp_update_dialog_title = 2131230885;
			
			public const int hockeyapp_update_mandatory_toast = 2131230886;
			
			public const int hockeyapp_update_version_details_label = 2131230887;
			
			public const int hockeyappid = 2131230918;
			
			public const int hockeyappsecret = 2131230919;
			
			/// <summary>
			/// The icon_ names are sorted, but their values are not. icon_add is 2131230905 while
			/// the next name, icon_alert, is 2131230894. The 25 icon_ entries exactly fill
			/// 2131230893, on icon_heart, to 2131230917, on icon_align.
			/// </summary>
			public const int icon_add = 2131230905;
			
			public const int icon_alert = 2131230894;
			
			public const int icon_alert_o = 2131230900;
			
			public const int icon_align = 2131230917;
			
			public const int icon_arrow = 2131230899;
			
			public const int icon_attach = 2131230909;
			
			public const int icon_bdaycake = 2131230906;
			
			public const int icon_calendar = 2131230903;
			
			public const int icon_comment = 2131230896;
			
			public const int icon_envelope = 2131230895;
			
			public const int icon_fb = 2131230907;
			
			public const int icon_film = 2131230902;
			
			public const int icon_filter = 2131230915;
			
			public const int icon_folder_o = 2131230912;
			
			public const int icon_folder_open = 2131230914;
			
			public const int icon_group = 2131230916;
			
			public const int icon_heart = 2131230893;
			
			public const int icon_inbox = 2131230904;
			
			public const int icon_navbar = 2131230911;
			
			public const int icon_pencil = 2131230910;
			
			public const int icon_pencil_o = 2131230913;
			
			public const int icon_refresh = 2131230901;
			
			public const int icon_send = 2131230908;
			
			public const int icon_settings = 2131230897;
			
			public const int icon_user = 2131230898;
			
			/// <summary>
			/// library_name is 2131230810, the value just below the first hockeyapp_ string.
			/// </summary>
			public const int library_name = 2131230810;
			
			public const int messenger_send_button_text = 2131230747;
			
			public const int newemailid = 2131230890;
			
			/// <summary>
			/// password_toggle_content_description and the four path_password_ entries take
			/// 2131230804 to 2131230808. status_bar_notification_info_overflow continues at
			/// 2131230809, so these six are consecutive in value but not next to each other in the
			/// list.
			/// </summary>
			public const int password_toggle_content_description = 2131230804;
			
			public const int path_password_eye = 2131230805;
			
			public const int path_password_eye_mask_strike_through = 2131230806;
			
			public const int path_password_eye_mask_visible = 2131230807;
			
			public const int path_password_strike_through = 2131230808;
			
			public const int play_services_error_fmt = 2131230925;
			
			/// <summary>
			/// privacy_description holds the largest string id, 2131230930. disconnect,
			/// desc_google_icon and facebook_app_id take 2131230927 to 2131230929, just below it.
			/// </summary>
			public const int privacy_description = 2131230930;
			
			public const int project_id = 2131230727;
			
			public const int search_menu_title = 2131230788;
			
			/// <summary>
			/// sign_out, 2131230926, ends a run that starts at businesshint (2131230920). The run
			/// passes through title_text, signed_in_fmt, signing_in and signed_out (2131230921 to
			/// 2131230924), with play_services_error_fmt at 2131230925.
			/// </summary>
			public const int sign_out = 2131230926;
			
			public const int signed_in_fmt = 2131230922;
			
			public const int signed_out = 2131230924;
			
			public const int signing_in = 2131230923;
			
			public const int status_bar_notification_info_overflow = 2131230809;
			
			/// <summary>
			/// title_text ends the list by name only. Its value, 2131230921, lies inside the upper
			/// part of the range, not at its end.
			/// </summary>
			public const int title_text = 2131230921;
			
			/// <summary>
			/// Runs at most once for String, on its first initialization, and makes the same
			/// resource id manager call as the other two classes.
			/// </summary>
			static String()
			{
				// If this call throws, String becomes unusable for the process, and each later
				// access throws a TypeInitializationException.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// Prevents instances from outside the class. Inside Resource, the simple name String
			/// means this nested class and not System.String, so code in that scope that needs the
			/// text type must write string or global::System.String.
			/// </summary>
			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591

[assembly: global::Android.Runtime.ResourceDesignerAttribute("Shared.Sydero.Android.Resource", IsApplication = true)]

namespace Shared.Sydero.Android {
    
    
    public partial class Resource {
        
        public partial class Dimension {
            
            // aapt resource value: 0x7f0b0000
            public const int notification_large_icon_height = 2131427328;
            
            // aapt resource value: 0x7f0b0001
            public const int notification_large_icon_width = 2131427329;
            
            static Dimension() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Dimension() {
            }
        }
        
        public partial class Menu {
            
            // aapt resource value: 0x7f0f0006
            public const int business_detail_menu = 2131689478;
            
        }
        
        public partial class Font {
            
            // aapt resource value: 0x7f100000
            public const int raleway_semibold = 2131755008;
            
            static Font() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Font() {
            }
        }
        
        public partial class Drawable {
            
            // aapt resource value: 0x7f020000
            public const int Document_chart_100px = 2130837504;
            
            // aapt resource value: 0x7f020001
            public const int Gmail = 2130837505;
            
            // aapt resource value: 0x7f020002
            public const int GoogleLogo = 2130837506;
            
            // aapt resource value: 0x7f020003
            public const int IcMenuCloseClearCancel = 2130837507;
            
            // aapt resource value: 0x7f020004
            public const int IcMenuSend = 2130837508;
            
            // aapt resource value: 0x7f020005
            public const int Outlook = 2130837509;
            
            // aapt resource value: 0x7f020006
            public const int Small_Google = 2130837510;
            
            // aapt resource value: 0x7f020007
            public const int Small_Outlook = 2130837511;
            
            // aapt resource value: 0x7f020008
            public const int bluedivider = 2130837512;
            
            // aapt resource value: 0x7f020009
            public const int call_icon = 2130837513;
            
            // aapt resource value: 0x7f02000a
            public const int card_card_default = 2130837514;
            
            // aapt resource value: 0x7f02000b
            public const int congrats_email = 2130837515;
            
            // aapt resource value: 0x7f02000c
            public const int creditgreen = 2130837516;
            
            // aapt resource value: 0x7f02000d
            public const int debitred = 2130837517;
            
            // aapt resource value: 0x7f02000e
            public const int defaultpic = 2130837518;
            
            // aapt resource value: 0x7f02000f
            public const int envelope = 2130837519;
            
            // aapt resource value: 0x7f020010
            public const int error_ = 2130837520;
            
            // aapt resource value: 0x7f020011
            public const int gmail = 2130837521;
            
            // aapt resource value: 0x7f020012
            public const int gmailIcon = 2130837522;
            
            // aapt resource value: 0x7f020013
            public const int gmailnew = 2130837523;
            
            // aapt resource value: 0x7f020014
            public const int gn_offers = 2130837524;
            
            // aapt resource value: 0x7f020015
            public const int gn_person = 2130837525;
            
            // aapt resource value: 0x7f020016
            public const int gn_placeholder = 2130837526;
            
            // aapt resource value: 0x7f020017
            public const int hotmailIcon = 2130837527;
            
            // aapt resource value: 0x7f020018
            public const int ic_account_circle_black_24dp_0 = 2130837528;
            
            // aapt resource value: 0x7f020019
            public const int ic_cloud_download_white_24dp = 2130837529;
            
            // aapt resource value: 0x7f02001a
            public const int ic_email_white_24dp = 2130837530;
            
            // aapt resource value: 0x7f02001b
            public const int ic_email_white_24dp_new = 2130837531;
            
            // aapt resource value: 0x7f02001c
            public const int ic_face_white = 2130837532;
            
            // aapt resource value: 0x7f02001d
            public const int ic_flag_black_24dp = 2130837533;
            
            // aapt resource value: 0x7f02001e
            public const int ic_notifications_active_black_24dp = 2130837534;
            
            // aapt resource value: 0x7f02001f
            public const int ic_rupee_box = 2130837535;
            
            // aapt resource value: 0x7f020020
            public const int ic_sms_green = 2130837536;
            
            // aapt resource value: 0x7f020021
            public const int ic_sms_green_new = 2130837537;
            
            // aapt resource value: 0x7f020022
            public const int ic_turned_in_not_black_24dp_1 = 2130837538;
            
            // aapt resource value: 0x7f020023
            public const int icon = 2130837539;
            
            // aapt resource value: 0x7f020024
            public const int icon_facebook = 2130837540;
            
            // aapt resource value: 0x7f020025
            public const int icon_instagram = 2130837541;
            
            // aapt resource value: 0x7f020026
            public const int icon_link = 2130837542;
            
            // aapt resource value: 0x7f020027
            public const int icon_twitter = 2130837543;
            
            // aapt resource value: 0x7f020028
            public const int icon_youtube = 2130837544;
            
            // aapt resource value: 0x7f020029
            public const int indicator_icon_notavailable = 2130837545;
            
            // aapt resource value: 0x7f02002a
            public const int invite_english = 2130837546;
            
            // aapt resource value: 0x7f02002b
            public const int invite_english_p = 2130837547;
            
            // aapt resource value: 0x7f02002c
            public const int invite_hindi = 2130837548;
            
            // aapt resource value: 0x7f02002d
            public const int invite_hindi_p = 2130837549;
            
            // aapt resource value: 0x7f02002e
            public const int logo = 2130837550;
            
            // aapt resource value: 0x7f02002f
            public const int lorvodor_icon = 2130837551;
            
            // aapt resource value: 0x7f020030
            public const int mail_icon = 2130837552;
            
            // aapt resource value: 0x7f020031
            public const int nopic = 2130837553;
            
            // aapt resource value: 0x7f020032
            public const int outlook = 2130837554;
            
            // aapt resource value: 0x7f020033
            public const int outlook_transparent = 2130837555;
            
            // aapt resource value: 0x7f020034
            public const int placeholder = 2130837556;
            
            // aapt resource value: 0x7f020035
            public const int sourceoftrust = 2130837557;
            
            // aapt resource value: 0x7f020036
            public const int status_1 = 2130837558;
            
            // aapt resource value: 0x7f020037
            public const int status_2 = 2130837559;
            
            // aapt resource value: 0x7f020038
            public const int status_3 = 2130837560;
            
            // aapt resource value: 0x7f020039
            public const int status_4 = 2130837561;
            
            // aapt resource value: 0x7f02003a
            public const int status_5 = 2130837562;
            
            // aapt resource value: 0x7f02003b
            public const int status_7 = 2130837563;
            
            // aapt resource value: 0x7f02003c
            public const int status_8 = 2130837564;
            
            // aapt resource value: 0x7f02003d
            public const int user_default = 2130837565;
            
            // aapt resource value: 0x7f02003e
            public const int wondermail = 2130837566;
            
            // aapt resource value: 0x7f02003f
            public const int wondermail_1 = 2130837567;
            
            static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Drawable() {
            }
        }
        
        public partial class Animation {
            
            // aapt resource value: 0x7f050000
            public const int down = 2131034112;
            
            // aapt resource value: 0x7f050001
            public const int down_from_top = 2131034113;
            
            // aapt resource value: 0x7f050002
            public const int enter_from_bottom = 2131034114;
            
            // aapt resource value: 0x7f050003
            public const int enter_from_top = 2131034115;
            
            // aapt resource value: 0x7f050004
            public const int fade_in = 2131034116;
            
            // aapt resource value: 0x7f050005
            public const int slide_down_fast = 2131034117;
            
            // aapt resource value: 0x7f050006
            public const int slide_in_left = 2131034118;
            
            // aapt resource value: 0x7f050007
            public const int slide_in_right = 2131034119;
            
            // aapt resource value: 0x7f050008
            public const int slide_out_left = 2131034120;
            
            // aapt resource value: 0x7f050009
            public const int slide_out_right = 2131034121;
            
            // aapt resource value: 0x7f05000a
            public const int slide_up_fast = 2131034122;
            
            // aapt resource value: 0x7f05000b
            public const int up = 2131034123;
            
            // aapt resource value: 0x7f05000c
            public const int up_from_bottom = 2131034124;
            
            static Animation() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Animation() {
            }
        }
        
        public partial class Id {
            
            // aapt resource value: 0x7f0d03ee
            public const int nav_accounts = 2131559406;
            
            // aapt resource value: 0x7f0d03ef
            public const int nav_contacts = 2131559407;
            
            // aapt resource value: 0x7f0d03f0
            public const int nav_explore = 2131559408;
            
            // aapt resource value: 0x7f0d03f1
            public const int nav_invite = 2131559409;
            
            // aapt resource value: 0x7f0d03f2
            public const int nav_inviteid = 2131559410;
            
            // aapt resource value: 0x7f0d03f3
            public const int nav_name = 2131559411;
            
            // aapt resource value: 0x7f0d03f4
            public const int nav_settings = 2131559412;
            
            
            // aapt resource value: 0x7f0d03e9
            public const int agrp_middle = 2131559401;
            
            // aapt resource value: 0x7f0d03ea
            public const int agrp_senior = 2131559402;
            
            // aapt resource value: 0x7f0d03eb
            public const int agrp_young = 2131559403;
            
            // aapt resource value: 0x7f0d03ec
            public const int gender_female = 2131559404;
            
            // aapt resource value: 0x7f0d03ed
            public const int gender_male = 2131559405;
            
            
            // aapt resource value: 0x7f0d0313
            public const int Account = 2131559187;
            
            // aapt resource value: 0x7f0d0314
            public const int Balance = 2131559188;
            
            // aapt resource value: 0x7f0d0315
            public const int BankName = 2131559189;
            
            // aapt resource value: 0x7f0d0316
            public const int Body_Mail = 2131559190;
            
            // aapt resource value: 0x7f0d0317
            public const int CardBalance = 2131559191;
            
            // aapt resource value: 0x7f0d0318
            public const int CardLogo = 2131559192;
            
            // aapt resource value: 0x7f0d0319
            public const int CardName = 2131559193;
            
            // aapt resource value: 0x7f0d031a
            public const int CardNo = 2131559194;
            
            // aapt resource value: 0x7f0d031b
            public const int Date_Date = 2131559195;
            
            // aapt resource value: 0x7f0d031c
            public const int Date_Day = 2131559196;
            
            // aapt resource value: 0x7f0d031d
            public const int Date_Month = 2131559197;
            
            // aapt resource value: 0x7f0d031e
            public const int DuesAmount = 2131559198;
            
            // aapt resource value: 0x7f0d031f
            public const int DuesDate = 2131559199;
            
            // aapt resource value: 0x7f0d0320
            public const int DuesLogo = 2131559200;
            
            // aapt resource value: 0x7f0d0321
            public const int DuesNumber = 2131559201;
            
            // aapt resource value: 0x7f0d0322
            public const int DuesProvider = 2131559202;
            
            // aapt resource value: 0x7f0d0323
            public const int Email = 2131559203;
            
            // aapt resource value: 0x7f0d0324
            public const int Icon_Bg = 2131559204;
            
            // aapt resource value: 0x7f0d0325
            public const int Logo = 2131559205;
            
            // aapt resource value: 0x7f0d0326
            public const int Name = 2131559206;
            
            // aapt resource value: 0x7f0d0327
            public const int OffersDate = 2131559207;
            
            // aapt resource value: 0x7f0d0328
            public const int OffersFrom = 2131559208;
            
            // aapt resource value: 0x7f0d0329
            public const int OffersLogo = 2131559209;
            
            // aapt resource value: 0x7f0d032a
            public const int OffersMessage = 2131559210;
            
            // aapt resource value: 0x7f0d032b
            public const int OrderContact = 2131559211;
            
            // aapt resource value: 0x7f0d032c
            public const int OrderLogo = 2131559212;
            
            // aapt resource value: 0x7f0d032d
            public const int OrderName = 2131559213;
            
            // aapt resource value: 0x7f0d032e
            public const int OrderNumber = 2131559214;
            
            // aapt resource value: 0x7f0d032f
            public const int SpecialTileCard_Account = 2131559215;
            
            // aapt resource value: 0x7f0d0330
            public const int SpecialTileCard_Amount = 2131559216;
            
            // aapt resource value: 0x7f0d0331
            public const int SpecialTileCard_Header = 2131559217;
            
            // aapt resource value: 0x7f0d0332
            public const int SpecialTileCard_Logo = 2131559218;
            
            // aapt resource value: 0x7f0d0333
            public const int SpecialTileDues_Account = 2131559219;
            
            // aapt resource value: 0x7f0d0334
            public const int SpecialTileDues_Header = 2131559220;
            
            // aapt resource value: 0x7f0d0335
            public const int SpecialTileDues_Logo = 2131559221;
            
            // aapt resource value: 0x7f0d0336
            public const int SpecialTileOrder_Account = 2131559222;
            
            // aapt resource value: 0x7f0d0337
            public const int SpecialTileOrder_Amount = 2131559223;
            
            // aapt resource value: 0x7f0d0338
            public const int SpecialTileOrder_Header = 2131559224;
            
            // aapt resource value: 0x7f0d0339
            public const int SpecialTileOrder_Logo = 2131559225;
            
            // aapt resource value: 0x7f0d033a
            public const int SpecialTileSmall_Account = 2131559226;
            
            // aapt resource value: 0x7f0d033b
            public const int SpecialTileSmall_Amount = 2131559227;
            
            // aapt resource value: 0x7f0d033c
            public const int SpecialTileSmall_Header = 2131559228;
            
            // aapt resource value: 0x7f0d033d
            public const int SpecialTileSmall_Logo = 2131559229;
            
            // aapt resource value: 0x7f0d033e
            public const int SpecialTile_Options = 2131559230;
            
            // aapt resource value: 0x7f0d033f
            public const int action_delete = 2131559231;
            
            // aapt resource value: 0x7f0d0340
            public const int action_forward = 2131559232;
            
            // aapt resource value: 0x7f0d0341
            public const int action_reply = 2131559233;
            
            // aapt resource value: 0x7f0d0342
            public const int action_replyall = 2131559234;
            
            // aapt resource value: 0x7f0d0343
            public const int attach_bt = 2131559235;
            
            // aapt resource value: 0x7f0d0344
            public const int attachment = 2131559236;
            
            // aapt resource value: 0x7f0d0345
            public const int b_icon = 2131559237;
            
            // aapt resource value: 0x7f0d0346
            public const int b_icon1 = 2131559238;
            
            // aapt resource value: 0x7f0d0347
            public const int b_icon2 = 2131559239;
            
            // aapt resource value: 0x7f0d0348
            public const int b_icon3 = 2131559240;
            
            // aapt resource value: 0x7f0d0349
            public const int b_label_layout = 2131559241;
            
            // aapt resource value: 0x7f0d034a
            public const int b_layout1 = 2131559242;
            
            // aapt resource value: 0x7f0d034b
            public const int b_layout2 = 2131559243;
            
            // aapt resource value: 0x7f0d034c
            public const int b_layout3 = 2131559244;
            
            // aapt resource value: 0x7f0d034d
            public const int b_parent_layout = 2131559245;
            
            // aapt resource value: 0x7f0d034e
            public const int b_subtitle = 2131559246;
            
            // aapt resource value: 0x7f0d034f
            public const int b_subtitle_layout = 2131559247;
            
            // aapt resource value: 0x7f0d0350
            public const int bottmosheet_attach_header = 2131559248;
            
            // aapt resource value: 0x7f0d0351
            public const int bottmsheet_header_text = 2131559249;
            
            // aapt resource value: 0x7f0d0352
            public const int bottmsheet_list = 2131559250;
            
            // aapt resource value: 0x7f0d0353
            public const int bottmsheet_list_sheet = 2131559251;
            
            // aapt resource value: 0x7f0d0354
            public const int bottomsheet = 2131559252;
            
            // aapt resource value: 0x7f0d0355
            public const int browser1 = 2131559253;
            
            // aapt resource value: 0x7f0d0356
            public const int buzz_list_item_options = 2131559254;
            
            // aapt resource value: 0x7f0d0357
            public const int cardViewCustomerCard = 2131559255;
            
            // aapt resource value: 0x7f0d0358
            public const int cardView_action = 2131559256;
            
            // aapt resource value: 0x7f0d0359
            public const int cardlayout_addaccount = 2131559257;
            
            // aapt resource value: 0x7f0d035a
            public const int cardlink_button = 2131559258;
            
            // aapt resource value: 0x7f0d035b
            public const int cardtitle = 2131559259;
            
            // aapt resource value: 0x7f0d035c
            public const int cardview_button = 2131559260;
            
            // aapt resource value: 0x7f0d035d
            public const int carouselGmail = 2131559261;
            
            // aapt resource value: 0x7f0d035e
            public const int carouselOutlook = 2131559262;
            
            // aapt resource value: 0x7f0d035f
            public const int collpasingToolbar = 2131559263;
            
            // aapt resource value: 0x7f0d0360
            public const int color_view = 2131559264;
            
            // aapt resource value: 0x7f0d0361
            public const int colorview = 2131559265;
            
            // aapt resource value: 0x7f0d0362
            public const int contact_body = 2131559266;
            
            // aapt resource value: 0x7f0d0363
            public const int contact_date = 2131559267;
            
            // aapt resource value: 0x7f0d0364
            public const int contact_frame = 2131559268;
            
            // aapt resource value: 0x7f0d0365
            public const int contact_iconT = 2131559269;
            
            // aapt resource value: 0x7f0d0366
            public const int contact_image = 2131559270;
            
            // aapt resource value: 0x7f0d0367
            public const int contact_name = 2131559271;
            
            // aapt resource value: 0x7f0d0368
            public const int cta = 2131559272;
            
            // aapt resource value: 0x7f0d0369
            public const int ctarec = 2131559273;
            
            // aapt resource value: 0x7f0d036a
            public const int cvAction = 2131559274;
            
            // aapt resource value: 0x7f0d036b
            public const int cv_heading = 2131559275;
            
            // aapt resource value: 0x7f0d036c
            public const int delete = 2131559276;
            
            // aapt resource value: 0x7f0d036d
            public const int diag_btn_tv = 2131559277;
            
            // aapt resource value: 0x7f0d036e
            public const int diag_fb_tv = 2131559278;
            
            // aapt resource value: 0x7f0d036f
            public const int diag_others_tv = 2131559279;
            
            // aapt resource value: 0x7f0d0370
            public const int diag_sms_tv = 2131559280;
            
            // aapt resource value: 0x7f0d0371
            public const int diag_wdmail_tv = 2131559281;
            
            // aapt resource value: 0x7f0d0372
            public const int diag_whatsapp_tv = 2131559282;
            
            // aapt resource value: 0x7f0d0373
            public const int editText_Reply = 2131559283;
            
            // aapt resource value: 0x7f0d0374
            public const int fragment_my_bank = 2131559284;
            
            // aapt resource value: 0x7f0d0375
            public const int fragment_my_card = 2131559285;
            
            // aapt resource value: 0x7f0d0376
            public const int fragment_my_dues = 2131559286;
            
            // aapt resource value: 0x7f0d0377
            public const int fragment_my_flight = 2131559287;
            
            // aapt resource value: 0x7f0d0378
            public const int fragment_my_order = 2131559288;
            
            // aapt resource value: 0x7f0d0379
            public const int fragment_my_personal_personal = 2131559289;
            
            // aapt resource value: 0x7f0d037a
            public const int fragment_my_train = 2131559290;
            
            // aapt resource value: 0x7f0d037b
            public const int generic_bottom = 2131559291;
            
            // aapt resource value: 0x7f0d037c
            public const int generic_center = 2131559292;
            
            // aapt resource value: 0x7f0d037d
            public const int generic_left = 2131559293;
            
            // aapt resource value: 0x7f0d037e
            public const int generic_right = 2131559294;
            
            // aapt resource value: 0x7f0d037f
            public const int generic_top = 2131559295;
            
            // aapt resource value: 0x7f0d0380
            public const int gmail_add = 2131559296;
            
            // aapt resource value: 0x7f0d0381
            public const int header_add = 2131559297;
            
            // aapt resource value: 0x7f0d0382
            public const int header_title = 2131559298;
            
            // aapt resource value: 0x7f0d0383
            public const int home_compose = 2131559299;
            
            // aapt resource value: 0x7f0d0384
            public const int home_header = 2131559300;
            
            // aapt resource value: 0x7f0d0385
            public const int home_inbox = 2131559301;
            
            // aapt resource value: 0x7f0d0386
            public const int home_location = 2131559302;
            
            // aapt resource value: 0x7f0d0387
            public const int home_outbox = 2131559303;
            
            // aapt resource value: 0x7f0d0388
            public const int home_search = 2131559304;
            
            // aapt resource value: 0x7f0d0389
            public const int home_sent = 2131559305;
            
            // aapt resource value: 0x7f0d038a
            public const int home_summary = 2131559306;
            
            // aapt resource value: 0x7f0d038b
            public const int home_viewall = 2131559307;
            
            // aapt resource value: 0x7f0d038c
            public const int icon_text = 2131559308;
            
            // aapt resource value: 0x7f0d038d
            public const int imgUser = 2131559309;
            
            // aapt resource value: 0x7f0d038e
            public const int input_confirmpass = 2131559310;
            
            // aapt resource value: 0x7f0d038f
            public const int input_container_confirmpass = 2131559311;
            
            // aapt resource value: 0x7f0d0390
            public const int input_container_pass = 2131559312;
            
            // aapt resource value: 0x7f0d0391
            public const int input_login_email = 2131559313;
            
            // aapt resource value: 0x7f0d0392
            public const int input_login_name = 2131559314;
            
            // aapt resource value: 0x7f0d0393
            public const int input_login_pass = 2131559315;
            
            // aapt resource value: 0x7f0d0394
            public const int input_pass = 2131559316;
            
            // aapt resource value: 0x7f0d0395
            public const int item_layout = 2131559317;
            
            // aapt resource value: 0x7f0d0396
            public const int layoutContent = 2131559318;
            
            // aapt resource value: 0x7f0d0397
            public const int layout_Balance = 2131559319;
            
            // aapt resource value: 0x7f0d0398
            public const int layout_login_email = 2131559320;
            
            // aapt resource value: 0x7f0d0399
            public const int layout_login_name = 2131559321;
            
            // aapt resource value: 0x7f0d039a
            public const int layout_login_pass = 2131559322;
            
            // aapt resource value: 0x7f0d039b
            public const int lbl_id = 2131559323;
            
            // aapt resource value: 0x7f0d039c
            public const int lbl_msg = 2131559324;
            
            // aapt resource value: 0x7f0d039d
            public const int lbl_title = 2131559325;
            
            // aapt resource value: 0x7f0d039e
            public const int links_empty = 2131559326;
            
            // aapt resource value: 0x7f0d039f
            public const int list_links = 2131559327;
            
            // aapt resource value: 0x7f0d03a0
            public const int list_suggestions = 2131559328;
            
            // aapt resource value: 0x7f0d03a1
            public const int listview_attachments = 2131559329;
            
            // aapt resource value: 0x7f0d03a2
            public const int ll_social = 2131559330;
            
            // aapt resource value: 0x7f0d03a3
            public const int loading_bar = 2131559331;
            
            // aapt resource value: 0x7f0d03a4
            public const int mGTitle = 2131559332;
            
            // aapt resource value: 0x7f0d03a5
            public const int mail_detail_content = 2131559333;
            
            // aapt resource value: 0x7f0d03a6
            public const int mail_detail_web = 2131559334;
            
            // aapt resource value: 0x7f0d03a7
            public const int maildetail_content_action_layout = 2131559335;
            
            // aapt resource value: 0x7f0d03a8
            public const int maildetaildelete = 2131559336;
            
            // aapt resource value: 0x7f0d03a9
            public const int maildetailforward = 2131559337;
            
            // aapt resource value: 0x7f0d03aa
            public const int maildetailreplayall = 2131559338;
            
            // aapt resource value: 0x7f0d03ab
            public const int maildetailreply = 2131559339;
            
            // aapt resource value: 0x7f0d03ac
            public const int menu_call = 2131559340;
            
            // aapt resource value: 0x7f0d03ad
            public const int menu_email = 2131559341;
            
            // aapt resource value: 0x7f0d03ae
            public const int menu_location = 2131559342;
            
            // aapt resource value: 0x7f0d03af
            public const int message_type = 2131559343;
            
            // aapt resource value: 0x7f0d03b0
            public const int my_personal_list = 2131559344;
            
            // aapt resource value: 0x7f0d03b1
            public const int option = 2131559345;
            
            // aapt resource value: 0x7f0d03b2
            public const int outlook_add = 2131559346;
            
            // aapt resource value: 0x7f0d03b3
            public const int progressbar_login = 2131559347;
            
            // aapt resource value: 0x7f0d03b4
            public const int recyclerView1 = 2131559348;
            
            // aapt resource value: 0x7f0d03b5
            public const int rvText = 2131559349;
            
            // aapt resource value: 0x7f0d03b6
            public const int s_action = 2131559350;
            
            // aapt resource value: 0x7f0d03b7
            public const int s_icon = 2131559351;
            
            // aapt resource value: 0x7f0d03b8
            public const int s_name = 2131559352;
            
            // aapt resource value: 0x7f0d03b9
            public const int s_progress = 2131559353;
            
            // aapt resource value: 0x7f0d03ba
            public const int s_size = 2131559354;
            
            // aapt resource value: 0x7f0d03bb
            public const int s_stop = 2131559355;
            
            // aapt resource value: 0x7f0d03bc
            public const int search_text = 2131559356;
            
            // aapt resource value: 0x7f0d03bd
            public const int season_amount = 2131559357;
            
            // aapt resource value: 0x7f0d03be
            public const int season_date = 2131559358;
            
            // aapt resource value: 0x7f0d03bf
            public const int season_day = 2131559359;
            
            // aapt resource value: 0x7f0d03c0
            public const int season_duedate = 2131559360;
            
            // aapt resource value: 0x7f0d03c1
            public const int season_month = 2131559361;
            
            // aapt resource value: 0x7f0d03c2
            public const int settings_value = 2131559362;
            
            // aapt resource value: 0x7f0d03c3
            public const int sliding_tabs = 2131559363;
            
            // aapt resource value: 0x7f0d03c4
            public const int smallcard_content = 2131559364;
            
            // aapt resource value: 0x7f0d03c5
            public const int smallcard_footer = 2131559365;
            
            // aapt resource value: 0x7f0d03c6
            public const int smallcard_footer_title = 2131559366;
            
            // aapt resource value: 0x7f0d03c7
            public const int smallcard_header = 2131559367;
            
            // aapt resource value: 0x7f0d03c8
            public const int swipeContainer = 2131559368;
            
            // aapt resource value: 0x7f0d03c9
            public const int textExt_add_acc = 2131559369;
            
            // aapt resource value: 0x7f0d03ca
            public const int text_login_email = 2131559370;
            
            // aapt resource value: 0x7f0d03cb
            public const int text_login_name = 2131559371;
            
            // aapt resource value: 0x7f0d03cc
            public const int text_login_pass = 2131559372;
            
            // aapt resource value: 0x7f0d03cd
            public const int text_quoted = 2131559373;
            
            // aapt resource value: 0x7f0d03ce
            public const int textview_button = 2131559374;
            
            // aapt resource value: 0x7f0d03cf
            public const int textview_container = 2131559375;
            
            // aapt resource value: 0x7f0d03d0
            public const int textview_name = 2131559376;
            
            // aapt resource value: 0x7f0d03d1
            public const int textview_pin = 2131559377;
            
            // aapt resource value: 0x7f0d03d2
            public const int textview_pin_tip = 2131559378;
            
            // aapt resource value: 0x7f0d03d3
            public const int travelboard = 2131559379;
            
            // aapt resource value: 0x7f0d03d4
            public const int travelpnr = 2131559380;
            
            // aapt resource value: 0x7f0d03d5
            public const int travelroute = 2131559381;
            
            // aapt resource value: 0x7f0d03d6
            public const int travelvehicle = 2131559382;
            
            // aapt resource value: 0x7f0d03d7
            public const int tvAction = 2131559383;
            
            // aapt resource value: 0x7f0d03d8
            public const int tv_desc = 2131559384;
            
            // aapt resource value: 0x7f0d03d9
            public const int tv_title = 2131559385;
            
            // aapt resource value: 0x7f0d03da
            public const int tv_titleAPP = 2131559386;
            
            // aapt resource value: 0x7f0d03db
            public const int txtBalance = 2131559387;
            
            // aapt resource value: 0x7f0d03dc
            public const int txtBalanceDate = 2131559388;
            
            // aapt resource value: 0x7f0d03dd
            public const int txt_loading = 2131559389;
            
            // aapt resource value: 0x7f0d03de
            public const int txtclose = 2131559390;
            
            // aapt resource value: 0x7f0d03df
            public const int txtdate = 2131559391;
            
            // aapt resource value: 0x7f0d03e0
            public const int txtname = 2131559392;
            
            // aapt resource value: 0x7f0d03e1
            public const int txtname1 = 2131559393;
            
            // aapt resource value: 0x7f0d03e2
            public const int txtname2 = 2131559394;
            
            // aapt resource value: 0x7f0d03e3
            public const int txtname3 = 2131559395;
            
            // aapt resource value: 0x7f0d03e4
            public const int view_dv = 2131559396;
            
            // aapt resource value: 0x7f0d03e5
            public const int view_fb = 2131559397;
            
            // aapt resource value: 0x7f0d03e6
            public const int view_others = 2131559398;
            
            // aapt resource value: 0x7f0d03e7
            public const int view_sms = 2131559399;
            
            // aapt resource value: 0x7f0d03e8
            public const int view_wa = 2131559400;
            
            
            // aapt resource value: 0x7f0d02c8
            public const int action_confirm = 2131559112;
            
            // aapt resource value: 0x7f0d02c9
            public const int actionbar = 2131559113;
            
            // aapt resource value: 0x7f0d02ca
            public const int alertImage = 2131559114;
            
            // aapt resource value: 0x7f0d02cb
            public const int alertMessage = 2131559115;
            
            // aapt resource value: 0x7f0d02cc
            public const int bglayout = 2131559116;
            
            // aapt resource value: 0x7f0d02cd
            public const int btn_Cancel = 2131559117;
            
            // aapt resource value: 0x7f0d02ce
            public const int buttonClose = 2131559118;
            
            // aapt resource value: 0x7f0d02cf
            public const int buttonLink = 2131559119;
            
            // aapt resource value: 0x7f0d02d0
            public const int button_action = 2131559120;
            
            // aapt resource value: 0x7f0d02d1
            public const int button_layout = 2131559121;
            
            // aapt resource value: 0x7f0d02d2
            public const int check_ask = 2131559122;
            
            // aapt resource value: 0x7f0d02d3
            public const int close = 2131559123;
            
            // aapt resource value: 0x7f0d02d4
            public const int context_close = 2131559124;
            
            // aapt resource value: 0x7f0d02d5
            public const int desc_text = 2131559125;
            
            // aapt resource value: 0x7f0d02d6
            public const int detail = 2131559126;
            
            // aapt resource value: 0x7f0d02d7
            public const int dialogue_clean_action_close = 2131559127;
            
            // aapt resource value: 0x7f0d02d8
            public const int dialogue_clean_desc = 2131559128;
            
            // aapt resource value: 0x7f0d02d9
            public const int dialogue_clean_title = 2131559129;
            
            // aapt resource value: 0x7f0d02da
            public const int dialogue_title = 2131559130;
            
            // aapt resource value: 0x7f0d02db
            public const int dialogue_title_action_close = 2131559131;
            
            // aapt resource value: 0x7f0d02dc
            public const int dialogue_title_logo = 2131559132;
            
            // aapt resource value: 0x7f0d02dd
            public const int from = 2131559133;
            
            // aapt resource value: 0x7f0d02de
            public const int heading_tv = 2131559134;
            
            // aapt resource value: 0x7f0d02df
            public const int hotmail_llayout = 2131559135;
            
            // aapt resource value: 0x7f0d02e0
            public const int icona = 2131559136;
            
            // aapt resource value: 0x7f0d02e1
            public const int image_view = 2131559137;
            
            // aapt resource value: 0x7f0d02e2
            public const int image_view_frame = 2131559138;
            
            // aapt resource value: 0x7f0d02e3
            public const int imagelogo = 2131559139;
            
            // aapt resource value: 0x7f0d02e4
            public const int imageview = 2131559140;
            
            // aapt resource value: 0x7f0d02e5
            public const int img1 = 2131559141;
            
            // aapt resource value: 0x7f0d02e6
            public const int imgWOOWalletLogo = 2131559142;
            
            // aapt resource value: 0x7f0d02e7
            public const int img_init_popup = 2131559143;
            
            // aapt resource value: 0x7f0d02e8
            public const int item_cancel = 2131559144;
            
            // aapt resource value: 0x7f0d02e9
            public const int item_image = 2131559145;
            
            // aapt resource value: 0x7f0d02ea
            public const int item_ok = 2131559146;
            
            // aapt resource value: 0x7f0d02eb
            public const int item_sent = 2131559147;
            
            // aapt resource value: 0x7f0d02ec
            public const int item_subject = 2131559148;
            
            // aapt resource value: 0x7f0d02ed
            public const int layout_root = 2131559149;
            
            // aapt resource value: 0x7f0d02ee
            public const int linearLayout = 2131559150;
            
            // aapt resource value: 0x7f0d02ef
            public const int list_sms = 2131559151;
            
            // aapt resource value: 0x7f0d02f0
            public const int load_view = 2131559152;
            
            // aapt resource value: 0x7f0d02f1
            public const int logoImg = 2131559153;
            
            // aapt resource value: 0x7f0d02f2
            public const int logo_iv = 2131559154;
            
            // aapt resource value: 0x7f0d02f3
            public const int pb_3 = 2131559155;
            
            // aapt resource value: 0x7f0d02f4
            public const int progressBar = 2131559156;
            
            // aapt resource value: 0x7f0d02f5
            public const int splash_actionbar = 2131559157;
            
            // aapt resource value: 0x7f0d02f6
            public const int splash_logo = 2131559158;
            
            // aapt resource value: 0x7f0d02f7
            public const int splash_subtitle = 2131559159;
            
            // aapt resource value: 0x7f0d02f8
            public const int splash_title = 2131559160;
            
            // aapt resource value: 0x7f0d02f9
            public const int status_btn = 2131559161;
            
            // aapt resource value: 0x7f0d02fa
            public const int status_tv = 2131559162;
            
            // aapt resource value: 0x7f0d02fb
            public const int text_email_name = 2131559163;
            
            // aapt resource value: 0x7f0d02fc
            public const int textview = 2131559164;
            
            // aapt resource value: 0x7f0d02fd
            public const int textview_action = 2131559165;
            
            // aapt resource value: 0x7f0d02fe
            public const int textview_action_cancel = 2131559166;
            
            // aapt resource value: 0x7f0d02ff
            public const int textview_description = 2131559167;
            
            // aapt resource value: 0x7f0d0300
            public const int textview_icon = 2131559168;
            
            // aapt resource value: 0x7f0d0301
            public const int textview_subtitle = 2131559169;
            
            // aapt resource value: 0x7f0d0302
            public const int textview_title = 2131559170;
            
            // aapt resource value: 0x7f0d0303
            public const int tok = 2131559171;
            
            // aapt resource value: 0x7f0d0304
            public const int ts = 2131559172;
            
            // aapt resource value: 0x7f0d0305
            public const int tt = 2131559173;
            
            // aapt resource value: 0x7f0d0306
            public const int tvDescription = 2131559174;
            
            // aapt resource value: 0x7f0d0307
            public const int tvSet = 2131559175;
            
            // aapt resource value: 0x7f0d0308
            public const int tvStartAction = 2131559176;
            
            // aapt resource value: 0x7f0d0309
            public const int tvSubTitle = 2131559177;
            
            // aapt resource value: 0x7f0d030a
            public const int tvTitle = 2131559178;
            
            // aapt resource value: 0x7f0d030b
            public const int tv_init_cancel = 2131559179;
            
            // aapt resource value: 0x7f0d030c
            public const int tv_init_enter = 2131559180;
            
            // aapt resource value: 0x7f0d030d
            public const int txt_header = 2131559181;
            
            // aapt resource value: 0x7f0d030e
            public const int viewpager = 2131559182;
            
            // aapt resource value: 0x7f0d030f
            public const int webOne = 2131559183;
            
            // aapt resource value: 0x7f0d0310
            public const int wifibypassText = 2131559184;
            
            // aapt resource value: 0x7f0d0311
            public const int zodiacImg = 2131559185;
            
            // aapt resource value: 0x7f0d0312
            public const int zodiacName = 2131559186;
        }
        
        public partial class Layout {
            
            // aapt resource value: 0x7f040128
            public const int Act_OutlookVerify = 2130968872;
            
            // aapt resource value: 0x7f040129
            public const int BusinessMail_Fragment = 2130968873;
            
            // aapt resource value: 0x7f04012a
            public const int BusinessView = 2130968874;
            
            // aapt resource value: 0x7f04012b
            public const int BusinessView_home = 2130968875;
            
            // aapt resource value: 0x7f04012c
            public const int Business_SMS_Fragment = 2130968876;
            
            // aapt resource value: 0x7f04012d
            public const int Chart_Content_CustomView = 2130968877;
            
            // aapt resource value: 0x7f04012e
            public const int Child_RecycleView = 2130968878;
            
            // aapt resource value: 0x7f04012f
            public const int CustomDialog_Edit = 2130968879;
            
            // aapt resource value: 0x7f040130
            public const int CustomDialog_Edit_WebPin = 2130968880;
            
            // aapt resource value: 0x7f040131
            public const int EmptyView = 2130968881;
            
            // aapt resource value: 0x7f040132
            public const int Fragment_BusinessInbox = 2130968882;
            
            // aapt resource value: 0x7f040133
            public const int Fragment_DetailMail = 2130968883;
            
            // aapt resource value: 0x7f040134
            public const int Layout_AccountsHome = 2130968884;
            
            // aapt resource value: 0x7f040135
            public const int MySMSCardBank = 2130968885;
            
            // aapt resource value: 0x7f040136
            public const int MySMSCardCredit = 2130968886;
            
            // aapt resource value: 0x7f040137
            public const int MySMSCardDues = 2130968887;
            
            // aapt resource value: 0x7f040138
            public const int MySMSCardFlight = 2130968888;
            
            // aapt resource value: 0x7f040139
            public const int MySMSCardOffers = 2130968889;
            
            // aapt resource value: 0x7f04013a
            public const int MySMSCardOrderDelivery = 2130968890;
            
            // aapt resource value: 0x7f04013b
            public const int MySMSCardTrain = 2130968891;
            
            // aapt resource value: 0x7f04013c
            public const int MySMSList = 2130968892;
            
            // aapt resource value: 0x7f04013d
            public const int PersonalItemGrid = 2130968893;
            
            // aapt resource value: 0x7f04013e
            public const int PersonalItemList = 2130968894;
            
            // aapt resource value: 0x7f04013f
            public const int TextView = 2130968895;
            
            // aapt resource value: 0x7f040140
            public const int UserSwitcher = 2130968896;
            
            // aapt resource value: 0x7f040141
            public const int activity_mails = 2130968897;
            
            // aapt resource value: 0x7f040142
            public const int activity_personal_sms = 2130968898;
            
            // aapt resource value: 0x7f040143
            public const int analyticsfrag = 2130968899;
            
            // aapt resource value: 0x7f040144
            public const int business_detail_layout = 2130968900;
            
            // aapt resource value: 0x7f040145
            public const int businessview = 2130968901;
            
            // aapt resource value: 0x7f040146
            public const int emptyimageview_layout = 2130968902;
            
            // aapt resource value: 0x7f040147
            public const int fragment_mail_detail = 2130968903;
            
            // aapt resource value: 0x7f040148
            public const int fragment_maildetailview = 2130968904;
            
            // aapt resource value: 0x7f040149
            public const int fragment_searchmail = 2130968905;
            
            // aapt resource value: 0x7f04014a
            public const int fragment_sentlocal = 2130968906;
            
            // aapt resource value: 0x7f04014b
            public const int layout_add_account = 2130968907;
            
            // aapt resource value: 0x7f04014c
            public const int layout_myservices_personal = 2130968908;
            
            // aapt resource value: 0x7f04014d
            public const int loading_view = 2130968909;
            
            // aapt resource value: 0x7f04014e
            public const int mail_fragment = 2130968910;
            
            // aapt resource value: 0x7f04014f
            public const int message_inbox_item = 2130968911;
            
            // aapt resource value: 0x7f040150
            public const int newmesssage_inbox_item = 2130968912;
            
            // aapt resource value: 0x7f040151
            public const int personal_messages_fragment = 2130968913;
            
            // aapt resource value: 0x7f040152
            public const int popup_img = 2130968914;
            
            // aapt resource value: 0x7f040153
            public const int popup_refer = 2130968915;
            
            // aapt resource value: 0x7f040154
            public const int popup_share_id = 2130968916;
            
            // aapt resource value: 0x7f040155
            public const int popup_timg = 2130968917;
            
            // aapt resource value: 0x7f040156
            public const int popup_web = 2130968918;
            
            // aapt resource value: 0x7f040157
            public const int sent_attachment_item = 2130968919;
            
            // aapt resource value: 0x7f040158
            public const int sent_local_item = 2130968920;
            
            
            // aapt resource value: 0x7f0400ff
            public const int Layout_Business_CTA = 2130968831;
            
            // aapt resource value: 0x7f040100
            public const int Popup_BusinessSms = 2130968832;
            
            // aapt resource value: 0x7f040101
            public const int Popup_ContactInfo = 2130968833;
            
            // aapt resource value: 0x7f040102
            public const int Popup_Context = 2130968834;
            
            // aapt resource value: 0x7f040103
            public const int PostDialog1 = 2130968835;
            
            // aapt resource value: 0x7f040104
            public const int PostDialog2 = 2130968836;
            
            // aapt resource value: 0x7f040105
            public const int PostDialog3 = 2130968837;
            
            // aapt resource value: 0x7f040106
            public const int PostDialog4 = 2130968838;
            
            // aapt resource value: 0x7f040107
            public const int Splash_Retry = 2130968839;
            
            // aapt resource value: 0x7f040108
            public const int StatementItem = 2130968840;
            
            // aapt resource value: 0x7f040109
            public const int business_line = 2130968841;
            
            // aapt resource value: 0x7f04010a
            public const int business_line_chip = 2130968842;
            
            // aapt resource value: 0x7f04010b
            public const int business_line_sms = 2130968843;
            
            // aapt resource value: 0x7f04010c
            public const int business_section = 2130968844;
            
            // aapt resource value: 0x7f04010d
            public const int dialog_info = 2130968845;
            
            // aapt resource value: 0x7f04010e
            public const int dialog_initsplash_gmail = 2130968846;
            
            // aapt resource value: 0x7f04010f
            public const int dialog_initsplash_outlook = 2130968847;
            
            // aapt resource value: 0x7f040110
            public const int dialog_tc = 2130968848;
            
            // aapt resource value: 0x7f040111
            public const int dialog_update = 2130968849;
            
            // aapt resource value: 0x7f040112
            public const int init_dialog_email = 2130968850;
            
            // aapt resource value: 0x7f040113
            public const int init_login = 2130968851;
            
            // aapt resource value: 0x7f040114
            public const int lay_line_contactsend = 2130968852;
            
            // aapt resource value: 0x7f040115
            public const int lay_line_contactshare = 2130968853;
            
            // aapt resource value: 0x7f040116
            public const int lay_line_context_image = 2130968854;
            
            // aapt resource value: 0x7f040117
            public const int lay_line_context_menu = 2130968855;
            
            // aapt resource value: 0x7f040118
            public const int lay_part_status = 2130968856;
            
            // aapt resource value: 0x7f040119
            public const int lay_part_status_empty = 2130968857;
            
            // aapt resource value: 0x7f04011a
            public const int layout_ask_sms_dialog = 2130968858;
            
            // aapt resource value: 0x7f04011b
            public const int layout_init_splash_sms = 2130968859;
            
            // aapt resource value: 0x7f04011c
            public const int layout_loading_spinner = 2130968860;
            
            // aapt resource value: 0x7f04011d
            public const int layout_loadingdialog = 2130968861;
            
            // aapt resource value: 0x7f04011e
            public const int layout_sms_dialog_community = 2130968862;
            
            // aapt resource value: 0x7f04011f
            public const int rClinks = 2130968863;
            
            // aapt resource value: 0x7f040120
            public const int rSendIcons = 2130968864;
            
            // aapt resource value: 0x7f040121
            public const int senddialog = 2130968865;
            
            // aapt resource value: 0x7f040122
            public const int splash_init = 2130968866;
            
            // aapt resource value: 0x7f040123
            public const int splash_status = 2130968867;
            
            // aapt resource value: 0x7f040124
            public const int splashdialog = 2130968868;
            
            // aapt resource value: 0x7f040125
            public const int toastdialog = 2130968869;
            
            // aapt resource value: 0x7f040126
            public const int zodiacsrow = 2130968870;
            
            // aapt resource value: 0x7f040127
            public const int zodiacsrowAlt = 2130968871;
        }
        
        public partial class Color {
            
            // aapt resource value: 0x7f0c0000
            public const int colorPrimary = 2131492864;
            
            // aapt resource value: 0x7f0c0001
            public const int colorPrimaryDark = 2131492865;
            
            // aapt resource value: 0x7f0c0002
            public const int whiteBackground = 2131492866;
            
            // aapt resource value: 0x7f0c0003
            public const int white_pink = 2131492867;
            
            static Color() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Color() {
            }
        }
        
        public partial class Style {
            
            // aapt resource value: 0x7f0e0019
            public const int Custom_Dialog = 2131623961;
            
            // aapt resource value: 0x7f0e001a
            public const int DialogSlideAnim = 2131623962;
            
            // aapt resource value: 0x7f0e001b
            public const int MyPopupMenu = 2131623963;
            
            // aapt resource value: 0x7f0e001c
            public const int TextAppearance_AppCompat_Small = 2131623964;
            
            
            // aapt resource value: 0x7f0e0000
            public const int AppTheme_Alert = 2131623936;
            
            // aapt resource value: 0x7f0e0001
            public const int ContextAnimation = 2131623937;
            
            // aapt resource value: 0x7f0e0002
            public const int CustomFullscreenDialog = 2131623938;
            
            // aapt resource value: 0x7f0e0003
            public const int CustomSplashDialog_FullScreen = 2131623939;
            
            // aapt resource value: 0x7f0e0004
            public const int DialogAnimation = 2131623940;
            
            // aapt resource value: 0x7f0e0005
            public const int DialogDisplayTheme = 2131623941;
            
            // aapt resource value: 0x7f0e0006
            public const int DialogInfoAnimation = 2131623942;
            
            // aapt resource value: 0x7f0e0007
            public const int DialogTheme = 2131623943;
            
            // aapt resource value: 0x7f0e0008
            public const int DialogTheme1 = 2131623944;
            
            // aapt resource value: 0x7f0e0009
            public const int DialogTheme_NoActionBar = 2131623945;
            
            // aapt resource value: 0x7f0e000a
            public const int FullHeightDialog = 2131623946;
            
            // aapt resource value: 0x7f0e000b
            public const int NoBackgroundDialog = 2131623947;
            
            // aapt resource value: 0x7f0e000c
            public const int PauseDialogAnimation = 2131623948;
            
            // aapt resource value: 0x7f0e000d
            public const int PopupAnimation = 2131623949;
            
            // aapt resource value: 0x7f0e000e
            public const int RalewayAll = 2131623950;
            
            // aapt resource value: 0x7f0e000f
            public const int SplashDialogTheme = 2131623951;
            
            // aapt resource value: 0x7f0e0010
            public const int Text = 2131623952;
            
            // aapt resource value: 0x7f0e0011
            public const int TextSmall = 2131623953;
            
            // aapt resource value: 0x7f0e0012
            public const int TextTitle = 2131623954;
            
            // aapt resource value: 0x7f0e0013
            public const int TextView = 2131623955;
            
            // aapt resource value: 0x7f0e0014
            public const int default_headerTitle = 2131623956;
            
            // aapt resource value: 0x7f0e0015
            public const int default_nonTitle = 2131623957;
            
            // aapt resource value: 0x7f0e0016
            public const int dialog_animation = 2131623958;
            
            // aapt resource value: 0x7f0e0017
            public const int dialog_light_with_fs_fresh_landingpage = 2131623959;
            
            // aapt resource value: 0x7f0e0018
            public const int goneDialog_anim = 2131623960;
            
            
            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }
        
        public partial class Xml {
            
            // aapt resource value: 0x7f070000
            public const int keyboard = 2131165184;
            
            // aapt resource value: 0x7f070001
            public const int provider_paths = 2131165185;
            
            // aapt resource value: 0x7f070002
            public const int widget_community = 2131165186;
            
            static Xml() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Xml() {
            }
        }
    }
}

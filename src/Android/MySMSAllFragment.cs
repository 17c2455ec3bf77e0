using System.Collections.Generic;
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Support.V4.App;
using UniversalImageLoader.Core;
using System.Linq;
using Android.Support.V7.Widget;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Animation;
using Android.Views.Animations;
using Android.Support.V7.Widget.Helper;
using Com.Nostra13.Universalimageloader.Core;
using Android.Support.V7.App;
using PopupMenu = Android.Support.V7.Widget.PopupMenu;

namespace Shared.Sydero.Android
{
	public class MySMSAllFragment : BaseFragment_Inner
	{
		/// <summary>
		/// These are keyed by string. Only the values are read here, and each value's CType chooses
		/// its card.
		/// </summary>
		Dictionary<string, SingleFilterCards> Items_Cards;
		List<Personal> Items_Personal;

		MailSqlite sqlite;
		Fragment_MySMS fragment_MySMS;
		ImageLoader imageLoader;

		View View;

		TextView PersonalHeader;
		TextView PersonalFooter;
		RecyclerView PersonalList;
		View CardRoot_Personal;

		TextView BankHeader;
		TextView BankFooter;
		TextView BankBalance;
		TextView BankName;
		TextView BankAccount;
		ImageView BankLogo;
		View CardRoot_Bank;
		View CardContent_Bank;
		SingleFilterCards BankCard;

		TextView CardHeader;
		TextView CardFooter;
		TextView CardBalance;
		TextView CardName;
		TextView CardNumber;
		ImageView CardLogo;
		View CardRoot_Card;
		View CardContent_Card;
		SingleFilterCards CardCard;

		TextView OrderHeader;
		TextView OrderFooter;
		TextView OrderContact;
		TextView OrderNumber;
		TextView OrderName;
		TextView OrderDate_Day;
		TextView OrderDate_Date;
		TextView OrderDate_Month;
		ImageView OrderLogo;
		View CardRoot_Order;
		View CardContent_Order;
		SingleFilterCards OrderCard;

		TextView DuesHeader;
		TextView DuesFooter;
		TextView DuesAmount;
		TextView DuesNumber;
		TextView DuesProvider;
		TextView DuesDate_Day;
		TextView DuesDate_Date;
		TextView DuesDate_Month;
		TextView DuesDate;
		ImageView DuesLogo;
		View CardRoot_Dues;
		View CardContent_Dues;
		SingleFilterCards DuesCard;

		TextView TrainHeader;
		TextView TrainFooter;
		TextView TrainVehicle;
		TextView TrainPNR;
		TextView TrainBoarding;
		TextView TrainDate_Day;
		TextView TrainDate_Date;
		TextView TrainDate_Month;
		TextView TrainRoute;
		ImageView TrainLogo;
		View CardRoot_Train;
		View CardContent_Train;
		SingleFilterCards TrainCard;

		TextView FlightHeader;
		TextView FlightFooter;
		TextView FlightVehicle;
		TextView FlightPNR;
		TextView FlightBoarding;
		TextView FlightDate_Day;
		TextView FlightDate_Date;
		TextView FlightDate_Month;
		TextView FlightRoute;
		ImageView FlightLogo;
		View CardRoot_Flight;
		View CardContent_Flight;
		SingleFilterCards FlightCard;

		PersonalRecAdapter personalAdapter;

		/// <summary>
		/// This lists each entry's type, in enumeration order, from the last SetCards call.
		/// VisibilityCard reads it.
		/// </summary>
		List<SpecialCardCover> CardGroups = new List<SpecialCardCover>();
		public MySMSAllFragment(Fragment_MySMS fragment_MySMS, Dictionary<string, SingleFilterCards> cards, List<Personal> personal)
		{
			this.Items_Personal = personal;
			this.Items_Cards = cards;
			this.fragment_MySMS = fragment_MySMS;
			// A separate MailSqlite is created for each fragment and passed to every list and
			// statement action.
			sqlite = new MailSqlite();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The view is inflated and filled only on the first call. Later calls return the same
			// cached view, so the click handlers and the adapter are set up once per fragment
			// instance.
			if (View == null)
			{
				View = inflater.Inflate(Resource.Layout.layout_myservices_personal, container, false);
				imageLoader = ImageLoader.Instance;

				// The parent lookups must run before SetCards and SetPersonal, because the
				// InitCard_X and VisibilityCard methods work on the CardRoot_X fields assigned
				// here.
				InitCard_BankParent();
				InitCard_CardParent();
				InitCard_DuesParent();
				InitCard_FlightParent();
				InitCard_OrderParent();
				InitCard_PersonalParent();
				InitCard_TrainParent();

				// This fills the cards from the data passed to the constructor. Passing a new
				// dictionary to SetCards later refreshes the same views.
				SetCards(this.Items_Cards);
				SetPersonal(this.Items_Personal);
			}
			return View;
		}

		void InitCard_PersonalParent()
		{
			var personal = View.FindViewById<View>(Resource.Id.fragment_my_personal_personal);
			CardRoot_Personal = personal;
		}
		/// <summary>
		/// The null check on PersonalList keeps a repeated SetPersonal call from looking up the
		/// header again or attaching a second footer handler.
		/// </summary>
		void InitCard_Personal(View rootview)
		{
			if (PersonalList == null)
			{
				var header = rootview.FindViewById(Resource.Id.smallcard_header);
				var footer = rootview.FindViewById(Resource.Id.smallcard_footer);
				var footertitle = rootview.FindViewById(Resource.Id.smallcard_footer_title);

				PersonalHeader = header.FindViewById<TextView>(Resource.Id.header_title);
				PersonalFooter = footertitle.FindViewById<TextView>(Resource.Id.header_title);

				PersonalHeader.Text = "Personal SMS";
				PersonalFooter.Text = "More Personal SMS";
				// The personal footer switches the parent's inner tab to Personal.
				footer.Click += (o, s) => { fragment_MySMS.SetInnerTab(SpecialCardGroup.Personal); };

				PersonalList = rootview.FindViewById<RecyclerView>(Resource.Id.my_personal_list);
				// The list scrolls horizontally and is not reversed, so the first item sits at the
				// left.
				PersonalList.SetLayoutManager(new LinearLayoutManager(Activity, LinearLayoutManager.Horizontal, false));
			}
		}


		void InitCard_BankParent()
		{
			var bank = View.FindViewById<View>(Resource.Id.fragment_my_bank);
			CardRoot_Bank = bank;
		}
		/// <summary>
		/// This is set up once, on the first bank or finance entry. The null check on
		/// CardContent_Bank stops later SetCards calls from stacking extra Click handlers on the
		/// content, footer and options views.
		/// </summary>
		void InitCard_Bank(View rootview)
		{
			if (CardContent_Bank == null)
			{
				var header = rootview.FindViewById(Resource.Id.smallcard_header);
				var footer = rootview.FindViewById(Resource.Id.smallcard_footer);
				var footertitle = rootview.FindViewById(Resource.Id.smallcard_footer_title);
				var cardcontent = rootview.FindViewById(Resource.Id.smallcard_content);
				CardContent_Bank = cardcontent;

				BankHeader = header.FindViewById<TextView>(Resource.Id.header_title);
				BankFooter = footertitle.FindViewById<TextView>(Resource.Id.header_title);

				BankBalance = cardcontent.FindViewById<TextView>(Resource.Id.SpecialTileSmall_Amount);
				BankName = cardcontent.FindViewById<TextView>(Resource.Id.SpecialTileSmall_Header);
				BankAccount = cardcontent.FindViewById<TextView>(Resource.Id.SpecialTileSmall_Account);
				BankLogo = cardcontent.FindViewById<ImageView>(Resource.Id.SpecialTileSmall_Logo);
				var options = cardcontent.FindViewById<LinearLayout>(Resource.Id.SpecialTile_Options);
				cardcontent.Click += CardContent_Bank_Click;




				BankHeader.Text = "Finances";
				BankFooter.Text = "More Finances";
				footer.Click += Footer_Click_Bank;

				// The menu is built fresh on each tap, so its title uses the BankCard current at
				// tap time.
				options.Click += delegate (object o, EventArgs s)
				{
					if (BankCard == null)
						return;
					PopupMenu popup = new PopupMenu(Activity, options);
					// The "View SMS" item (id 0) is offered only to test users on the bank and
					// credit cards. On the other cards it is always offered.
					if (Mail.IsTestUser())
						popup.Menu.Add(global::Android.Views.Menu.None, 0, 0, "View SMS");
					// The item ids 0, 1 and 2 are passed unchanged to HandleCardOptionsClick as
					// the chosen action. The same ids are used on every card, so they must stay in
					// step with that handler.
					popup.Menu.Add(global::Android.Views.Menu.None, 1, 1, string.Format("View all SMS from {0}", BankCard.CTitle));
					popup.Menu.Add(global::Android.Views.Menu.None, 2, 2, "View Statement");
					popup.MenuItemClick += (o1, s1) =>
					{
						MySMSListFragment.HandleCardOptionsClick(Activity, sqlite, s1.Item.ItemId, BankCard);
					};
					popup.Show();
				};
			}
		}
		/// <summary>
		/// An update is applied only for a non-null card with non-empty Values. Otherwise BankCard
		/// and the texts shown keep their previous values.
		/// </summary>
		void UpdateBank(SingleFilterCards card)
		{
			if (card != null)
			{
				if (!string.IsNullOrEmpty(card.Values))
				{
					BankCard = card;
					// Values are read by position. For this card, position 1 is the name and
					// position 2 is the account, which is formatted using card.Key.
					var values = SFC_Values.ParseList(card.Values);
					BankAccount.Text = SFCHelper.GetSFCValueAccount(values, 2, card.Key);
					BankName.Text = SFCHelper.GetSFCValue(values, 1);

					if (!string.IsNullOrEmpty(card.Logo))
					{
						BankLogo.Visibility = ViewStates.Visible;
						// The default drawable is passed as the image loader option for this logo.
						imageLoader.DisplayImage(card.Logo, BankLogo, Utility.ImageLoaderOptions(Resource.Drawable.card_card_default, false));
					}
					else
					{
						// Invisible, rather than Gone, keeps the logo's space, so the text does
						// not shift when a card has no logo.
						BankLogo.Visibility = ViewStates.Invisible;
					}
				}
			}
		}

		void InitCard_CardParent()
		{
			var card = View.FindViewById<View>(Resource.Id.fragment_my_card);
			CardRoot_Card = card;
		}
		/// <summary>
		/// This mirrors the bank card, using the credit-card tile's view ids. The null check on
		/// CardContent_Card keeps the handlers from being attached twice.
		/// </summary>
		void InitCard_Card(View rootview)
		{
			if (CardContent_Card == null)
			{
				var header = rootview.FindViewById(Resource.Id.smallcard_header);
				var footer = rootview.FindViewById(Resource.Id.smallcard_footer);
				var footertitle = rootview.FindViewById(Resource.Id.smallcard_footer_title);
				var cardcontent = rootview.FindViewById(Resource.Id.smallcard_content);
				CardContent_Card = cardcontent;

				CardHeader = header.FindViewById<TextView>(Resource.Id.header_title);
				CardFooter = footertitle.FindViewById<TextView>(Resource.Id.header_title);

				CardBalance = cardcontent.FindViewById<TextView>(Resource.Id.SpecialTileCard_Amount);
				CardName = cardcontent.FindViewById<TextView>(Resource.Id.SpecialTileCard_Header);
				CardNumber = cardcontent.FindViewById<TextView>(Resource.Id.SpecialTileCard_Account);
				CardLogo = cardcontent.FindViewById<ImageView>(Resource.Id.SpecialTileCard_Logo);
				var options = cardcontent.FindViewById<LinearLayout>(Resource.Id.SpecialTile_Options);
				cardcontent.Click += CardContent_Card_Click;



				CardHeader.Text = "Finances";
				CardFooter.Text = "More Finances";
				footer.Click += Footer_Click_Card;

				options.Click += delegate (object o, EventArgs s)
				{
					if (CardCard == null)
						return;
					PopupMenu popup = new PopupMenu(Activity, options);
					if (Mail.IsTestUser())
						popup.Menu.Add(global::Android.Views.Menu.None, 0, 0, "View SMS");
					popup.Menu.Add(global::Android.Views.Menu.None, 1, 1, string.Format("View all SMS from {0}", CardCard.CTitle));
					popup.Menu.Add(global::Android.Views.Menu.None, 2, 2, "View Statement");
					popup.MenuItemClick += (o1, s1) =>
					{
						MySMSListFragment.HandleCardOptionsClick(Activity, sqlite, s1.Item.ItemId, CardCard);
					};
					popup.Show();
				};
			}
		}
		/// <summary>
		/// This reads the same positions as the bank card: position 1 is the name and position 2 is
		/// the number.
		/// </summary>
		void UpdateCard(SingleFilterCards card)
		{
			if (card != null)
			{
				if (!string.IsNullOrEmpty(card.Values))
				{
					CardCard = card;
					var values = SFC_Values.ParseList(card.Values);
					CardNumber.Text = SFCHelper.GetSFCValueAccount(values, 2, card.Key);
					CardName.Text = SFCHelper.GetSFCValue(values, 1);

					if (!string.IsNullOrEmpty(card.Logo))
					{
						CardLogo.Visibility = ViewStates.Visible;
						imageLoader.DisplayImage(card.Logo, CardLogo, Utility.ImageLoaderOptions(Resource.Drawable.card_card_default, false));
					}
					else
					{
						CardLogo.Visibility = ViewStates.Invisible;
					}
				}
			}
		}



		void InitCard_OrderParent()
		{
			var card = View.FindViewById<View>(Resource.Id.fragment_my_order);
			CardRoot_Order = card;
		}
		/// <summary>
		/// This is set up once. The null check on CardContent_Order guards the handlers.
		/// </summary>
		void InitCard_Order(View rootview)
		{
			if (CardContent_Order == null)
			{
				var header = rootview.FindViewById(Resource.Id.smallcard_header);
				var footer = rootview.FindViewById(Resource.Id.smallcard_footer);
				var footertitle = rootview.FindViewById(Resource.Id.smallcard_footer_title);
				var cardcontent = rootview.FindViewById(Resource.Id.smallcard_content);
				CardContent_Order = cardcontent;

				OrderHeader = header.FindViewById<TextView>(Resource.Id.header_title);
				OrderFooter = footertitle.FindViewById<TextView>(Resource.Id.header_title);

				OrderName = cardcontent.FindViewById<TextView>(Resource.Id.SpecialTileOrder_Amount);
				OrderContact = cardcontent.FindViewById<TextView>(Resource.Id.SpecialTileOrder_Header);
				OrderNumber = cardcontent.FindViewById<TextView>(Resource.Id.SpecialTileOrder_Account);
				OrderDate_Day = cardcontent.FindViewById<TextView>(Resource.Id.season_day);
				OrderDate_Date = cardcontent.FindViewById<TextView>(Resource.Id.season_date);
				OrderDate_Month = cardcontent.FindViewById<TextView>(Resource.Id.season_month);
				OrderLogo = cardcontent.FindViewById<ImageView>(Resource.Id.SpecialTileOrder_Logo);
				var options = cardcontent.FindViewById<LinearLayout>(Resource.Id.SpecialTile_Options);

				OrderHeader.Text = "Order Delivery";
				OrderFooter.Text = "More order deliveries";

				cardcontent.Click += CardContent_Order_Click;
				footer.Click += Footer_Click_Order;

				options.Click += delegate (object o, EventArgs s)
				{
					if (OrderCard == null)
						return;
					PopupMenu popup = new PopupMenu(Activity, options);
					popup.Menu.Add(global::Android.Views.Menu.None, 0, 0, "View SMS");
					popup.Menu.Add(global::Android.Views.Menu.None, 1, 1, string.Format("View all SMS from {0}", OrderCard.CTitle));

					popup.MenuItemClick += (o1, s1) =>
					{
						MySMSListFragment.HandleCardOptionsClick(Activity, sqlite, s1.Item.ItemId, OrderCard);
					};
					popup.Show();
				};
			}
		}
		/// <summary>
		/// Order positions are 1 for the name, 2 for the number, 3 for the contact and 4 for the
		/// date.
		/// </summary>
		void UpdateOrder(SingleFilterCards card)
		{
			if (card != null)
			{
				if (!string.IsNullOrEmpty(card.Values))
				{
					OrderCard = card;
					var values = SFC_Values.ParseList(card.Values);
					OrderName.Text = SFCHelper.GetSFCValue(values, 1);
					OrderNumber.Text = SFCHelper.GetSFCValue(values, 2);
					OrderContact.Text = SFCHelper.GetSFCValue(values, 3);

					// The order date comes from position 4 of the values. The dues, train and
					// flight cards take their dates from card.Date instead.
					var dates = SFCHelper.GetSFCValueDate(values, 4);
					// When no date parts are returned, the day, date and month views keep their
					// previous text.
					if (dates != null && dates.Count() > 0)
					{
						OrderDate_Day.Text = dates[0];
						OrderDate_Date.Text = dates[1];
						OrderDate_Month.Text = dates[2];
					}

					if (!string.IsNullOrEmpty(card.Logo))
					{
						OrderLogo.Visibility = ViewStates.Visible;
						imageLoader.DisplayImage(card.Logo, OrderLogo, Utility.ImageLoaderOptions(Resource.Drawable.card_card_default, false));
					}
					else
					{
						OrderLogo.Visibility = ViewStates.Invisible;
					}
				}
			}
		}

		void InitCard_DuesParent()
		{
			var card = View.FindViewById<View>(Resource.Id.fragment_my_dues);
			CardRoot_Dues = card;
		}
		/// <summary>
		/// This is set up once. The null check on CardContent_Dues guards the handlers.
		/// </summary>
		void InitCard_Dues(View rootview)
		{
			if (CardContent_Dues == null)
			{
				var header = rootview.FindViewById(Resource.Id.smallcard_header);
				var footer = rootview.FindViewById(Resource.Id.smallcard_footer);
				var footertitle = rootview.FindViewById(Resource.Id.smallcard_footer_title);
				var cardcontent = rootview.FindViewById(Resource.Id.smallcard_content);
				CardContent_Dues = cardcontent;

				DuesHeader = header.FindViewById<TextView>(Resource.Id.header_title);
				DuesFooter = footertitle.FindViewById<TextView>(Resource.Id.header_title);

				DuesProvider = cardcontent.FindViewById<TextView>(Resource.Id.SpecialTileDues_Header);
				DuesAmount = cardcontent.FindViewById<TextView>(Resource.Id.season_amount);
				DuesNumber = cardcontent.FindViewById<TextView>(Resource.Id.SpecialTileDues_Account);
				DuesDate = cardcontent.FindViewById<TextView>(Resource.Id.season_duedate);
				DuesDate_Day = cardcontent.FindViewById<TextView>(Resource.Id.season_day);
				DuesDate_Date = cardcontent.FindViewById<TextView>(Resource.Id.season_date);
				DuesDate_Month = cardcontent.FindViewById<TextView>(Resource.Id.season_month);
				DuesLogo = cardcontent.FindViewById<ImageView>(Resource.Id.SpecialTileDues_Logo);
				var options = cardcontent.FindViewById<LinearLayout>(Resource.Id.SpecialTile_Options);

				DuesHeader.Text = "Payments Due";
				DuesFooter.Text = "More payments due";
				cardcontent.Click += CardContent_Dues_Click;
				footer.Click += Footer_Click_Dues;

				options.Click += delegate (object o, EventArgs s)
				{
					if (DuesCard == null)
						return;
					PopupMenu popup = new PopupMenu(Activity, options);

					popup.Menu.Add(global::Android.Views.Menu.None, 0, 0, "View SMS");
					popup.Menu.Add(global::Android.Views.Menu.None, 1, 1, string.Format("View all SMS from {0}", DuesCard.CTitle));
					popup.MenuItemClick += (o1, s1) =>
					{
						MySMSListFragment.HandleCardOptionsClick(Activity, sqlite, s1.Item.ItemId, DuesCard);
					};
					popup.Show();
				};
			}
		}
		/// <summary>
		/// Dues positions are 1 for the provider, 3 for the amount, 4 for the due date text and 5
		/// for the number. Position 2 is not shown on this card.
		/// </summary>
		void UpdateDues(SingleFilterCards card)
		{
			if (card != null)
			{
				if (!string.IsNullOrEmpty(card.Values))
				{
					DuesCard = card;
					var values = SFC_Values.ParseList(card.Values);
					DuesAmount.Text = SFCHelper.GetSFCValue(values, 3);
					DuesNumber.Text = SFCHelper.GetSFCValue(values, 5);
					DuesProvider.Text = SFCHelper.GetSFCValue(values, 1);
					DuesDate.Text = SFCHelper.GetSFCValue(values, 4);

					// The day, date and month boxes show card.Date, while the due date text comes
					// from position 4. The two can differ.
					var dates = SFCHelper.GetSFCValueDate(card.Date);
					if (dates != null && dates.Count() > 0)
					{
						DuesDate_Day.Text = dates[0];
						DuesDate_Date.Text = dates[1];
						DuesDate_Month.Text = dates[2];
					}

					if (!string.IsNullOrEmpty(card.Logo))
					{
						DuesLogo.Visibility = ViewStates.Visible;
						imageLoader.DisplayImage(card.Logo, DuesLogo, Utility.ImageLoaderOptions(Resource.Drawable.card_card_default, false));
					}
					else
					{
						DuesLogo.Visibility = ViewStates.Invisible;
					}
				}
			}
		}

		void InitCard_TrainParent()
		{
			var card = View.FindViewById<View>(Resource.Id.fragment_my_train);
			CardRoot_Train = card;
		}
		/// <summary>
		/// Train and flight use the same generic tile ids, with the logo in the left slot.
		/// </summary>
		void InitCard_Train(View rootview)
		{
			if (CardContent_Train == null)
			{
				var header = rootview.FindViewById(Resource.Id.smallcard_header);
				var footertitle = rootview.FindViewById(Resource.Id.smallcard_footer_title);
				var cardcontent = rootview.FindViewById(Resource.Id.smallcard_content);
				CardContent_Train = cardcontent;
				var footer = rootview.FindViewById(Resource.Id.smallcard_footer);

				TrainHeader = header.FindViewById<TextView>(Resource.Id.header_title);
				TrainFooter = footertitle.FindViewById<TextView>(Resource.Id.header_title);

				TrainVehicle = cardcontent.FindViewById<TextView>(Resource.Id.generic_top);
				TrainPNR = cardcontent.FindViewById<TextView>(Resource.Id.generic_center);
				TrainBoarding = cardcontent.FindViewById<TextView>(Resource.Id.generic_bottom);
				TrainRoute = cardcontent.FindViewById<TextView>(Resource.Id.generic_right);
				TrainDate_Day = cardcontent.FindViewById<TextView>(Resource.Id.season_day);
				TrainDate_Date = cardcontent.FindViewById<TextView>(Resource.Id.season_date);
				TrainDate_Month = cardcontent.FindViewById<TextView>(Resource.Id.season_month);
				TrainLogo = cardcontent.FindViewById<ImageView>(Resource.Id.generic_left);
				var options = cardcontent.FindViewById<LinearLayout>(Resource.Id.SpecialTile_Options);

				TrainHeader.Text = "Travel & Tickets";
				TrainFooter.Text = "More Travel & tickets";
				footer.Click += Footer_Click_Train;
				cardcontent.Click += CardContent_Train_Click;

				options.Click += delegate (object o, EventArgs s)
				{
					if (TrainCard == null)
						return;
					PopupMenu popup = new PopupMenu(Activity, options);

					popup.Menu.Add(global::Android.Views.Menu.None, 0, 0, "View SMS");
					popup.Menu.Add(global::Android.Views.Menu.None, 1, 1, string.Format("View all SMS from {0}", TrainCard.CTitle));
					popup.MenuItemClick += (o1, s1) =>
					{
						MySMSListFragment.HandleCardOptionsClick(Activity, sqlite, s1.Item.ItemId, TrainCard);
					};
					popup.Show();
				};
			}
		}
		/// <summary>
		/// Train positions are 1 for the vehicle, 2 for the PNR and 8 for the route. The boarding
		/// text is built by GetSFCValueTravelDateTime from the whole list.
		/// </summary>
		void UpdateTrain(SingleFilterCards card)
		{
			if (card != null)
			{
				if (!string.IsNullOrEmpty(card.Values))
				{
					TrainCard = card;
					var values = SFC_Values.ParseList(card.Values);
					TrainVehicle.Text = SFCHelper.GetSFCValue(values, 1);
					TrainPNR.Text = SFCHelper.GetSFCValue(values, 2);
					TrainBoarding.Text = SFCHelper.GetSFCValueTravelDateTime(values);
					TrainRoute.Text = SFCHelper.GetSFCValue(values, 8);

					var dates = SFCHelper.GetSFCValueDate(card.Date);
					if (dates != null && dates.Count() > 0)
					{
						TrainDate_Day.Text = dates[0];
						TrainDate_Date.Text = dates[1];
						TrainDate_Month.Text = dates[2];
					}

					if (!string.IsNullOrEmpty(card.Logo))
					{
						TrainLogo.Visibility = ViewStates.Visible;
						imageLoader.DisplayImage(card.Logo, TrainLogo, Utility.ImageLoaderOptions(Resource.Drawable.card_card_default, false));
					}
					else
					{
						TrainLogo.Visibility = ViewStates.Invisible;
					}
				}
			}
		}




		void InitCard_FlightParent()
		{
			var card = View.FindViewById<View>(Resource.Id.fragment_my_flight);
			CardRoot_Flight = card;
		}
		void InitCard_Flight(View rootview)
		{
			if (CardContent_Flight == null)
			{
				var header = rootview.FindViewById(Resource.Id.smallcard_header);
				var footer = rootview.FindViewById(Resource.Id.smallcard_footer);
				var footertitle = rootview.FindViewById(Resource.Id.smallcard_footer_title);
				var cardcontent = rootview.FindViewById(Resource.Id.smallcard_content);
				CardContent_Flight = cardcontent;

				FlightHeader = header.FindViewById<TextView>(Resource.Id.header_title);
				FlightFooter = footertitle.FindViewById<TextView>(Resource.Id.header_title);

				FlightVehicle = cardcontent.FindViewById<TextView>(Resource.Id.generic_top);
				FlightPNR = cardcontent.FindViewById<TextView>(Resource.Id.generic_center);
				FlightBoarding = cardcontent.FindViewById<TextView>(Resource.Id.generic_bottom);
				FlightRoute = cardcontent.FindViewById<TextView>(Resource.Id.generic_right);
				FlightDate_Day = cardcontent.FindViewById<TextView>(Resource.Id.season_day);
				FlightDate_Date = cardcontent.FindViewById<TextView>(Resource.Id.season_date);
				FlightDate_Month = cardcontent.FindViewById<TextView>(Resource.Id.season_month);
				FlightLogo = cardcontent.FindViewById<ImageView>(Resource.Id.generic_left);
				var options = cardcontent.FindViewById<LinearLayout>(Resource.Id.SpecialTile_Options);

				FlightHeader.Text = "Travel & Tickets";
				FlightFooter.Text = "More Travel & tickets";
				footer.Click += Footer_Click_Flight;
				cardcontent.Click += CardContent_Flight_Click;

				options.Click += delegate (object o, EventArgs s)
				{
					if (FlightCard == null)
						return;
					PopupMenu popup = new PopupMenu(Activity, options);
					popup.Menu.Add(global::Android.Views.Menu.None, 0, 0, "View SMS");
					popup.Menu.Add(global::Android.Views.Menu.None, 1, 1, string.Format("View all SMS from {0}", FlightCard.CTitle));
					popup.MenuItemClick += (o1, s1) =>
					{
						MySMSListFragment.HandleCardOptionsClick(Activity, sqlite, s1.Item.ItemId, FlightCard);
					};
					popup.Show();
				};
			}
		}
		/// <summary>
		/// This has the same layout of positions as the train card.
		/// </summary>
		void UpdateFlight(SingleFilterCards card)
		{
			if (card != null)
			{
				if (!string.IsNullOrEmpty(card.Values))
				{
					FlightCard = card;
					var values = SFC_Values.ParseList(card.Values);
					FlightVehicle.Text = SFCHelper.GetSFCValue(values, 1);
					FlightPNR.Text = SFCHelper.GetSFCValue(values, 2);
					FlightBoarding.Text = SFCHelper.GetSFCValueTravelDateTime(values);
					FlightRoute.Text = SFCHelper.GetSFCValue(values, 8);

					var dates = SFCHelper.GetSFCValueDate(card.Date);
					if (dates != null && dates.Count() > 0)
					{
						FlightDate_Day.Text = dates[0];
						FlightDate_Date.Text = dates[1];
						FlightDate_Month.Text = dates[2];
					}

					if (!string.IsNullOrEmpty(card.Logo))
					{
						FlightLogo.Visibility = ViewStates.Visible;
						imageLoader.DisplayImage(card.Logo, FlightLogo, Utility.ImageLoaderOptions(Resource.Drawable.card_card_default, false));
					}
					else
					{
						FlightLogo.Visibility = ViewStates.Invisible;
					}
				}
			}
		}


		/// <summary>
		/// This shows the card for one type. For paired types it also hides the partner card.
		/// Order, Event and Personal have no case here, so their roots keep whatever visibility the
		/// layout or SetPersonal gave them. Dues is only ever made visible and is never hidden.
		/// </summary>
		void VisibilityCard(SpecialCardCover cardCover)
		{
			switch (cardCover)
			{
				case SpecialCardCover.Finance:
				case SpecialCardCover.Bank:
					CardRoot_Bank.Visibility = ViewStates.Visible;
					CardRoot_Card.Visibility = ViewStates.Gone;
					break;

				case SpecialCardCover.Credit:
					CardRoot_Bank.Visibility = ViewStates.Gone;
					CardRoot_Card.Visibility = ViewStates.Visible;
					break;

				case SpecialCardCover.Dues:
					CardRoot_Dues.Visibility = ViewStates.Visible;
					break;

				case SpecialCardCover.Flight:
					CardRoot_Train.Visibility = ViewStates.Gone;
					CardRoot_Flight.Visibility = ViewStates.Visible;
					break;

				case SpecialCardCover.Train:
					CardRoot_Train.Visibility = ViewStates.Visible;
					CardRoot_Flight.Visibility = ViewStates.Gone;
					break;
			}
		}

		/// <summary>
		/// The personal card is set up and shown only when there is at least one item. A null or
		/// empty list leaves the card in its layout state.
		/// </summary>
		public void SetPersonal(List<Personal> items)
		{
			try
			{
				if (items != null && items.Count > 0)
				{
					// The personal card's header, footer and list are looked up only on the first
					// non-empty call. Each call replaces the adapter with a new one built on the
					// given list.
					InitCard_Personal(CardRoot_Personal);

					personalAdapter = new PersonalRecAdapter(Activity, false, items);
					PersonalList.SetAdapter(personalAdapter);
					personalAdapter.ItemClick += (o, s) =>
					{
						// The position indexes the list captured by this call. That list is the
						// same one the adapter was built on, so the positions match.
						var item = items[s.Position];
						if (item != null)
						{
							backHandlerInterface.ReplaceFragment(item.Title, backHandlerInterface.GetFragment(new Fragment_Personal(item.Title, item.Address), null), true);
						}
					};
					CardRoot_Personal.Visibility = ViewStates.Visible;
				}
			}
			catch (Exception e)
			{

			}
		}
		/// <summary>
		/// Entries are handled in the dictionary's enumeration order. When two entries map to the
		/// same card, the later one overwrites the earlier one's text, logo and stored card. A null
		/// or empty dictionary leaves every card as it is.
		/// </summary>
		public void SetCards(Dictionary<string, SingleFilterCards> items)
		{
			try
			{
				if (items != null && items.Count > 0)
				{
					// The list is rebuilt on each call, so visibility follows only the current set
					// of entries.
					CardGroups = new List<SpecialCardCover>();
					foreach (KeyValuePair<string, SingleFilterCards> entry in items)
					{
						var card = entry.Value;

						// Each entry is added to CardGroups even when its Values are empty. Its
						// card root can therefore become visible while showing older or blank
						// content.
						var cType = BConstants.ParseSpecialCardCover(card.CType);
						CardGroups.Add(cType);

						switch (cType)
						{
							// Finance and Bank both fill the single bank card.
							case SpecialCardCover.Finance:
								InitCard_Bank(CardRoot_Bank);
								UpdateBank(card);
								break;
							case SpecialCardCover.Bank:
								InitCard_Bank(CardRoot_Bank);
								UpdateBank(card);
								break;
							case SpecialCardCover.Credit:
								InitCard_Card(CardRoot_Card);
								UpdateCard(card);
								break;

							case SpecialCardCover.Order:
								InitCard_Order(CardRoot_Order);
								UpdateOrder(card);
								break;

							case SpecialCardCover.Dues:
								InitCard_Dues(CardRoot_Dues);
								UpdateDues(card);
								break;
							// Event entries are recorded in CardGroups but fill no card.
							case SpecialCardCover.Event:
								break;
							case SpecialCardCover.Flight:
								InitCard_Flight(CardRoot_Flight);
								UpdateFlight(card);
								break;
							case SpecialCardCover.Train:
								InitCard_Train(CardRoot_Train);
								UpdateTrain(card);
								break;
						}

					}


					// Visibility is applied only after every card has been filled. Bank and credit
					// share one slot, and so do train and flight. For each pair, the entry that
					// comes last in CardGroups decides which card is shown. For example, the order
					// [Bank, Credit] shows the credit card, while [Credit, Bank] shows the bank
					// card.
					CardGroups.ForEach(key =>
					{
						VisibilityCard(key);
					});

				}
			}
			catch (Exception e)
			{

			}
		}




		/// <summary>
		/// Tapping the bank or credit content opens the statement instead. The lock screen is
		/// passed to that call.
		/// </summary>
		private void CardContent_Bank_Click(object sender, EventArgs e)
		{
			MySMSListFragment.ShowStatement(Activity, BankCard, sqlite, backHandlerInterface.GetLockScreen());
		}
		private void Footer_Click_Bank(object sender, EventArgs e)
		{
			fragment_MySMS.SetInnerTab(SpecialCardGroup.Finances);
		}






		private void CardContent_Card_Click(object sender, EventArgs e)
		{
			MySMSListFragment.ShowStatement(Activity, CardCard, sqlite, backHandlerInterface.GetLockScreen());
		}
		private void Footer_Click_Card(object sender, EventArgs e)
		{
			fragment_MySMS.SetInnerTab(SpecialCardGroup.Finances);
		}





		/// <summary>
		/// Tapping the content uses action 0, the same id as the "View SMS" menu item.
		/// </summary>
		private void CardContent_Order_Click(object sender, EventArgs e)
		{
			MySMSListFragment.HandleCardOptionsClick(Activity, sqlite, 0, OrderCard);
		}
		/// <summary>
		/// Order leads to the Delivery tab.
		/// </summary>
		private void Footer_Click_Order(object sender, EventArgs e)
		{
			fragment_MySMS.SetInnerTab(SpecialCardGroup.Delivery);
		}


		private void CardContent_Dues_Click(object sender, EventArgs e)
		{
			MySMSListFragment.HandleCardOptionsClick(Activity, sqlite, 0, DuesCard);
		}
		/// <summary>
		/// Dues leads to the Reminders tab.
		/// </summary>
		private void Footer_Click_Dues(object sender, EventArgs e)
		{
			fragment_MySMS.SetInnerTab(SpecialCardGroup.Reminders);
		}


		/// <summary>
		/// Train and flight both lead to the Events tab.
		/// </summary>
		private void Footer_Click_Train(object sender, EventArgs e)
		{
			fragment_MySMS.SetInnerTab(SpecialCardGroup.Events);
		}
		private void CardContent_Train_Click(object sender, EventArgs e)
		{
			MySMSListFragment.HandleCardOptionsClick(Activity, sqlite, 0, TrainCard);
		}


		private void Footer_Click_Flight(object sender, EventArgs e)
		{
			fragment_MySMS.SetInnerTab(SpecialCardGroup.Events);
		}
		private void CardContent_Flight_Click(object sender, EventArgs e)
		{
			MySMSListFragment.HandleCardOptionsClick(Activity, sqlite, 0, FlightCard);
		}

	}
}

/*
 * Binds two kinds of lists to RecyclerView rows: an account switcher and a list of typed message
 * cards. AccountsRecAdapter inflates one row layout for every account, picks a provider icon by
 * matching the lowercased email against AppConfig domain lists, and raises ItemClick with the
 * tapped row index. MySMSListAdapter turns each card's CType into a SpecialCardCover through
 * BConstants.ParseSpecialCardCover, and uses that value as the RecyclerView view type.
 * GetItemViewType, OnCreateViewHolder and OnBindViewHolder must therefore map covers to holder
 * classes in the same way. Each card holder turns a whole-row tap and an Options tap into a
 * ViewClick carrying the adapter position, the tapped view and the card that binding stored in
 * Item. The adapter forwards row taps to ItemClickFull and Options taps to ItemClick.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

using Android.Support.V7.Widget;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Event payload built by the card holders at tap time. Item is whatever card the matching
    /// Update method last stored on the holder, so it is null if that holder has never been bound
    /// with a card that has Values.
    /// </summary>
    public class ViewClick
    {
        public int Position { get; set; }
        public Object Item { get; set; }
        public View View { get; set; }
    }

    /// <summary>
    /// Caches the views of one UserSwitcher row so that binding does not repeat FindViewById, and
    /// turns a tap on the row into a call with its position.
    /// </summary>
    public class AccountsRecAdapterViewHolder : RecyclerView.ViewHolder
    {
        public ImageView Icon { get; private set; }
        public TextView Name { get; private set; }

        public TextView Email { get; private set; }

        public TextView Action { get; private set; }

        public LinearLayout Icon_Bg { get; private set; }

        /// <summary>
        /// The listener is AccountsRecAdapter.OnClick, so the position passed here ends up as the
        /// ItemClick event argument.
        /// </summary>
        public AccountsRecAdapterViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            // Locate and cache view references:
            Icon_Bg = itemView.FindViewById<LinearLayout>(Resource.Id.Icon_Bg);
            Icon = itemView.FindViewById<ImageView>(Resource.Id.Icon);
            Name = itemView.FindViewById<TextView>(Resource.Id.Name);
            Email = itemView.FindViewById<TextView>(Resource.Id.Email);
            Action = itemView.FindViewById<TextView>(Resource.Id.Action);

            // The position is read when the tap happens, not when the holder is built, so a
            // recycled holder reports the row it currently shows.
            itemView.Click += (sender, e) => listener(base.Position);
        }

    }

    /// <summary>
    /// Lists the user's mail accounts with a provider icon, and a check mark on addresses that
    /// match GalvevelDomains. Taps are reported as a row position through ItemClick.
    /// </summary>
    public class AccountsRecAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Raised through OnClick with the index into items of the tapped row.
        /// </summary>
        public event EventHandler<int> ItemClick;
        /// <summary>
        /// Read directly by index in OnBindViewHolder and counted by ItemCount. Changes to this
        /// list appear only after the RecyclerView is notified of them.
        /// </summary>
        public List<UserLogin> items;

        /// <summary>
        /// Loaded once in the constructor and applied to every Action label, so the glyph string
        /// from FontAwesomeManager.Awesomify renders as an icon.
        /// </summary>
        global::Android.Graphics.Typeface face;
        private Context context;
        int lastPosition = -1;

        public AccountsRecAdapter(Context context, List<UserLogin> items)
        {
            this.items = items;
            this.context = context;
            face = Fonts.Get_FontAwesome(context);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView attaches the row itself; passing the
            // parent still gives the row the correct layout parameters.
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.UserSwitcher, parent, false);

            var vh = new AccountsRecAdapterViewHolder(itemView, OnClick);
            return vh;
        }

        /// <summary>
        /// Lowercases the email, then tests whether any entry of a domain list is a substring of
        /// it. GmailDomains is checked before OutlookDomains, so an address that matches both gets
        /// the Gmail icon, and anything matching neither gets the generic person drawable. Only the
        /// email side is lowercased, so list entries are compared exactly as stored. A null email
        /// throws at ToLower.
        /// </summary>
        public int GetIcon(string email)
        {
            email = email.ToLower();
            if (AppConfig.GmailDomains.Any(x => email.Contains(x)))
            {
                return Resource.Drawable.Gmail;
            }
            else
            if (AppConfig.OutlookDomains.Any(x => email.Contains(x)))
            {
                return Resource.Drawable.Outlook;
            }
            else
            {
                return Resource.Drawable.gn_person;
            }
        }

        /// <summary>
        /// Uses the same lowercase substring checks, in the same order, as GetIcon. Both
        /// domain-list branches return the same color string, and any other address gets
        /// ColorHelper.Color_Purple.
        /// </summary>
        public Color GetColor(string email)
        {
            email = email.ToLower();
            if (AppConfig.GmailDomains.Any(x => email.Contains(x)))
            {
                return Color.ParseColor("#D34537");
            }
            else
            if (AppConfig.OutlookDomains.Any(x => email.Contains(x)))
            {
                return Color.ParseColor("#D34537");
            }
            else
            {
                return Color.ParseColor(ColorHelper.Color_Purple);
            }
        }

        /// <summary>
        /// The holder always comes from OnCreateViewHolder above, so the as-cast yields an
        /// AccountsRecAdapterViewHolder. Every view is assigned on each bind because a recycled
        /// holder still shows the previous row's values.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vh = holder as AccountsRecAdapterViewHolder;
            UserLogin item = items[position];
            vh.Icon.SetImageResource(GetIcon(item.Email));
            vh.Action.Typeface = face;

            // Falls back to HtmlUtilities.GetNumber(item.Email) when Name is null, empty or
            // whitespace only.
            vh.Name.Text = !(string.IsNullOrEmpty(item.Name) || string.IsNullOrWhiteSpace(item.Name)) ? item.Name : HtmlUtilities.GetNumber(item.Email);
            vh.Email.Text = item.Email;
            // Unlike GetIcon, this checks the raw email without lowercasing it, so here the case
            // of the address matters.
            if (AppConfig.GalvevelDomains.Any(x => item.Email.Contains(x)))
            {
                vh.Action.Visibility = ViewStates.Visible;
                vh.Action.Text = FontAwesomeManager.Awesomify(FontAwesomeIcon.Check);
                // The current account's check mark is green; every other matching account gets a
                // light grey one.
                vh.Action.SetTextColor(item.Is_Current ? Color.ParseColor(ColorHelper.Color_Green) : Color.ParseColor("#CCCCCC"));

            }
            else {
                // Set explicitly because a recycled holder may still have its Action visible from
                // an earlier row. Gone also removes the space the label takes up.
                vh.Action.Visibility = ViewStates.Gone;
            }
        }

        private void setAnimation(RecyclerView.ViewHolder holder, int position)
        {
            var animation = AnimationUtils.LoadAnimation(context, (position > lastPosition) ? Resource.Animation.up_from_bottom : Resource.Animation.fade_in);
            holder.ItemView.StartAnimation(animation);
            lastPosition = position;
        }

        public override int ItemCount
        {
            get { return items.Count; }
        }

        /// <summary>
        /// The null check lets a tap pass quietly when nothing has subscribed to ItemClick.
        /// </summary>
        void OnClick(int position)
        {
            if (ItemClick != null)
                ItemClick(this, position);
        }
    }

    /// <summary>
    /// Holds the views of a MySMSCardDues row. Item is set by UpdateDues, so the click payloads
    /// carry the bound card.
    /// </summary>
    public class DuesCardHolder : RecyclerView.ViewHolder
    {
        public ImageView Logo { get; private set; }
        public LinearLayout Options { get; private set; }
        public TextView DuesProvider { get; private set; }
        public TextView DuesAmount { get; private set; }
        public TextView DuesNumber { get; private set; }
        public TextView DuesDate { get; private set; }
        public TextView Date_Day { get; private set; }
        public TextView Date_Date { get; private set; }
        public TextView Date_Month { get; private set; }
        public SingleFilterCards Item { get; set; }

        /// <summary>
        /// listener receives taps on the whole row and listener_options receives taps on the
        /// Options area. MySMSListAdapter passes OnClickFull and OnClick in that order.
        /// </summary>
        public DuesCardHolder(View itemView, Action<ViewClick> listener, Action<ViewClick> listener_options) : base(itemView)
        {
            // Locate and cache view references:
            Logo = itemView.FindViewById<ImageView>(Resource.Id.DuesLogo);
            Options = itemView.FindViewById<LinearLayout>(Resource.Id.Options);
            DuesProvider = itemView.FindViewById<TextView>(Resource.Id.DuesProvider);
            DuesAmount = itemView.FindViewById<TextView>(Resource.Id.DuesAmount);
            DuesNumber = itemView.FindViewById<TextView>(Resource.Id.DuesNumber);
            DuesDate = itemView.FindViewById<TextView>(Resource.Id.DuesDate);
            Date_Day = itemView.FindViewById<TextView>(Resource.Id.Date_Day);
            Date_Date = itemView.FindViewById<TextView>(Resource.Id.Date_Date);
            Date_Month = itemView.FindViewById<TextView>(Resource.Id.Date_Month);
            // AdapterPosition is read at tap time. RecyclerView reports NO_POSITION (-1) while the
            // row's adapter position is not yet known, so consumers should check Position before
            // indexing.
            itemView.Click += (object sender, EventArgs e) => listener(new ViewClick { Position = base.AdapterPosition, View = itemView, Item = Item });
            // The payload's View is the Options layout rather than the row, so a consumer can
            // anchor UI to the tapped control.
            Options.Click += (object sender, EventArgs e) => listener_options(new ViewClick { Position = base.AdapterPosition, View = Options, Item = Item });

        }
    }

    /// <summary>
    /// Holds the views of a MySMSCardOffers row, which OnCreateViewHolder uses for any cover
    /// without a case of its own. Item is set by UpdateOffer.
    /// </summary>
    public class OffersCardHolder : RecyclerView.ViewHolder
    {
        public ImageView Logo { get; private set; }
        public LinearLayout Options { get; private set; }
        public TextView OffersDate { get; private set; }
        public TextView OffersFrom { get; private set; }
        public TextView OffersMessage { get; private set; }

        public SingleFilterCards Item { get; set; }

        public OffersCardHolder(View itemView, Action<ViewClick> listener, Action<ViewClick> listener_options) : base(itemView)
        {
            // Locate and cache view references:
            Logo = itemView.FindViewById<ImageView>(Resource.Id.OffersLogo);
            Options = itemView.FindViewById<LinearLayout>(Resource.Id.Options);
            OffersDate = itemView.FindViewById<TextView>(Resource.Id.OffersDate);
            OffersFrom = itemView.FindViewById<TextView>(Resource.Id.OffersFrom);
            OffersMessage = itemView.FindViewById<TextView>(Resource.Id.OffersMessage);


            // Row and Options taps build separate ViewClick payloads, reading the adapter position
            // and Item at the moment of the tap, as the other card holders do.
            itemView.Click += (object sender, EventArgs e) => listener(new ViewClick { Position = base.AdapterPosition, View = itemView, Item = Item });
            Options.Click += (object sender, EventArgs e) => listener_options(new ViewClick { Position = base.AdapterPosition, View = Options, Item = Item });

        }
    }

    /// <summary>
    /// Holds the views of a MySMSCardBank row, which both the Finance and Bank covers use. Item is
    /// set by UpdateBank.
    /// </summary>
    public class BankCardHolder : RecyclerView.ViewHolder
    {
        public ImageView Logo { get; private set; }
        public LinearLayout Options { get; private set; }

        public TextView BankBalance { get; private set; }
        public TextView BankName { get; private set; }
        public TextView BankAccount { get; private set; }

        public SingleFilterCards Item { get; set; }

        public BankCardHolder(View itemView, Action<ViewClick> listener, Action<ViewClick> listener_options) : base(itemView)
        {
            // Locate and cache view references:
            Logo = itemView.FindViewById<ImageView>(Resource.Id.Logo);
            Options = itemView.FindViewById<LinearLayout>(Resource.Id.Options);
            BankBalance = itemView.FindViewById<TextView>(Resource.Id.Balance);
            BankName = itemView.FindViewById<TextView>(Resource.Id.BankName);
            BankAccount = itemView.FindViewById<TextView>(Resource.Id.Account);
            itemView.Click += (object sender, EventArgs e) => listener(new ViewClick { Position = base.AdapterPosition, View = itemView, Item = Item });
            Options.Click += (object sender, EventArgs e) => listener_options(new ViewClick { Position = base.AdapterPosition, View = Options, Item = Item });

        }
    }

    /// <summary>
    /// Holds the views of a MySMSCardCredit row for the Credit cover. Item is set by UpdateCard.
    /// </summary>
    public class CreditCardHolder : RecyclerView.ViewHolder
    {
        public ImageView Logo { get; private set; }
        public LinearLayout Options { get; private set; }

        public TextView CreditBalance { get; private set; }
        public TextView CreditName { get; private set; }
        public TextView CreditNumber { get; private set; }

        public SingleFilterCards Item { get; set; }

        public CreditCardHolder(View itemView, Action<ViewClick> listener, Action<ViewClick> listener_options) : base(itemView)
        {
            // Locate and cache view references:
            Logo = itemView.FindViewById<ImageView>(Resource.Id.CardLogo);
            Options = itemView.FindViewById<LinearLayout>(Resource.Id.Options);
            CreditBalance = itemView.FindViewById<TextView>(Resource.Id.CardBalance);
            CreditName = itemView.FindViewById<TextView>(Resource.Id.CardName);
            CreditNumber = itemView.FindViewById<TextView>(Resource.Id.CardNo);
            itemView.Click += (object sender, EventArgs e) => listener(new ViewClick { Position = base.AdapterPosition, View = itemView, Item = Item });
            Options.Click += (object sender, EventArgs e) => listener_options(new ViewClick { Position = base.AdapterPosition, View = Options, Item = Item });

        }
    }

    /// <summary>
    /// Holds the views of a MySMSCardOrderDelivery row for the Order cover. The three Date_ fields
    /// receive the day, date and month parts produced in UpdateOrder.
    /// </summary>
    public class OrderCardHolder : RecyclerView.ViewHolder
    {
        public ImageView Logo { get; private set; }
        public LinearLayout Options { get; private set; }
        public TextView OrderName { get; private set; }
        public TextView OrderContact { get; private set; }
        public TextView OrderNumber { get; private set; }
        public TextView Date_Day { get; private set; }
        public TextView Date_Date { get; private set; }
        public TextView Date_Month { get; private set; }
        public SingleFilterCards Item { get; set; }

        public OrderCardHolder(View itemView, Action<ViewClick> listener, Action<ViewClick> listener_options) : base(itemView)
        {
            // Locate and cache view references:
            Logo = itemView.FindViewById<ImageView>(Resource.Id.OrderLogo);
            Options = itemView.FindViewById<LinearLayout>(Resource.Id.Options);
            OrderName = itemView.FindViewById<TextView>(Resource.Id.OrderName);
            OrderContact = itemView.FindViewById<TextView>(Resource.Id.OrderContact);
            OrderNumber = itemView.FindViewById<TextView>(Resource.Id.OrderNumber);
            Date_Day = itemView.FindViewById<TextView>(Resource.Id.Date_Day);
            Date_Date = itemView.FindViewById<TextView>(Resource.Id.Date_Date);
            Date_Month = itemView.FindViewById<TextView>(Resource.Id.Date_Month);
            itemView.Click += (object sender, EventArgs e) => listener(new ViewClick { Position = base.AdapterPosition, View = itemView, Item = Item });
            Options.Click += (object sender, EventArgs e) => listener_options(new ViewClick { Position = base.AdapterPosition, View = Options, Item = Item });

        }
    }

    /// <summary>
    /// Shows a mixed list of SingleFilterCards, picking the row layout and holder class from each
    /// card's SpecialCardCover and filling it from the card's parsed Values.
    /// </summary>
    public class MySMSListAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Raised for taps on a card's Options area, through OnClick.
        /// </summary>
        public event EventHandler<ViewClick> ItemClick;
        /// <summary>
        /// Raised for taps anywhere on a card row, through OnClickFull.
        /// </summary>
        public event EventHandler<ViewClick> ItemClickFull;
        public List<SingleFilterCards> items;

        /// <summary>
        /// The library's shared singleton loader. Every Update method uses it to load card.Logo
        /// into the holder's ImageView.
        /// </summary>
        Com.Nostra13.Universalimageloader.Core.ImageLoader imageLoader;


        private Context context;
        int lastPosition = -1;
        SpecialCardGroup cardGroup;
        public MySMSListAdapter(Context context, SpecialCardGroup cardGroup, List<SingleFilterCards> items)
        {
            this.items = items;
            this.context = context;
            this.cardGroup = cardGroup;


            imageLoader = Com.Nostra13.Universalimageloader.Core.ImageLoader.Instance;
            imageLoader.HandleSlowNetwork(true);

        }

        /// <summary>
        /// Returns the numeric SpecialCardCover of the card. RecyclerView only hands a recycled
        /// holder to rows of the same view type, so each cover keeps getting the holder class that
        /// OnCreateViewHolder built for it.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            var sr = items[position];
            var cover = BConstants.ParseSpecialCardCover(sr.CType);
            return (int)cover;
        }

        /// <summary>
        /// Builds the layout and holder for a view type produced by GetItemViewType. Event and
        /// Train share the train layout and TrainCardHolder, and Finance and Bank share the bank
        /// layout and BankCardHolder. Any other value falls through to the offers layout.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = null;

            switch ((SpecialCardCover)viewType)
            {
                case SpecialCardCover.Dues:
                    itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.MySMSCardDues, parent, false);
                    // Argument order matters here: OnClickFull becomes the whole-row listener and
                    // OnClick becomes the Options listener.
                    return new DuesCardHolder(itemView, OnClickFull, OnClick);
                case SpecialCardCover.Event:
                    itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.MySMSCardTrain, parent, false);
                    return new TrainCardHolder(itemView, OnClickFull, OnClick);
                case SpecialCardCover.Flight:
                    itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.MySMSCardFlight, parent, false);
                    return new FlightCardHolder(itemView, OnClickFull, OnClick);
                case SpecialCardCover.Train:
                    itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.MySMSCardTrain, parent, false);
                    return new TrainCardHolder(itemView, OnClickFull, OnClick);
                case SpecialCardCover.Finance:
                    itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.MySMSCardBank, parent, false);
                    return new BankCardHolder(itemView, OnClickFull, OnClick);
                case SpecialCardCover.Bank:
                    itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.MySMSCardBank, parent, false);
                    return new BankCardHolder(itemView, OnClickFull, OnClick);
                case SpecialCardCover.Order:
                    itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.MySMSCardOrderDelivery, parent, false);
                    return new OrderCardHolder(itemView, OnClickFull, OnClick);
                case SpecialCardCover.Credit:
                    itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.MySMSCardCredit, parent, false);
                    return new CreditCardHolder(itemView, OnClickFull, OnClick);
                default:
                    itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.MySMSCardOffers, parent, false);
                    return new OffersCardHolder(itemView, OnClickFull, OnClick);
            }
        }

        /// <summary>
        /// Fills a travel card from the card's parsed Values: index 1 goes to the vehicle, 2 to the
        /// PNR field and 8 to the route, and the boarding text comes from
        /// GetSFCValueTravelDateTime. When the card is null or its Values are empty, nothing is
        /// written, so the holder keeps whatever it showed before.
        /// </summary>
        private void UpdateTrain(TrainCardHolder vh, SingleFilterCards card)
        {
            if (card != null && !string.IsNullOrEmpty(card.Values))
            {
                vh.Item = card;
                var svals = SFC_Values.ParseList(card.Values);
                vh.TravelVehicle.Text = SFCHelper.GetSFCValue(svals, 1);
                vh.TravelPNR.Text = SFCHelper.GetSFCValue(svals, 2);
                vh.TravelBoarding.Text = SFCHelper.GetSFCValueTravelDateTime(svals);
                vh.TravelRoute.Text = SFCHelper.GetSFCValue(svals, 8);


                string[] res = SFCHelper.GetSFCValueDate(card.Date);
                // A non-empty result is assumed to hold the day, date and month at indexes 0, 1
                // and 2. Anything shorter than three elements throws here.
                if (res != null && res.Count() > 0)
                {
                    vh.Date_Day.Text = res[0];
                    vh.Date_Date.Text = res[1];
                    vh.Date_Month.Text = res[2];
                }


                // Invisible keeps the logo's space in the layout, so rows with and without a logo
                // stay aligned.
                if (!string.IsNullOrEmpty(card.Logo))
                {
                    vh.Logo.Visibility = ViewStates.Visible;
                    // Utility.ImageLoaderOptions is given the gn_placeholder drawable, which the
                    // card shows in place of its logo image.
                    imageLoader.DisplayImage(card.Logo, vh.Logo, Utility.ImageLoaderOptions(Resource.Drawable.gn_placeholder));
                }
                else
                {
                    vh.Logo.Visibility = ViewStates.Invisible;
                }
            }
        }
        /// <summary>
        /// Same steps and value indexes as UpdateTrain, but for the FlightCardHolder built for the
        /// Flight cover.
        /// </summary>
        private void UpdateFlight(FlightCardHolder vh, SingleFilterCards card)
        {
            if (card != null && !string.IsNullOrEmpty(card.Values))
            {
                vh.Item = card;
                var svals = SFC_Values.ParseList(card.Values);
                vh.TravelVehicle.Text = SFCHelper.GetSFCValue(svals, 1);
                vh.TravelPNR.Text = SFCHelper.GetSFCValue(svals, 2);
                vh.TravelBoarding.Text = SFCHelper.GetSFCValueTravelDateTime(svals);
                vh.TravelRoute.Text = SFCHelper.GetSFCValue(svals, 8);


                string[] res = SFCHelper.GetSFCValueDate(card.Date);
                if (res != null && res.Count() > 0)
                {
                    vh.Date_Day.Text = res[0];
                    vh.Date_Date.Text = res[1];
                    vh.Date_Month.Text = res[2];
                }

                if (!string.IsNullOrEmpty(card.Logo))
                {
                    vh.Logo.Visibility = ViewStates.Visible;
                    imageLoader.DisplayImage(card.Logo, vh.Logo, Utility.ImageLoaderOptions(Resource.Drawable.gn_placeholder));
                }
                else
                {
                    vh.Logo.Visibility = ViewStates.Invisible;
                }
            }
        }

        /// <summary>
        /// Reads the provider from value index 1, the amount from 3, the due-date text from 4 and
        /// the number from 5. The header date parts come from card.Date, not from Values.
        /// </summary>
        private void UpdateDues(DuesCardHolder vh, SingleFilterCards card)
        {
            if (card != null && !string.IsNullOrEmpty(card.Values))
            {
                vh.Item = card;
                var svals = SFC_Values.ParseList(card.Values);
                vh.DuesAmount.Text = SFCHelper.GetSFCValue(svals, 3);
                vh.DuesNumber.Text = SFCHelper.GetSFCValue(svals, 5);
                vh.DuesProvider.Text = SFCHelper.GetSFCValue(svals, 1);
                vh.DuesDate.Text = SFCHelper.GetSFCValue(svals, 4);

                string[] res = SFCHelper.GetSFCValueDate(card.Date);
                if (res != null && res.Count() > 0)
                {
                    vh.Date_Day.Text = res[0];
                    vh.Date_Date.Text = res[1];
                    vh.Date_Month.Text = res[2];
                }

                if (!string.IsNullOrEmpty(card.Logo))
                {
                    vh.Logo.Visibility = ViewStates.Visible;
                    imageLoader.DisplayImage(card.Logo, vh.Logo, Utility.ImageLoaderOptions(Resource.Drawable.gn_placeholder));
                }
                else
                {
                    vh.Logo.Visibility = ViewStates.Invisible;
                }
            }
        }

        /// <summary>
        /// Reads the name, number and contact from value indexes 1, 2 and 3. Unlike the travel and
        /// dues cards, the header date comes from value index 4 through the GetSFCValueDate
        /// overload that takes the parsed values.
        /// </summary>
        private void UpdateOrder(OrderCardHolder vh, SingleFilterCards card)
        {
            if (card != null && !string.IsNullOrEmpty(card.Values))
            {
                vh.Item = card;
                var svals = SFC_Values.ParseList(card.Values);

                vh.OrderName.Text = SFCHelper.GetSFCValue(svals, 1);
                vh.OrderNumber.Text = SFCHelper.GetSFCValue(svals, 2);
                vh.OrderContact.Text = SFCHelper.GetSFCValue(svals, 3);
                string[] res = SFCHelper.GetSFCValueDate(svals, 4);
                if (res != null && res.Count() > 0)
                {
                    vh.Date_Day.Text = res[0];
                    vh.Date_Date.Text = res[1];
                    vh.Date_Month.Text = res[2];
                }

                if (!string.IsNullOrEmpty(card.Logo))
                {
                    vh.Logo.Visibility = ViewStates.Visible;
                    imageLoader.DisplayImage(card.Logo, vh.Logo, Utility.ImageLoaderOptions(Resource.Drawable.gn_placeholder));
                }
                else
                {
                    vh.Logo.Visibility = ViewStates.Invisible;
                }
            }
        }

        /// <summary>
        /// The account text comes from GetSFCValueAccount, which is given value index 2 and
        /// card.Key, and the bank name comes from index 1.
        /// </summary>
        private void UpdateBank(BankCardHolder vh, SingleFilterCards card)
        {
            if (card != null && !string.IsNullOrEmpty(card.Values))
            {
                vh.Item = card;
                var svals = SFC_Values.ParseList(card.Values);
                vh.BankAccount.Text = SFCHelper.GetSFCValueAccount(svals, 2, card.Key);
                vh.BankName.Text = SFCHelper.GetSFCValue(svals, 1);

                if (!string.IsNullOrEmpty(card.Logo))
                {
                    vh.Logo.Visibility = ViewStates.Visible;
                    imageLoader.DisplayImage(card.Logo, vh.Logo, Utility.ImageLoaderOptions(Resource.Drawable.gn_placeholder));
                }
                else
                {
                    vh.Logo.Visibility = ViewStates.Invisible;
                }
            }
        }

        /// <summary>
        /// Fills a credit card row the same way UpdateBank fills a bank row: the number comes from
        /// value index 2 together with card.Key, and the name from index 1.
        /// </summary>
        private void UpdateCard(CreditCardHolder vh, SingleFilterCards card)
        {
            if (card != null && !string.IsNullOrEmpty(card.Values))
            {
                vh.Item = card;
                var svals = SFC_Values.ParseList(card.Values);
                vh.CreditNumber.Text = SFCHelper.GetSFCValueAccount(svals, 2, card.Key);
                vh.CreditName.Text = SFCHelper.GetSFCValue(svals, 1);

                if (!string.IsNullOrEmpty(card.Logo))
                {
                    vh.Logo.Visibility = ViewStates.Visible;
                    imageLoader.DisplayImage(card.Logo, vh.Logo, Utility.ImageLoaderOptions(Resource.Drawable.gn_placeholder));
                }
                else
                {
                    vh.Logo.Visibility = ViewStates.Invisible;
                }
            }
        }

        /// <summary>
        /// The date is passed through CheckDateWithRegex and then GetDateTimeRaw with 0. The sender
        /// comes from CTitle and the body from Full. With no logo URL, the row shows the gn_offers
        /// drawable instead of being hidden, so the logo's visibility is never changed here.
        /// </summary>
        private void UpdateOffer(OffersCardHolder vh, SingleFilterCards card)
        {
            if (card != null && !string.IsNullOrEmpty(card.Values))
            {
                vh.Item = card;
                vh.OffersDate.Text = SpecialFormatDate.GetDateTimeRaw(SpecialFormatDate.CheckDateWithRegex(card.Date), 0);
                vh.OffersFrom.Text = card.CTitle;
                vh.OffersMessage.Text = card.Full;
                if (!string.IsNullOrEmpty(card.Logo))
                {
                    imageLoader.DisplayImage(card.Logo, vh.Logo, Utility.ImageLoaderOptions(Resource.Drawable.gn_placeholder));
                }
                else
                {
                    vh.Logo.SetImageResource(Resource.Drawable.gn_offers);
                }
            }
        }

        /// <summary>
        /// Derives the cover from CType exactly as GetItemViewType does, so each as-cast matches
        /// the holder that OnCreateViewHolder created. If the two mappings ever disagreed, the cast
        /// would give null and the Update method would throw at its first use of vh.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var card = items[position];
            SpecialCardCover cardCover = BConstants.ParseSpecialCardCover(card.CType);
            switch (cardCover)
            {
                case SpecialCardCover.Dues:
                    var dues = holder as DuesCardHolder;
                    UpdateDues(dues, card);
                    break;
                // Event cards are bound as train cards, in line with the TrainCardHolder that
                // OnCreateViewHolder creates for them.
                case SpecialCardCover.Event:
                    var events = holder as TrainCardHolder;
                    UpdateTrain(events, card);
                    break;
                case SpecialCardCover.Train:
                    var train = holder as TrainCardHolder;
                    UpdateTrain(train, card);
                    break;
                case SpecialCardCover.Flight:
                    var flight = holder as FlightCardHolder;
                    UpdateFlight(flight, card);
                    break;
                case SpecialCardCover.Finance:
                    var finance = holder as BankCardHolder;
                    UpdateBank(finance, card);
                    break;
                case SpecialCardCover.Bank:
                    var bank = holder as BankCardHolder;
                    UpdateBank(bank, card);
                    break;
                case SpecialCardCover.Credit:
                    var credit = holder as CreditCardHolder;
                    UpdateCard(credit, card);
                    break;
                case SpecialCardCover.Order:
                    var order = holder as OrderCardHolder;
                    UpdateOrder(order, card);
                    break;
                default:
                    var offers = holder as OffersCardHolder;
                    UpdateOffer(offers, card);
                    break;
            }
        }

        private void setAnimation(RecyclerView.ViewHolder holder, int position)
        {
            var animation = AnimationUtils.LoadAnimation(context, (position > lastPosition) ? Resource.Animation.up_from_bottom : Resource.Animation.fade_in);
            holder.ItemView.StartAnimation(animation);
            lastPosition = position;
        }

        public override int ItemCount
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Receives Options-area taps from every card holder and forwards them to ItemClick when
        /// something has subscribed.
        /// </summary>
        void OnClick(ViewClick position)
        {
            if (ItemClick != null)
                ItemClick(this, position);
        }

        /// <summary>
        /// Receives whole-row taps from every card holder and forwards them to ItemClickFull when
        /// something has subscribed.
        /// </summary>
        void OnClickFull(ViewClick position)
        {
            if (ItemClickFull != null)
                ItemClickFull(this, position);
        }
    }
}

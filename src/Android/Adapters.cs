/*
 * RecyclerView adapters and view holders for several Android lists. Two one-row placeholder
 * adapters show a message when a list is empty. A business list picks one of two layouts from a
 * home flag. A mail inbox list turns null entries into loading footer rows, and an attachment list
 * shows download state. Each adapter keeps the list reference it was given, and its Add/Remove
 * helpers change that list before sending the matching Notify call, so RecyclerView's view of the
 * positions stays in step. View holders look up their child views once and send clicks to private
 * adapter methods, which raise public events carrying a position or a ViewClick. Holders are
 * recycled, so the bind code sets each visual property on every branch.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Text;
using Android.Support.V4.Widget;
using Com.Nostra13.Universalimageloader.Core;

namespace Shared.Sydero.Android
{
	/// <summary>
	/// Placeholder adapter that always reports exactly one row, which shows the message given to
	/// the constructor.
	/// </summary>
	public class EmptyViewAdapter : RecyclerView.Adapter
	{
		Context context;
		string message;
		public EmptyViewAdapter(Context context,string message)
		{
			this.context = context;
			this.message = message;
		}
		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			View itemView = LayoutInflater.From(parent.Context).
						Inflate(Resource.Layout.EmptyView, parent, false);

			EmptyViewHolder vh = new EmptyViewHolder(itemView
				);

			return vh;
		}
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var vh = holder as EmptyViewHolder;
			// The message goes through Utility.GetFormatted and is set as formatted text rather
			// than plain text.
			vh.EmtyText.TextFormatted = Utility.GetFormatted (message);
			// The text appearance is applied first and the gray colour after it, so the
			// appearance's own text colour cannot replace the gray.
			TextViewCompat.SetTextAppearance (vh.EmtyText, Resource.Style.TextAppearance_AppCompat_Small);
			vh.EmtyText.SetTextColor(Color.ParseColor("#888888"));
		}


		/// <summary>
		/// Fixed at one, so the placeholder row is shown whatever the message is.
		/// </summary>
		public override int ItemCount
		{
			get { return 1; }
		}
	}

	/// <summary>
	/// One-row placeholder with an image layout. The holder is built with OnClick, so taps on it
	/// come back as ItemClick events carrying the row position.
	/// </summary>
	public class EmptyImageViewAdapter : RecyclerView.Adapter
	{
		public event EventHandler<int> ItemClick;

		Context context;
		string message;
		bool HideAction = false;
		public EmptyImageViewAdapter(Context context,string message,bool HideAction)
		{
			this.context = context;
			this.message = message;
			this.HideAction = HideAction;
		}
		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			View itemView = LayoutInflater.From(parent.Context).
						Inflate(Resource.Layout.emptyimageview_layout, parent, false);

			EmptyImageViewHolder vh = new EmptyImageViewHolder(itemView,OnClick
				);
			return vh;
		}
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var vh = holder as EmptyImageViewHolder;
			vh.Title.TextFormatted = Utility.GetFormatted (message );
			// Hides the action area each time the row is bound.
			vh.ActionLayout.Visibility = ViewStates.Gone;
		}
		public override int ItemCount
		{
			get { return 1; }
		}
		/// <summary>
		/// Raises ItemClick only when a handler is attached, so a click with no subscriber does
		/// nothing.
		/// </summary>
		void OnClick(int position)
		{
			if(ItemClick!=null)
				ItemClick(this,position);
		}
	}

	/// <summary>
	/// Footer row holder. MailInboxAdapterAlter creates it for null list entries, and its bind step
	/// fills in the loading text.
	/// </summary>
	public class LoadingViewHolder : RecyclerView.ViewHolder
	{
		public ProgressBar LoadingBar { get; private set; }
		public TextView LoadingText { get; private set; }
		public LoadingViewHolder(View itemView) : base(itemView)
		{
			LoadingText = itemView.FindViewById<TextView>(Resource.Id.txt_loading);
			LoadingBar = itemView.FindViewById<ProgressBar>(Resource.Id.loading_bar);
		}
	}
	/// <summary>
	/// Holds a position together with a BType value.
	/// </summary>
	public class BHandler
	{
		public int Position { set; get; }
		public BType Type { set; get; }
	}
	/// <summary>
	/// Holder for the home layout of the business list. Four tap areas (three actions and the
	/// label) each report through their own listener.
	/// </summary>
	public class MailBusinessAdapterViewHolderHome : RecyclerView.ViewHolder
	{
		public ImageView Icon { get; private set; }
		public TextView Title { get; private set; }
		public TextView SubTitle { get; private set; }
		public ImageView Icon1 { get; private set; }
		public ImageView Icon2 { get; private set; }
		public ImageView Icon3 { get; private set; }
		public TextView Label1 { get; private set; }
		public TextView Label2 { get; private set; }
		public TextView Label3 { get; private set; }
		public LinearLayout Label_Layout { get; private set; }
		public RelativeLayout Layout1 { get; private set; }
		public RelativeLayout Layout2 { get; private set; }
		public RelativeLayout Layout3 { get; private set; }
		public LinearLayout parentlayout { get; private set; }
		public LinearLayout subtitle_layout { get; private set; }
		/// <summary>
		/// Set by MailBusinessAdapter.OnBindViewHolder, so a click reports the item most recently
		/// bound to this recycled holder.
		/// </summary>
		public BusinessMailWithCounts Item { get; set; }
		public MailBusinessAdapterViewHolderHome (View itemView, Action<ViewClick> listener1, Action<ViewClick> listener2, Action<ViewClick> listener3, Action<ViewClick> listenerlabel) : base(itemView)
		{
			Label_Layout = itemView.FindViewById<LinearLayout> (Resource.Id.b_label_layout );
			Layout1 = itemView.FindViewById<RelativeLayout> (Resource.Id.b_layout1 );
			Layout2 = itemView.FindViewById<RelativeLayout> (Resource.Id.b_layout2 );
			Layout3 = itemView.FindViewById<RelativeLayout> (Resource.Id.b_layout3 );
			Icon = itemView.FindViewById<ImageView>(Resource.Id.b_icon);
			Title = itemView.FindViewById<TextView>(Resource.Id.txtname);
			SubTitle = itemView.FindViewById<TextView>(Resource.Id.b_subtitle);
			Icon1 = itemView.FindViewById<ImageView> (Resource.Id.b_icon1);
			Icon2 = itemView.FindViewById<ImageView> (Resource.Id.b_icon2);
			Icon3 = itemView.FindViewById<ImageView> (Resource.Id.b_icon3);
			Label1 = itemView.FindViewById<TextView> (Resource.Id.txtname1);
			Label2 = itemView.FindViewById<TextView> (Resource.Id.txtname2);
			Label3 = itemView.FindViewById<TextView> (Resource.Id.txtname3);
			parentlayout = itemView.FindViewById<LinearLayout> (Resource.Id.b_parent_layout );
			subtitle_layout = itemView.FindViewById<LinearLayout> (Resource.Id.b_subtitle_layout );
			// AdapterPosition is read when the tap happens, not when the holder is created, so the
			// reported position stays right after rows are inserted or removed.
			Layout1.Click += (object o,EventArgs s) => {	  
				listener1(new ViewClick { Position = base.AdapterPosition,View = Layout1 , Item = this.Item});
			}; 
			Layout2.Click += (object o,EventArgs s) => {	  
				listener2(new ViewClick { Position = base.AdapterPosition,View = Layout2 ,  Item = this.Item});
			};
			Layout3.Click += (object o,EventArgs s) => {	  
				listener3(new ViewClick { Position = base.AdapterPosition,View = Layout3 ,  Item = this.Item});
			};
			Label_Layout.Click += (object o,EventArgs s) => {	  
				listenerlabel(new ViewClick { Position = base.AdapterPosition,View = Label_Layout ,  Item = this.Item});
			};
		}

	}
	/// <summary>
	/// Holder for the non-home business layout. It differs from the home holder in that Layout3 is
	/// a LinearLayout and there is no subtitle layout, so the view types must match the
	/// BusinessView layout.
	/// </summary>
	public class MailBusinessAdapterViewHolder : RecyclerView.ViewHolder
	{
		public ImageView Icon { get; private set; }
		public TextView Title { get; private set; }
		public TextView SubTitle { get; private set; }
		public ImageView Icon1 { get; private set; }
		public ImageView Icon2 { get; private set; }
		public ImageView Icon3 { get; private set; }
		public TextView Label1 { get; private set; }
		public TextView Label2 { get; private set; }
		public TextView Label3 { get; private set; }
		public LinearLayout Label_Layout { get; private set; }
		public RelativeLayout Layout1 { get; private set; }
		public RelativeLayout Layout2 { get; private set; }
		public LinearLayout Layout3 { get; private set; }
		public LinearLayout parentlayout { get; private set; }
		public BusinessMailWithCounts Item { get; set; }

		public MailBusinessAdapterViewHolder (View itemView, Action<ViewClick> listener1, Action<ViewClick> listener2, Action<ViewClick> listener3, Action<ViewClick> listenerlabel) : base(itemView)
		{
			Label_Layout = itemView.FindViewById<LinearLayout> (Resource.Id.b_label_layout );
			Layout1 = itemView.FindViewById<RelativeLayout> (Resource.Id.b_layout1 );
			Layout2 = itemView.FindViewById<RelativeLayout> (Resource.Id.b_layout2 );
			Layout3 = itemView.FindViewById<LinearLayout> (Resource.Id.b_layout3 );
			Icon = itemView.FindViewById<ImageView>(Resource.Id.b_icon);
			Title = itemView.FindViewById<TextView>(Resource.Id.txtname);
			SubTitle = itemView.FindViewById<TextView>(Resource.Id.b_subtitle);
			Icon1 = itemView.FindViewById<ImageView> (Resource.Id.b_icon1);
			Icon2 = itemView.FindViewById<ImageView> (Resource.Id.b_icon2);
			Icon3 = itemView.FindViewById<ImageView> (Resource.Id.b_icon3);
			Label1 = itemView.FindViewById<TextView> (Resource.Id.txtname1);
			Label2 = itemView.FindViewById<TextView> (Resource.Id.txtname2);
			Label3 = itemView.FindViewById<TextView> (Resource.Id.txtname3);
			parentlayout = itemView.FindViewById<LinearLayout> (Resource.Id.b_parent_layout );
			// Like the home holder, each tap builds a ViewClick from the current AdapterPosition,
			// the tapped view and the bound item.
			Layout1.Click += (object o,EventArgs s) => {	  
				listener1(new ViewClick { Position = base.AdapterPosition,View = Layout1 , Item = this.Item});
			}; 
			Layout2.Click += (object o,EventArgs s) => {	  
				listener2(new ViewClick { Position = base.AdapterPosition,View = Layout2 ,  Item = this.Item});
			};
			Layout3.Click += (object o,EventArgs s) => {	  
				listener3(new ViewClick { Position = base.AdapterPosition,View = Layout3 ,  Item = this.Item});
			};
			Label_Layout.Click += (object o,EventArgs s) => {	  
				listenerlabel(new ViewClick { Position = base.AdapterPosition,View = Label_Layout ,  Item = this.Item});
			};
		}

	}
	/// <summary>
	/// Business list adapter. The ishome flag is set once in the constructor, so OnCreateViewHolder
	/// and OnBindViewHolder always agree on which holder type to create and cast to.
	/// </summary>
	public class MailBusinessAdapter : RecyclerView.Adapter
	{
		/// <summary>
		/// Same list instance the caller passed in; Remove, Add and SetRead change it in place.
		/// </summary>
		public List<BusinessMailWithCounts> items;
		public event EventHandler<ViewClick> Click_Action1;
		public event EventHandler<ViewClick> Click_Action2;
		public event EventHandler<ViewClick> Click_Label;
		public event EventHandler<ViewClick> Click_Action3;

		Context context;
		/// <summary>
		/// Last position animated by setAnimation. Starting at -1 makes the first animated row
		/// count as moving down the list.
		/// </summary>
		int lastPosition = -1;
		/// <summary>
		/// Tint colours for the action icons in the non-home layout: Enabled when the row has
		/// content of that kind, Disabled when its count is zero.
		/// </summary>
		Color Enabled = Color.ParseColor ("#767676");
		Color Disabled = Color.ParseColor ("#CBCBCB");
		ImageLoader imageLoader;
		bool ishome = false;

		public MailBusinessAdapter(Context context, List<BusinessMailWithCounts> items,bool ishome)
		{
			this.items = items;
			this.context = context;
			this.ishome = ishome;
			imageLoader = ImageLoader.Instance;
			// Turns on Universal Image Loader's slow-network handling on the shared ImageLoader
			// instance used for the logos.
			imageLoader.HandleSlowNetwork (true);
		}
		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			if (ishome) {
				View itemView = LayoutInflater.From (parent.Context).
						Inflate (Resource.Layout.BusinessView_home, parent, false);

				MailBusinessAdapterViewHolderHome vh = new MailBusinessAdapterViewHolderHome (itemView,
					                                      OnClick_Action1, OnClick_Action2, OnClick_Action3, OnClick_Label);
				return vh;
			} else  {
				View itemView = LayoutInflater.From (parent.Context).
						Inflate (Resource.Layout.BusinessView, parent, false);

				MailBusinessAdapterViewHolder vh = new MailBusinessAdapterViewHolder (itemView,
					                                   OnClick_Action1, OnClick_Action2, OnClick_Action3, OnClick_Label );

				return vh;
			}
		}
		/// <summary>
		/// Removes the entry and then notifies that single position so the row animates out.
		/// Calling it with an index outside the list throws.
		/// </summary>
		public void Remove(int position){
			this.items.RemoveAt (position);
			NotifyItemRemoved (position);
		}
		/// <summary>
		/// Sets the analyzer status to 0 and rebinds the row, so OnBindViewHolder works out the
		/// icons and subtitle again. If the item or its analyzer is null, nothing changes.
		/// </summary>
		public void SetRead(int pos){
			var p = items [pos];
			if (p != null && p.Analyzer != null) {
				p.Analyzer.Status = 0;
				NotifyItemChanged (pos);
			}
		}
		public void SetRead(string orgid){
			// Finds the item and its index with two separate scans. If no OrgId matches, p is
			// null, so the -1 index is never passed to NotifyItemChanged.
			var p = items.Find (x => x.Business.OrgId == orgid);
			var pos = items.FindIndex(x => x.Business.OrgId == orgid);
			if (p != null && p.Analyzer != null) {
				p.Analyzer.Status = 0;
				NotifyItemChanged (pos);
			}
		}
		/// <summary>
		/// Inserts at the given index and then notifies, so positions after it shift by one. For
		/// example, inserting at 2 moves the old row 2 to row 3.
		/// </summary>
		public void Add(BusinessMailWithCounts text,int position){
			this.items.Insert (position, text);
			NotifyItemInserted (position);
		}
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var ems = items [position];
			var p = ems.Business;

			// Both branches set the same title, labels and logo. They differ only in how they show
			// whether each action is active: the home layout uses alpha, the other layout uses a
			// colour filter.
			if (ishome) {
				var vh = holder as MailBusinessAdapterViewHolderHome;

				vh.Item = ems;
				vh.Label1.Text = LanguageConstants.Business_Label_action1;
				vh.Label3.Text = LanguageConstants.Business_Label_action3;
				vh.Title.Text = p.Title ;
				vh.SubTitle.Text = LanguageConstants.Business_Label_subtitle;
				// Any exception from starting the logo load is swallowed, so the rest of the row
				// still binds.
				try{imageLoader.DisplayImage (p.Logo, vh.Icon,Utility.ImageLoaderOptions(Resource.Drawable.user_default));}catch(Exception){
				}

				var active_doc = ems.All_DocsCount;
				var active_sms = ems.SMSCount_Total;
				var active_subject = ems.All_MailCount;

				// Icon3 follows the SMS count, Icon1 the mail count and Icon2 the document count.
				// A count of zero dims the icon to half opacity.
				if (active_sms > 0) { 
					vh.Icon3.Alpha = 1.0f;
				} else {
					vh.Icon3.Alpha = 0.5f;
				}

				if (active_subject > 0) {
					vh.Icon1.Alpha = 1.0f;
				} else {
					vh.Icon1.Alpha = 0.5f;
				}

				// Layout2 is set back to Visible here because a recycled holder may have been
				// bound earlier to an item with no documents, which left it Gone.
				if (active_doc > 0) {
					vh.Icon2.Alpha = 1.0f;
					vh.Label2.Text = LanguageConstants.Business_Label_action2;
					vh.Layout2.Visibility = ViewStates.Visible;
				} else {
					vh.Layout2.Visibility = ViewStates.Gone;
				}

				// Analyzer badges are used only when an expiry exists and DataAnalyzer.IsValid
				// accepts it. Otherwise the else branch resets both icons and hides the subtitle.
				if (ems.Analyzer != null && ems.Analyzer.Expiry.HasValue && Shared.Sydero.Dashboard.DataAnalyzer.IsValid (ems.Analyzer.Expiry.Value)) {
					var type = Shared.Sydero.Dashboard.DataAnalyzer.ParseType (ems.Analyzer.Type);
					var status = Shared.Sydero.Dashboard.DataAnalyzer.ParseStatus (ems.Analyzer.Status);
					// An SMS-type analyzer marks Icon3 and restores Icon1. Every other type marks
					// Icon1 and restores Icon3. Both icons are set on every path so a recycled
					// holder keeps no badge from an earlier item.
					switch (type){
					case Shared.Sydero.Dashboard.DAType.SMS:
						if(status == Shared.Sydero.Dashboard.DAStatus.Read){
							vh.Icon3.SetImageResource (Resource.Drawable.ic_sms_green);
							vh.subtitle_layout.Visibility = ViewStates.Gone;
						}
						else{
							vh.Icon3.SetImageResource (Resource.Drawable.ic_sms_green_new);
							vh.subtitle_layout.Visibility = ViewStates.Visible;
							// An unread status shows the subtitle row with a notice text in place
							// of the default subtitle set above.
							SetSpan (Resource.Drawable.envelope, "New SMS Available", vh.SubTitle);
						}
						vh.Icon1.SetImageResource (Resource.Drawable.ic_email_white_24dp);
						break;
					default:
						vh.Icon3.SetImageResource (Resource.Drawable.ic_sms_green);
						if(status == Shared.Sydero.Dashboard.DAStatus.Read){
							vh.Icon1.SetImageResource (Resource.Drawable.ic_email_white_24dp);
							vh.subtitle_layout.Visibility = ViewStates.Gone;
						}
						else{
							vh.Icon1.SetImageResource (Resource.Drawable.ic_email_white_24dp_new);
							vh.subtitle_layout.Visibility = ViewStates.Visible;
							SetSpan (Resource.Drawable.envelope, "New Mails Available", vh.SubTitle);
						}
						break;
					}
				}else{
					vh.Icon1.SetImageResource (Resource.Drawable.ic_email_white_24dp);
					vh.Icon3.SetImageResource (Resource.Drawable.ic_sms_green);
					vh.subtitle_layout.Visibility = ViewStates.Gone;
				}
			} else {
				
				var vh = holder as MailBusinessAdapterViewHolder;

				vh.Item = ems;
				vh.Label1.Text = LanguageConstants.Business_Label_action1;
				vh.Label3.Text = LanguageConstants.Business_Label_action3;
				vh.Title.Text = p.Title ;
				vh.SubTitle.Text = LanguageConstants.Business_Label_subtitle;
				try{imageLoader.DisplayImage (p.Logo, vh.Icon,Utility.ImageLoaderOptions(Resource.Drawable.user_default));}catch(Exception){
				}

				var active_doc = ems.All_DocsCount;
				var active_sms = ems.SMSCount_Total;
				var active_subject = ems.All_MailCount;

				if (active_sms > 0) { 
					vh.Icon3.SetColorFilter (Enabled);
				} else {
					vh.Icon3.SetColorFilter (Disabled);
				}

				if (active_subject > 0) {
					vh.Icon1.SetColorFilter (Enabled);
				} else {
					vh.Icon1.SetColorFilter (Disabled);
				}

				if (active_doc > 0) {
					vh.Icon2.SetColorFilter (Enabled);
					vh.Label2.Text = LanguageConstants.Business_Label_action2;
					vh.Layout2.Visibility = ViewStates.Visible;
				} else {
					vh.Layout2.Visibility = ViewStates.Gone;
				}
			}
		}
		/// <summary>
		/// Writes the given text into the TextView.
		/// </summary>
		void SetSpan(int image,string text,TextView tv)
		{
			tv.Text = text;
		}
		/// <summary>
		/// Chooses the slide direction by comparing with the last animated position. For example,
		/// with lastPosition 3, binding position 5 uses up_from_bottom, binding position 1 uses
		/// down_from_top, and lastPosition then becomes that position.
		/// </summary>
		void setAnimation(RecyclerView.ViewHolder holder, int position)
		{
			global::Android.Views.Animations.Animation animation = global::Android.Views.Animations.AnimationUtils.LoadAnimation(context, (position > lastPosition) ? Resource.Animation.up_from_bottom : Resource.Animation.down_from_top);
			holder.ItemView.StartAnimation(animation);
			lastPosition = position;
		}
		public override int ItemCount
		{
			get { return items.Count; }
		}
		/// <summary>
		/// Each OnClick method forwards a holder's ViewClick to its public event with the adapter
		/// as sender, and only when a subscriber exists.
		/// </summary>
		void OnClick_Action1(ViewClick handler)
		{
			if (Click_Action1 != null)
				this.Click_Action1(this, handler);
		}
		void OnClick_Action2(ViewClick handler)
		{
			if (Click_Action2 != null)
				this.Click_Action2(this, handler);
		}
		void OnClick_Action3(ViewClick handler)
		{
			if (Click_Action3 != null)
				this.Click_Action3(this, handler);
		}
		void OnClick_Label(ViewClick handler)
		{
			if (Click_Label != null)
				this.Click_Label(this, handler);
		}
	}

    /// <summary>
    /// Holder for one inbox row. The whole item layout is the tap target.
    /// </summary>
    public class MailInboxAdapterAlterViewHolder : RecyclerView.ViewHolder
    {
        public TextView Name { get; private set; }
        public TextView Subject { get; private set; }
		public TextView Date { get; private set; }
		public ImageView Attachment { get; private set; }
		public View Color_layout { get; private set; }
		public TextView IconText { get; private set; }
		public TextView Delete { get; private set; }
		
        public View ClickLayout { get; private set; }

		public MailInboxAdapterAlterViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
			Color_layout = itemView.FindViewById<View> (Resource.Id.color_view);
            ClickLayout = itemView.FindViewById<View>(Resource.Id.item_layout);
            Name = itemView.FindViewById<TextView>(Resource.Id.txtname);
            Subject = itemView.FindViewById<TextView>(Resource.Id.subject);
			Date = itemView.FindViewById<TextView>(Resource.Id.txtdate);
			Attachment = itemView.FindViewById<ImageView>(Resource.Id.attachment);
			IconText = itemView.FindViewById<TextView>(Resource.Id.icon_text);
			Delete = itemView.FindViewById<TextView>(Resource.Id.delete);

            // Position is read when the tap happens and passed to the adapter's OnClick.
            ClickLayout.Click += (object sender, EventArgs e) => listener(Position);
        }
    }
    /// <summary>
    /// Inbox adapter. A null entry in items is drawn as a loading footer, and any other entry as a
    /// message row.
    /// </summary>
    public class MailInboxAdapterAlter : RecyclerView.Adapter
    {
		public List<SMailTable> items;
		public event EventHandler<int> ItemClick;

		Context context;
		string[] array;
		List<Color> Colors;
		/// <summary>
		/// View-type codes that GetItemViewType returns and OnCreateViewHolder switches on.
		/// </summary>
		private const int ITEM_VIEW_TYPE_FOOTER = 0;
		private const int ITEM_VIEW_TYPE_ITEM = 1;
		/// <summary>
		/// A null entry maps to the footer type. For example, a list of three messages followed by
		/// null gives four rows, the last one being the loading footer.
		/// </summary>
		public override int GetItemViewType(int position)
		{
			return items [position] != null ? ITEM_VIEW_TYPE_ITEM : ITEM_VIEW_TYPE_FOOTER;
		}

		bool isSent = false;
		bool issmart = false;
		/// <summary>
		/// In the "Sent Items" folder, rows show recipients instead of the sender. The issmart flag
		/// selects both the colour palette and the row layout.
		/// </summary>
		public MailInboxAdapterAlter(Context context, List<SMailTable> items, string folder,bool issmart = false)
        {
			this.items = items;
            this.context = context;
			this.issmart = issmart;
			isSent = folder.Equals ("Sent Items");
			array = issmart ? ColorHelper.Get_ListColors_New() : ColorHelper.Get_ListColors ();
			Colors = new List<Color> ();
			// The palette strings are parsed into Colors once here, so binding only indexes into
			// the list.
			foreach (string word in array) {
				Colors.Add (Color.ParseColor (word));
			}
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
			// Footer rows get the loading layout and a LoadingViewHolder. All other rows get one
			// of the two message layouts.
			if (viewType == ITEM_VIEW_TYPE_FOOTER) {
				View itemList = LayoutInflater.From (parent.Context).
			                                Inflate (Resource.Layout.loading_view, parent, false);
				
				LoadingViewHolder vh = new LoadingViewHolder (itemList);

				return vh;
			} else {
				
				View itemView = LayoutInflater.From (parent.Context).
				                     Inflate (issmart ? Resource.Layout.newmesssage_inbox_item : Resource.Layout.message_inbox_item, parent, false);

				MailInboxAdapterAlterViewHolder vh = new MailInboxAdapterAlterViewHolder (itemView, OnClick);

				return vh;
			}
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
			// OnBindViewHolder dispatches on the holder's type, which GetItemViewType and
			// OnCreateViewHolder chose from whether the entry is null.
			if (holder is MailInboxAdapterAlterViewHolder) {
				var vh = holder as MailInboxAdapterAlterViewHolder;
				var ems = items [position];
				vh.Subject.Text = ems.Subject;
				// The colour cycles through the palette by position. For example, with 5 colours,
				// position 7 uses index 2 and position 5 wraps back to index 0.
				var pos = position % array.Length;
				vh.Date.Text = DateTimeFormat.ElapsedTime(ems.DateTime);
				// The name shown comes from the To field for sent mail and the From field
				// otherwise. It passes through UppercaseFirst and then GetNumber, and the result
				// feeds both the name text and the one-letter icon.
				var sender = isSent ? HtmlUtilities.NamifyTosFull (ems.To) : HtmlUtilities.ExtractNameFromEmailFrom (ems.From);
				sender = HtmlUtilities.GetNumber (HtmlUtilities.UppercaseFirst(sender));
				vh.Name.Text = sender;
				var color = Colors [pos];
				// The same colour fills the icon's shape background and the side colour stripe, so
				// both match for a row.
				Utility.SetBackgroundColorForShape (vh.IconText, color);
				vh.Color_layout.SetBackgroundColor (color);
				vh.IconText.Text = HtmlUtilities.GetFirstLetters (sender,1);
				vh.Delete.Text = LanguageConstants.Action_Delete;
	
				// Visibility is set on both branches because a recycled holder may have shown the
				// attachment icon for an earlier message.
				if (ems.Attachment_Count > 0) {
					vh.Attachment.Visibility = ViewStates.Visible;
				} else
					vh.Attachment.Visibility = ViewStates.Gone;
				
			} else if(holder is LoadingViewHolder) {
				LoadingViewHolder vhh = holder as LoadingViewHolder;
				vhh.LoadingText.Text = LanguageConstants.Toast_Loading_General;
			}
        }

        public override int ItemCount
        {
            get { return items.Count; }
        }

        void OnClick(int position)
        {
            if (ItemClick != null)
                ItemClick(this, position);
        }
        /// <summary>
        /// RemoveItem and RestoreItem change the shared list and notify the single position.
        /// Restoring the same item at the same index undoes a removal.
        /// </summary>
        public void RemoveItem(int position)
        {
            items.RemoveAt(position);
            NotifyItemRemoved(position);
        }
        public void RestoreItem(SMailTable item, int position)
        {
            items.Insert(position, item);
            NotifyItemInserted(position);
        }
    }
	public class MailInboxAttachmentAdapterViewHolder : RecyclerView.ViewHolder
	{
		public ProgressBar Progress { get; private set; }
		public TextView Icon { get; private set; }
		public TextView Name { get; private set; }
		public TextView Size { get; private set; }
		public TextView Action { get; private set; }

		public TextView Stop { get; private set; }
		/// <summary>
		/// Attachment row holder. A tap anywhere on the row reports the holder's Position at the
		/// time of the tap.
		/// </summary>
		public MailInboxAttachmentAdapterViewHolder(View itemView, Action<int> listener) : base(itemView)
		{
			Icon = itemView.FindViewById<TextView>(Resource.Id.s_icon);
			Name = itemView.FindViewById<TextView>(Resource.Id.s_name);
			Size = itemView.FindViewById<TextView>(Resource.Id.s_size);
			Action = itemView.FindViewById<TextView>(Resource.Id.s_action);
			Stop = itemView.FindViewById<TextView>(Resource.Id.s_stop);
			Progress = itemView.FindViewById<ProgressBar>(Resource.Id.s_progress);

			itemView.Click += (object sender, EventArgs e) => listener(Position);
		}
	}
	/// <summary>
	/// Attachment list adapter. Each row shows a file-type glyph, the name, the size and an action
	/// label taken from the item's Exist state.
	/// </summary>
	public class MailInboxAttachmentAdapter : RecyclerView.Adapter
	{
		public List<MailAttachments> items;
		public event EventHandler<int> ItemClick;

		/// <summary>
		/// Icon font loaded once in the constructor and applied to the type glyph and the stop
		/// glyph on each bind.
		/// </summary>
		Typeface face;
		Context context;
		int lastPosition = -1;
		public MailInboxAttachmentAdapter(Context context, List<MailAttachments> items)
		{
			this.items = items;
			this.context = context;
			face = Fonts.Get_FontAwesome (context);
		}
		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			View itemView = LayoutInflater.From(parent.Context).
						Inflate(Resource.Layout.sent_attachment_item, parent, false);

			MailInboxAttachmentAdapterViewHolder vh = new MailInboxAttachmentAdapterViewHolder(itemView, OnClick);
			return vh;
		}
		public void Remove(int position){
			this.items.RemoveAt (position);
			NotifyItemRemoved (position);
		}
		public void Add(MailAttachments text,int position){
			this.items.Insert (position, text);
			NotifyItemInserted (position);
		}
		/// <summary>
		/// Maps the Exist states "Download", "Downloading" and "View" to their labels. Any other
		/// value returns an empty string.
		/// </summary>
		public string setdownloadlabel(string Exist)
		{
			string label = "";
			if (Exist.Equals ("Download")) {
				label = LanguageConstants.Action_Attachment_Download;
			}
			if (Exist.Equals ("Downloading")) {
				label = LanguageConstants.Action_Attachment_Downloading;
			}
			if (Exist.Equals ("View")) {
				label = LanguageConstants.Action_Attachment_View;
			}
			return label;
		}
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var vh = holder as MailInboxAttachmentAdapterViewHolder;
			var ems = items[position];

			// The file extension goes through ReturnExtension and then setClass to get the glyph
			// text, which shows in the icon font set on the next line.
			vh.Icon.Text = ExtensionHelper.setClass(ExtensionHelper.ReturnExtension(ems.FileExtension));
			vh.Icon.Typeface = face;
			vh.Stop.Typeface = face;
			vh.Stop.Text = FontAwesomeManager.Awesomify(FontAwesomeIcon.Stop);
			vh.Name.Text = ems.FileName ;
			vh.Size.Text = ems.FileSize ;
			vh.Action.Text = setdownloadlabel(ems.Exist);
			// The palette is fetched and parsed on every bind and picked by position modulo its
			// length. For example, with 4 colours, position 6 uses index 2. The action label and
			// the size share that colour.
			var interim = ColorHelper.Get_Colors_Attachments ();
			var pos = position % interim.Length;
			var color = interim [pos];
			vh.Action.SetBackgroundColor (Color.ParseColor(color));
			vh.Size.SetBackgroundColor (Color.ParseColor (color));

			// The progress bar shows only in the "Downloading" state. The stop glyph is set to
			// Gone in both branches.
			if (ems.Exist == "Downloading") {
				vh.Progress.Visibility = ViewStates.Visible;
				vh.Stop.Visibility = ViewStates.Gone;
			} else {
				vh.Progress.Visibility = ViewStates.Gone;
				vh.Stop.Visibility = ViewStates.Gone;
			}
		}
		/// <summary>
		/// Same direction rule as MailBusinessAdapter.setAnimation, using this adapter's own
		/// lastPosition.
		/// </summary>
		void setAnimation(RecyclerView.ViewHolder holder, int position)
		{
			global::Android.Views.Animations.Animation animation = global::Android.Views.Animations.AnimationUtils.LoadAnimation(context, (position > lastPosition) ? Resource.Animation.up_from_bottom : Resource.Animation.down_from_top);
			holder.ItemView.StartAnimation(animation);
			lastPosition = position;
		}
		public override int ItemCount
		{
			get { return items.Count; }
		}

		/// <summary>
		/// Raises ItemClick with the tapped row's position only when a handler is attached.
		/// </summary>
		void OnClick(int position)
		{
			if (ItemClick != null)
				ItemClick(this, position);
		}
	}
}

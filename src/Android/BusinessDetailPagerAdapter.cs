/*
 * Supplies the business detail tabs to a ViewPager: page titles come from Items, and GetItem maps
 * positions 0 to 3 to mail, SMS, offers and docs fragments. Each fragment is created on first
 * request and kept in a field, so later requests for the same position return the same instance.
 * The mail and docs fragments both receive the Filters and Numbers lists but get different boolean
 * flags.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System.Collections.Generic;

namespace Shared.Sydero.Android
{
    public class BusinessDetailPagerAdapter : FragmentStatePagerAdapter
    {
        Fragment_BusinessDetail context;
        /// <summary>
        /// Returning null gives the framework no saved state from this adapter to restore later.
        /// </summary>
        public override IParcelable SaveState()
        {
            return null;
        }

        Business_SMSFragment fragment_sms;
        Business_MailFragment fragment_mails;
        Business_DocsFragment fragment_docs;
        Business_OffersFragment fragment_offers;

        List<string> Items = new List<string>();
        List<string> Filters = new List<string>();
        List<string> Numbers = new List<string>();

        

        public BusinessDetailPagerAdapter(Fragment_BusinessDetail context, List<string> Items, List<string> Filters, List<string> Numbers, FragmentManager fm)
            : base(fm)
        {
            this.Items = Items;
            this.Filters = Filters;
            this.Numbers = Numbers;
            this.context = context;
        }

        /// <summary>
        /// The page count is the number of titles in Items; each title's index is the position
        /// passed to GetItem and GetPageTitleFormatted.
        /// </summary>
        public override int Count
        {
            get
            {
                return Items.Count;
            }
        }

        public override Fragment GetItem(int position)
        {
            switch (position)
            {
                case 0:
                    return fragment_mails ?? (fragment_mails = new Business_MailFragment(context, false, Filters, Numbers));
                case 1:
                    return fragment_sms ?? (fragment_sms = new Business_SMSFragment(context));
                case 2:
                    return fragment_offers ?? (fragment_offers = new Business_OffersFragment(context));
                case 3:
                    return fragment_docs ?? (fragment_docs = new Business_DocsFragment(context, true, Filters, Numbers));
            }
            return null;
        }

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            return new Java.Lang.String(Items[position]);
        }
    }
}

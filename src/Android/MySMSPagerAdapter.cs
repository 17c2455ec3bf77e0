/*
 * Supplies the tabbed pages of a pager from a dictionary keyed by SpecialCardGroup. Position n
 * maps to the n-th entry in the dictionary's enumeration order, and that same mapping gives both
 * the page fragment and its upper-cased tab title. GetItem creates each fragment at most once per
 * position and caches it in Fragments. The value type each entry must hold depends on its group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Support.V4.App;

namespace Shared.Sydero.Android
{
    public class MySMSPagerAdapter : FragmentStatePagerAdapter
    {
        Context context;
        Fragment_MySMS fragment_MySMS;

        /// <summary>
        /// Returning null means this adapter hands the pager no saved fragment state.
        /// </summary>
        public override global::Android.OS.IParcelable SaveState()
        {
            return null;
        }

        Dictionary<SpecialCardGroup, Object> Items = new Dictionary<SpecialCardGroup, Object>();

        public Dictionary<int, global::Android.Support.V4.App.Fragment> Fragments = new Dictionary<int, global::Android.Support.V4.App.Fragment>();
        public MySMSPagerAdapter(Fragment_MySMS fragment_MySMS, Dictionary<SpecialCardGroup, Object> Items , FragmentManager fm) : base(fm)
        {
            this.Items = Items;
            this.context = fragment_MySMS.CompatActivity;
            this.fragment_MySMS = fragment_MySMS;
        }

        public override int Count
        {
            get
            {
                return Items.Count;
            }
        }

        /// <summary>
        /// Returns the fragment cached for this position, or builds and caches one. The All entry
        /// gets MySMSAllFragment, Personal gets a MySMSListFragment built from
        /// List&lt;Personal&gt;, and every other group gets one built from
        /// List&lt;SingleFilterCards&gt;.
        /// </summary>
        public override global::Android.Support.V4.App.Fragment GetItem(int position)
        {
            var fragment = this.Fragments.ContainsKey(position) ? this.Fragments[position] : null;
            if (fragment == null)
            {
                var value = Items.Values.ElementAt(position);
                var key = Items.Keys.ElementAt(position);
                if (key == SpecialCardGroup.All)
                {
                    // The All value must be this exact Tuple type. Any other value makes data
                    // null, and the Item1 access below throws.
                    var data = value as Tuple<Dictionary<string, SingleFilterCards>, List<Personal>>;
                    fragment = new MySMSAllFragment(fragment_MySMS, data.Item1, data.Item2);
                }
                else if (key == SpecialCardGroup.Personal)
                {
                    fragment = new MySMSListFragment(value as List<Personal>, key);
                }
                else
                {
                    fragment = new MySMSListFragment(value as List<SingleFilterCards>, key);
                }

                this.Fragments[position] = fragment;
            }
            return fragment;
        }

        /// <summary>
        /// Maps each group to its tab label; a group without a case falls back to its enum name.
        /// </summary>
        public string GetTitle(SpecialCardGroup group)
        {
            switch (group)
            {
                case SpecialCardGroup.Delivery:
                    return "Order Deliveries";
                case SpecialCardGroup.Events:
                    return "Travel & Tickets";
                case SpecialCardGroup.Finances:
                    return "Accounts";
                case SpecialCardGroup.Offers:
                    return "Offers & Discounts";
                case SpecialCardGroup.All:
                    return "All";
                case SpecialCardGroup.Other:
                    return "Others";
                case SpecialCardGroup.Personal:
                    return "Personal";
                case SpecialCardGroup.Reminders:
                    return "Payments Due";
                default:
                    return group.ToString();
            }
        }

        // Title to display in the tabs
        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return new Java.Lang.String(GetTitle(Items.Keys.ElementAt(position)).ToUpper());
        }
    }


}

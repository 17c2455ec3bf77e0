/*
 * Pages a dictionary of groups, each a title and a list of BusinessMailWithCounts, as
 * DashboardListFragment pages, in the dictionary's enumeration order. Fragments are created on
 * first request and cached by position, and lookups by key turn the key into that same position
 * through the key list. UpdateRead and UpdateReadAll pass a read update to the cached fragment for
 * a key and for the all page.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Support.V4.App;
using System.Collections.Generic;
using Android.Content;
using Shared.Sydero.Android.Fragments;

namespace Shared.Sydero.Android
{
	public class DashboardPagerAdapter : FragmentStatePagerAdapter
    {
		Context context;
		bool ishome;
		/// <summary>
		/// Returns no saved state, so this adapter writes nothing of its own into the host's saved
		/// instance state.
		/// </summary>
		public override IParcelable SaveState()
        {
            return null;
        }


		Dictionary<string, Tuple<string, List<BusinessMailWithCounts>>> Items = new Dictionary<string, Tuple<string, List<BusinessMailWithCounts>>>();

		public DashboardPagerAdapter(Context context,bool ishome, Dictionary<string, Tuple<string, List<BusinessMailWithCounts>>> Items, FragmentManager fm) : base(fm)
        {
			this.Items = Items;
			this.context = context;
			this.ishome = ishome;
        }

		
		public override int Count => Items.Count;

		public Dictionary<int, DashboardListFragment> Fragments = new Dictionary<int, DashboardListFragment>();

		public override Fragment GetItem(int position)
        {
			// A cached fragment is returned as is, so it keeps the list it was built with.
			var fragment = Fragments.ContainsKey(position) ? Fragments[position] : null;
        	if (fragment == null)
		    {
				var data = Items.Values.ElementAt(position);
		        fragment = new DashboardListFragment(data.Item2,ishome);
				Fragments[position] = fragment;
		    }

			return fragment;
		}

		/// <summary>
		/// Throws if the key is unknown or its page was never requested, since IndexOf then gives
		/// -1 or a position missing from the cache.
		/// </summary>
		public DashboardListFragment GetFragment(string key)
		{
			return Fragments[Items.Keys.ToList().IndexOf(key)];
		}

		public void UpdateRead(string key,string org)
		{
			var position = Items.Keys.ToList().IndexOf(key);

			// Pages not yet created are skipped; an unknown key gives -1, which is never in the
			// cache.
			var fragment = Fragments.ContainsKey(position) ? Fragments[position] : null;
			if(fragment != null)
			{
				fragment.ListUpdateRead(org);
			}

		}


		public void UpdateReadAll(string key, string org)
		{

            // Distinct keeps all and key once each, so when key is itself all the update runs only
            // once.
            var compress = ObjectTypeHelper.DistinctBy(new List<string>() { "all", key }, x => x);

		    foreach (var orgkey in compress)
		    {
                UpdateRead(orgkey, org);
		    }
		}

	    public override Java.Lang.ICharSequence GetPageTitleFormatted (int position)
        {
          return new Java.Lang.String(Items.Values.ElementAt(position).Item1);
        } 

    }
}

/*
 * Base class for the app's inner fragments. It records the hosting FragmentActivity when the
 * fragment is attached, and it requires that host to implement BackHandlerInterface during
 * creation. It also offers readers over the fragment's argument Bundle that tolerate missing
 * arguments. OnAttach must run before OnCreate so that the private Activity property is set when
 * the interface check reads it. Subclasses then navigate through backHandlerInterface.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;

namespace Shared.Sydero.Android
{

	public abstract class BaseFragment_Inner : Fragment
	{
		/// <summary>
		/// Set in OnCreate from the host activity. Subclasses call ReplaceFragment and GetFragment
		/// on it to move between fragments.
		/// </summary>
		public BackHandlerInterface backHandlerInterface;

		public AppCompatActivity CompatActivity => (AppCompatActivity)this.Activity;

		/// <summary>
		/// Private property that hides the base fragment's Activity inside this class. It is set
		/// only in OnAttach, only while still null, and only when the context is a
		/// FragmentActivity.
		/// </summary>
		private FragmentActivity Activity { get; set; }
		public override void OnAttach(Context activity)
		{
			try
			{
				if (this.Activity == null)
				{
					if (activity is FragmentActivity)
					{
						this.Activity = activity as FragmentActivity;
					}
				}
			}
			catch (Exception)
			{

			}
			base.OnAttach(activity);
		}
		public void RemoveBundleKey(string key)
		{
			if (this.Arguments != null && this.Arguments.ContainsKey(key))
			{
				this.Arguments.Remove(key);
			}
		}
		/// <summary>
		/// Each GetBundle reader returns the type's default (null, 0 or false) when there are no
		/// arguments or the key is absent, instead of reading the Bundle.
		/// </summary>
		public string GetBundleString(string key)
		{
			return (this.Arguments != null && this.Arguments.ContainsKey(key)) ? this.Arguments.GetString(key) : null;
		}
		public long GetBundleLong(string key)
		{
			return (this.Arguments != null && this.Arguments.ContainsKey(key)) ? this.Arguments.GetLong(key) : 0;
		}
		public int GetBundleInt(string key)
		{
			return (this.Arguments != null && this.Arguments.ContainsKey(key)) ? this.Arguments.GetInt(key) : 0;
		}
		public bool GetBundleBool(string key)
		{
			return (this.Arguments != null && this.Arguments.ContainsKey(key)) ? this.Arguments.GetBoolean(key) : false;
		}
		public IList<string> GetBundleStringArray(string key)
		{
			return (this.Arguments != null && this.Arguments.ContainsKey(key)) ? this.Arguments.GetStringArrayList(key) : null;

		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Throws during creation if the host lacks the interface, so later uses of
			// backHandlerInterface can assume it is set.
			if (!(Activity is BackHandlerInterface))
			{
				throw new Exception("Hosting activity must implement BackHandlerInterface");
			}
			else
			{
				backHandlerInterface = (BackHandlerInterface)Activity;
			}
		}
	}
}

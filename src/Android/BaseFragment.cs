/*
 * Gives every fragment a shared base: the host activity captured at attach time, typed getters
 * over the Arguments bundle, and a link to the host's back handler. OnAttach stores the host in a
 * private Activity property, and OnCreate reads it, so the lifecycle order (attach before create)
 * is what makes the BackHandlerInterface check work. Subclasses provide the tag, title, back
 * handling, labels and permission check.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;

namespace Shared.Sydero.Android
{
    public abstract class BaseFragment : Fragment
    {
        /// <summary>
        /// Set in OnCreate to the host activity; subclasses can use it to pass on back-press
        /// handling.
        /// </summary>
        public BackHandlerInterface backHandlerInterface;

        public abstract string GetTag();
        public abstract string GetTitle();
        public abstract bool OnBackPressed();
        public abstract void SetLabels(bool complete = false);
        public abstract void CheckPermissions();

        /// <summary>
        /// Casts the captured host, so it throws InvalidCastException if the host is a
        /// FragmentActivity but not an AppCompatActivity.
        /// </summary>
        public AppCompatActivity CompatActivity
        {
            get
            {
                return (AppCompatActivity)Activity;
            }
        }

        /// <summary>
        /// Hides the base Activity inside this class; filled only by OnAttach.
        /// </summary>
        private new FragmentActivity Activity { get; set; }

        public override void OnAttach(Context activity)
        {
            try
            {
                // Keeps the first host seen and ignores contexts that are not a FragmentActivity,
                // leaving the property null in that case.
                if (Activity == null && activity is FragmentActivity)
                {
                    Activity = activity as FragmentActivity;
                }
            }
            catch (Exception)
            {
            }
            base.OnAttach(activity);
        }

        public void RemoveBundleKey(string key)
        {
            if (Arguments != null && Arguments.ContainsKey(key))
            {
                Arguments.Remove(key);
            }
        }

        /// <summary>
        /// Each Bundle getter returns a default (null, 0, 0L or false) when there are no Arguments
        /// or the key is absent, so callers cannot tell a missing key from a stored default.
        /// </summary>
        public string GetBundleString(string key)
        {
            return (Arguments != null && Arguments.ContainsKey(key)) ? Arguments.GetString(key) : null;
        }

        public long GetBundleLong(string key)
        {
            return (Arguments != null && Arguments.ContainsKey(key)) ? Arguments.GetLong(key) : 0L;
        }

        public int GetBundleInt(string key)
        {
            return (Arguments != null && Arguments.ContainsKey(key)) ? Arguments.GetInt(key) : 0;
        }

        public bool GetBundleBool(string key)
        {
            return (Arguments != null && Arguments.ContainsKey(key)) ? Arguments.GetBoolean(key) : false;
        }

        public IList<string> GetBundleStringArray(string key)
        {
            return (Arguments != null && Arguments.ContainsKey(key)) ? Arguments.GetStringArrayList(key) : null;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Relies on OnAttach having already run; a null or non-conforming host makes the
            // fragment fail to create.
            if (!(Activity is BackHandlerInterface))
            {
                throw new Exception("Hosting activity must implement BackHandlerInterface");
            }
            backHandlerInterface = (BackHandlerInterface)Activity;
        }
    }
}

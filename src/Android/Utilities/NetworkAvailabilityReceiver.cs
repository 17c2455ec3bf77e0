/*
 * Turns platform connectivity changes into one app-wide broadcast that carries an availability
 * flag. registerNetworkAvailability registers the caller's receiver for that custom action. It
 * then listens for changes with ConnectivityReceiver below API 21 or with NetworkCallbackReceiver
 * from API 21 up, and on the callback path sends an initial broadcast with the current state.
 * Every rebroadcast is built by getNetworkAvailabilityIntent, which keeps the system's
 * no-connectivity extra meaning. NetworkAvailabilityReceiver is one such receiver. Register and
 * unregister must be called on the same instance, because unregistering uses the receiver or
 * callback stored during registration.
 */
using Android.Content;

namespace Shared.Sydero.Android.Utilities
{
    [BroadcastReceiver]
    public class ConnectivityReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            // The system broadcast sets this extra to true when no network remains; a missing
            // extra is read as connected.
            bool noConnectivity = intent.GetBooleanExtra(global::Android.Net.ConnectivityManager.ExtraNoConnectivity, false);

            if (noConnectivity)
            {
                context.SendBroadcast(NetworkAvailabilityConstants.getNetworkAvailabilityIntent(false));
            }
            else
            {
                context.SendBroadcast(NetworkAvailabilityConstants.getNetworkAvailabilityIntent(true));
            }
        }
    }

    [BroadcastReceiver]
    public class NetworkAvailabilityReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            // Reads the same extra from either the system or getNetworkAvailabilityIntent, where
            // true means offline; the application object must be App for the casts below.
            bool noConnectivity = intent.GetBooleanExtra(global::Android.Net.ConnectivityManager.ExtraNoConnectivity, false);

            if (noConnectivity)
            {
                ((App)global::Android.App.Application.Context).onNetworkConnectionChanged(false);
            }
            else
            {
                ((App)global::Android.App.Application.Context).onNetworkConnectionChanged(true);
                // Only on reconnect are services re-initialised, using the application context.
                Utility.InitServ(context.ApplicationContext, false);
            }
        }

    }

    public class NetworkAvailabilityConstants
    {

        /// <summary>
        /// Custom action shared by every sender and by the registered receiver.
        /// </summary>
        public static string NETWORK_AVAILABILITY_ACTION = "com.galvevel.ezmail.android.shared_ezmail_android.NETWORK_AVAILABILITY_ACTION";

        public static Intent getNetworkAvailabilityIntent(bool isNetworkAvailable)
        {
            Intent intent = new Intent(NETWORK_AVAILABILITY_ACTION);
            // Inverted so the extra keeps the system meaning: available true is stored as
            // no-connectivity false.
            intent.PutExtra(global::Android.Net.ConnectivityManager.ExtraNoConnectivity, !isNetworkAvailable);
            return intent;
        }

    }

    public class NetworkCallbackReceiver : global::Android.Net.ConnectivityManager.NetworkCallback
    {

        Context context;

        public NetworkCallbackReceiver(Context context)
        {
            this.context = context;
        }

        public override void OnAvailable(global::Android.Net.Network network)
        {
            base.OnAvailable(network);
            // Any network becoming available is reported as online.
            context.SendBroadcast(NetworkAvailabilityConstants.getNetworkAvailabilityIntent(true));
        }

        public override void OnLost(global::Android.Net.Network network)
        {
            base.OnLost(network);
            // Losing one network reports offline only if no other active network is connected or
            // connecting.
            if (!NetworkAvailability.isAvailable(context))
            {
                context.SendBroadcast(NetworkAvailabilityConstants.getNetworkAvailabilityIntent(false));
            }
        }
    }

    public class NetworkAvailability
    {

        static NetworkAvailability instance;
        ConnectivityReceiver connectivityChangeReceiver;
        global::Android.Net.ConnectivityManager connectivityManager;
        global::Android.Net.ConnectivityManager.NetworkCallback networkCallback;

        private NetworkAvailability()
        {

        }

        /// <summary>
        /// Created on the first call and reused afterwards, so the stored receiver and callback
        /// survive until unregistering.
        /// </summary>
        public static NetworkAvailability getInstance()
        {
            if (instance == null)
            {
                instance = new NetworkAvailability();
            }
            return instance;
        }

        public static bool isAvailable(Context context)
        {
            global::Android.Net.ConnectivityManager connectivityManager = (global::Android.Net.ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
            global::Android.Net.NetworkInfo networkInfo = connectivityManager.ActiveNetworkInfo;
            // Connecting counts as available; with no active network the result is false.
            return networkInfo != null && networkInfo.IsConnectedOrConnecting;
        }

        public void registerNetworkAvailability(Context context, BroadcastReceiver networkAvailabilityReceiver)
        {
            context.RegisterReceiver(networkAvailabilityReceiver, new IntentFilter(NetworkAvailabilityConstants.NETWORK_AVAILABILITY_ACTION));

            // Below API 21 the connectivity broadcast is used; from 21 up a network callback is
            // registered instead.
            if ((int)global::Android.OS.Build.VERSION.SdkInt < 21)
            { // < Lollipop
                connectivityChangeReceiver = new ConnectivityReceiver();
                context.RegisterReceiver(connectivityChangeReceiver, new IntentFilter(global::Android.Net.ConnectivityManager.ConnectivityAction));
            }
            else
            {
                connectivityManager = (global::Android.Net.ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
                global::Android.Net.NetworkRequest.Builder builder = new global::Android.Net.NetworkRequest.Builder();
                networkCallback = new NetworkCallbackReceiver(context);
                connectivityManager.RegisterNetworkCallback(builder.Build(), networkCallback);

                // Sends the current state once at registration, so the registered receiver has a
                // starting value without waiting for a change.
                if (isAvailable(context))
                { // check for initial
                    context.SendBroadcast(NetworkAvailabilityConstants.getNetworkAvailabilityIntent(true));
                }
                else
                {
                    context.SendBroadcast(NetworkAvailabilityConstants.getNetworkAvailabilityIntent(false));
                }
            }
        }

        public void unregisterNetworkAvailability(Context context, BroadcastReceiver networkAvailabilityReceiver)
        {
            if ((int)global::Android.OS.Build.VERSION.SdkInt < 21)
            { // < Lollipop
                context.UnregisterReceiver(connectivityChangeReceiver);
            }
            else
            {
                connectivityManager.UnregisterNetworkCallback(networkCallback);
            }
            // The caller's receiver is unregistered last, after the platform listener has been
            // removed.
            context.UnregisterReceiver(networkAvailabilityReceiver);
        }
    }
}

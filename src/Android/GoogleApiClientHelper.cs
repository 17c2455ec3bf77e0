/*
 * Gets the device's location through the fused location provider. Unless it is silent, it then
 * opens SendMail with a subject and an HTML body linking a map of that point. A static
 * IsGettingLocation flag stops overlapping requests: GetLocation sets it, and the share, silent,
 * no-location, cancelled and error paths clear it. GetLocation first asks for the last known
 * location. If that is null, it starts a single-update tracking request, and OnLocationResult
 * finishes the work and then removes the updates. issilent suppresses toasts and the share step.
 */
using System;
using System.Collections.Generic;
using Android.Gms.Common.Apis;
using Android.Gms.Common;
using Android.Runtime;
using Android.App;
using Android.Content;
using Android.Widget;
using System.Threading.Tasks;
using Android.Gms.Location;
using Android.Locations;
using Android.Preferences;
using Shared.Sydero.Android;
using Android.Provider;
using Java.Util.Concurrent;
using System.Globalization;

namespace Shared.Sydero.Android
{
    public class GoogleApiClientHelper
    {
        /// <summary>
        /// Static, so the flag is shared by every LocationHelper in the process.
        /// </summary>
        public static bool IsGettingLocation { get; set; }
    }

    public class LocationHelper : LocationCallbackBase, ILocationTracker
    {
        Fragment_Home context;
        LoadingDialog dialog;
        FusedLocationProviderClient mFusedLocationClient;

        public global::Android.Gms.Location.LocationRequest LocationRequest { get; set; }
        public bool issilent = false;

        /// <summary>
        /// Needs a Fragment_Home with an attached activity, because the dialog, the fused client
        /// and later RunOnUiThread calls all use it. The tracking request is built here, so
        /// StartTracking can be called at any time afterwards.
        /// </summary>
        public LocationHelper(Fragment_Home context, bool issilent)
        {
            this.context = context;
            this.dialog = new LoadingDialog(context.CompatActivity);
            this.issilent = issilent;
            mFusedLocationClient = LocationServices.GetFusedLocationProviderClient(context.Activity);
            this.InitTrackRequest();
        }

        /// <summary>
        /// Reads the system location mode, where 0 means off. If the setting cannot be read, it
        /// assumes location is enabled and lets the location query report any failure.
        /// </summary>
        public bool isLocationEnabled()
        {
            try
            {
                var locationMode = 0;
                locationMode = global::Android.Provider.Settings.Secure.GetInt(context.Activity.ContentResolver, global::Android.Provider.Settings.Secure.LocationMode);
                return locationMode != 0;
            }
            catch (Exception)
            {
                return true;            
            }
        }


        public void GetLocation()
        {
            try
            {
                // A call made while a request is running shows a toast and starts nothing.
                if (!GoogleApiClientHelper.IsGettingLocation)
                {
                    if (isLocationEnabled())
                    {
                        try
                        {
                            context.showSnackLoc(LanguageConstants.Toast_Loading_GettingLocation, issilent);
                            // The flag is set before the async work starts, so a quick second tap
                            // is rejected.
                            GoogleApiClientHelper.IsGettingLocation = true;
                            if (this.dialog != null)
                            {
                                this.dialog.Show("", true, issilent);
                            }

                            // Runs the last-location query off the UI thread. The continuation
                            // sends all dialog, snackbar and toast work back through
                            // RunOnUiThread.
                            Task.Factory.StartNew(async () =>
                            {
                                await mFusedLocationClient.GetLastLocationAsync()
                                .ContinueWith(x =>
                                {
                                    // A faulted query clears the flag, hides the dialog and
                                    // snackbar, and shows the error message.
                                    if (x.Exception != null)
                                    {
                                        GoogleApiClientHelper.IsGettingLocation = false;
                                        context.Activity.RunOnUiThread(() =>
                                        {
                                            if (this.dialog != null)
                                            {
                                                this.dialog.Hide();
                                            }
                                            context.hideSnackLoc();
                                            ShowToast(String.Format("DisplayLoc:{0}", x.Exception.Message));
                                        });
                                    }
                                    else
                                    if (!x.IsCanceled)
                                    {
                                        var location = x.Result;
                                        // A null last location falls back to live tracking on the
                                        // UI thread, and OnLocationResult completes it.
                                        if (location != null)
                                        {
                                            var lat = location.Latitude;
                                            var lng = location.Longitude;
                                            var coordinates = new GPSCoordinates(lat, lng);
                                            if (!issilent)
                                            {
                                                context.Activity.RunOnUiThread(() => ShareLocation(LanguageConstants.Share_Loc_Mail_Sub, GetMapImage(coordinates), coordinates));
                                            }
                                            else
                                            {
                                                GoogleApiClientHelper.IsGettingLocation = false;
                                            }
                                        }
                                        else
                                        {
                                            context.Activity.RunOnUiThread(() => this.StartTracking());
                                        }
                                    }
                                    else
                                    {
                                        // A cancelled query clears the flag and asks the user to
                                        // retry.
                                        GoogleApiClientHelper.IsGettingLocation = false;
                                        context.Activity.RunOnUiThread(() =>
                                        {
                                            if (this.dialog != null)
                                            {
                                                this.dialog.Hide();
                                            }
                                            context.hideSnackLoc();
                                            ShowToast(LanguageConstants.Share_Loc_NoLocation_Retry);
                                        });
                                    }

                                });
                            });
                        }
                        catch (Exception ex)
                        {
                            GoogleApiClientHelper.IsGettingLocation = false;
                            context.Activity.RunOnUiThread(() =>
                            {
                                if (this.dialog != null)
                                {
                                    this.dialog.Hide();
                                }
                                context.hideSnackLoc();
                                ShowToast(ex.Message);
                            });
                        }
                    }
                    else
                    {
                        ShowToast(LanguageConstants.Share_Loc_NoLocation);
                    }
                }
                else
                {
                    ShowToast("Already getting your location...please wait...");
                }
            }catch(Exception e)
            {
                // Anything thrown synchronously here clears the flag and is reported with the user
                // and the method name.
                GoogleApiClientHelper.IsGettingLocation = false;
                ShowToast(e.Message);
                Utility.UpdateHockey("LocationError", new Dictionary<string, string>
                    {
                        { "User",Mail.CurrentUser!=null?Mail.CurrentUser.Address: "Null" },
                        {"Error",e.Message },
                        {"Method","GetLocation" }
                    });
            }
        }


        /// <summary>
        /// Silent mode suppresses every toast, and a failing toast is swallowed.
        /// </summary>
        public void ShowToast(String msg)
        {
            try
            {
                if (!issilent)
                {
                    Toast.MakeText(context.Activity, msg, ToastLength.Short).Show();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The invariant culture keeps the decimal separator a dot, giving "52.5,13.4" rather than
        /// "52,5,13,4" under a comma locale. The same lat,lng string fills every {0}, both in the
        /// Google Maps search link and in the static map image it wraps.
        /// </summary>
        public string GetMapImage(GPSCoordinates coordinates)
        {
            var latlng = string.Format(CultureInfo.InvariantCulture, "{0},{1}", coordinates.latitude, coordinates.longitude);
            string url = "<a href='https://www.google.com/maps/search/?api=1&query={0}' style='width:100%;padding:0;margin:0;box-sizing:border-box;position:relative;box-shadow:0 4px 8px 0 rgba(0,0,0,0.2);text-decoration:none;outline:none;cursor:pointer;'>\n" +
                "<img src='https://maps.googleapis.com/maps/api/staticmap?center={0}&markers=color:red%7Clabel:%7C{0}&zoom=16&size=400x800&key=YOUR_GOOGLE_MAPS_API_KEY' style='width:100%;display:block;'/>\n" +
                "</a>";
            return string.Format(url, latlng);
        }

        /// <summary>
        /// Builds a SendMail intent with type "PushString", the subject and the HTML body. It
        /// clears the flag and hides the dialog and snackbar before starting the activity. On
        /// failure it clears the same state, shows a toast and reports the error with the method
        /// name.
        /// </summary>
        public void ShareLocation(string subject, string mapimg, GPSCoordinates coordinates)
        {
            try
            {
                Intent intent = new Intent(context.Activity, typeof(SendMail));
                intent.PutExtra("MessageType", "PushString");
                intent.PutExtra("PushSubject", String.Format("{0}", subject));
                intent.PutExtra("PushBody", mapimg);
                GoogleApiClientHelper.IsGettingLocation = false;
                if (this.dialog != null)
                {
                    this.dialog.Hide();
                }
                context.hideSnackLoc();
                context.StartActivity(intent);
            }catch(Exception e)
            {
                GoogleApiClientHelper.IsGettingLocation = false;
                if (this.dialog != null)
                {
                    this.dialog.Hide();
                }
                context.hideSnackLoc();
                ShowToast(e.Message);
                Utility.UpdateHockey("LocationError", new Dictionary<string, string>
                    {
                        { "User",Mail.CurrentUser!=null?Mail.CurrentUser.Address: "Null" },
                        { "Error",e.Message },
                        {"Method","ShareLocationImg" }
                    });
            }
        }

        public void InitTrackRequest()
        {
            this.LocationRequest = new global::Android.Gms.Location.LocationRequest();
            // Sets the desired interval for active location updates. This interval is
            // inexact. You may not receive updates at all if no location sources are available, or
            // you may receive them slower than requested. You may also receive updates faster than
            // requested if other applications are requesting location at a faster interval.
            this.LocationRequest.SetInterval(10000);

            // Sets the fastest rate for active location updates. This interval is exact, and your
            // application will never receive updates faster than this value.
            this.LocationRequest.SetFastestInterval(1000);
            // Limits the request to one fix, so tracking ends after the first result;
            // OnLocationResult still removes the updates explicitly.
            this.LocationRequest.SetNumUpdates(1);

            this.LocationRequest.SetPriority(global::Android.Gms.Location.LocationRequest.PriorityHighAccuracy);
        }

        public override void OnLocationAvailability(LocationAvailability locationAvailability)
        {
            base.OnLocationAvailability(locationAvailability);
        }

        /// <summary>
        /// A result with a location is shared, or only clears the flag when silent. No location
        /// clears the state and asks the user to retry. Updates are removed in both cases. The
        /// share call is not wrapped in RunOnUiThread because callbacks arrive on the looper of the
        /// thread that started tracking, which GetLocation makes the UI thread.
        /// </summary>
        public override void OnLocationResult(LocationResult result)
        {
            if(result!=null && result.LastLocation != null)
            {
                var coordinates = new GPSCoordinates(result.LastLocation.Latitude, result.LastLocation.Longitude);
                if (!issilent)
                {
                    ShareLocation(LanguageConstants.Share_Loc_Mail_Sub, GetMapImage(coordinates), coordinates);
                }
                else
                {
                    GoogleApiClientHelper.IsGettingLocation = false;
                }
            }
            else
            {
                GoogleApiClientHelper.IsGettingLocation = false;
                context.Activity.RunOnUiThread(() =>
                {
                    if (this.dialog != null)
                    {
                        this.dialog.Hide();
                    }
                    context.hideSnackLoc();
                    ShowToast(LanguageConstants.Share_Loc_NoLocation_Retry);
                });
            }
            this.StopTracking();
            base.OnLocationResult(result);
        }

        public void StartTracking()
        {
            if (mFusedLocationClient != null)
            {
                // Registers this object as the callback with a null looper, so results come on the
                // calling thread's looper.
                mFusedLocationClient.RequestLocationUpdates(LocationRequest, this, null);
            }
        }

        public void StopTracking()
        {
            if (mFusedLocationClient != null)
            {
                mFusedLocationClient.RemoveLocationUpdates(this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Removes updates before disposal so the client stops calling back into this object.
            this.StopTracking();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Latitude and longitude stored as float. The -1 defaults are overwritten by either
    /// constructor, and both constructors take latitude first. The double overload narrows to
    /// float, keeping roughly seven significant digits, which is about five decimal places for a
    /// value like 52.52.
    /// </summary>
    public class GPSCoordinates
    {
        public float longitude = -1;
        public float latitude = -1;
        public GPSCoordinates(float theLatitude, float theLongitude)
        {
            longitude = theLongitude;
            latitude = theLatitude;
        }
        public GPSCoordinates(double theLatitude, double theLongitude)
        {
            longitude = (float)theLongitude;
            latitude = (float)theLatitude;
        }
    }
}

/*
 * Fetches lists from a remote service by GET, appending the method name and path arguments to
 * ServUrl, and deserializes the JSON reply with Newtonsoft.
 */
using Android.Content;
using HockeyApp;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;

namespace Shared.Sydero
{
    class SpecialServiceHelper
    {
        /// <summary>
        /// Base address ending in a slash, so method names are appended directly after it.
        /// </summary>
        const string ServUrl = "http://services.example/SpecialService.svc/";

        public static List<DataTable> GetDataItems(string orgid)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {

                    // orgid is inserted into the URL path as given, without escaping.
                    var result = wc.DownloadString($"{ServUrl}GetDataItems/{orgid}");
                    var otpResult = JsonConvert.DeserializeObject<List<DataTable>>(result);

                    return otpResult;
                }
            }
            catch (Exception e)
            {
                // Every error is rethrown to the caller; a JSON body of null comes back as a null
                // list.
                throw e;
            }
        }

        public static List<FileTable> GetFileItems(string orgid, string key)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {

                    // Both orgid and key become path segments, in that order.
                    var result = wc.DownloadString($"{ServUrl}GetFileItems/{orgid}/{key}");
                    var otpResult = JsonConvert.DeserializeObject<List<FileTable>>(result);

                    return otpResult;
                }
            }
            catch (Exception e)
            {
                // Errors propagate to the caller, as in GetDataItems.
                throw e;
            }
        }
    }
}

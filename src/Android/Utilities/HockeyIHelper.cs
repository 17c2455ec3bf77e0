using HockeyApp.Android;
using HockeyApp.Android.Utils;
using Shared.Sydero.Android;
using System;
using System.Collections.Generic;

namespace Shared.Sydero.Android.Utilities
{
    /// <summary>
    /// Any exception from UpdateHockey is swallowed, so tracking can never fail the caller.
    /// </summary>
    public class HockeyIHelper : IHockeyHelper
    {
        /// <summary>
        /// Tracks a user behaviour event
        /// </summary>
        /// <param name="name">The Event Name</param>
        /// <param name="prop">The Properties of the Event</param>
        public void TrackEvent(string name, Dictionary<string, string>prop)
        {
            try
            {
                Utility.UpdateHockey(name, prop, true);
            }
            catch (Exception)
            {
            }
        }
    }
}

using System;

namespace Shared.Sydero
{
    public static class TimeHelper
    {
        public static string GetTimeFormatted(this DateTime dateTime)
        {
            long dt = DateTime.Now.ToFileTime() - dateTime.ToFileTime();
            int daysRemaining = new TimeSpan(dt).Days;
            if (dateTime.Date == DateTime.Now.Date)
            {
                return string.Format("{0:HH:mm}", dateTime);
            }
            else if (daysRemaining < 365)
            {
                return string.Format("{0:dd MMM}", dateTime);
            }
            else
            {
                return string.Format("{0:dd MM, yyyy}", dateTime);
            }
        }

        public static string GetTimeFormattedRaw(this DateTime dateTime)
        {
            long dt = DateTime.Now.ToFileTime() - dateTime.ToFileTime();
            int daysRemaining = new TimeSpan(dt).Days;
            if (dateTime.Date == DateTime.Now.Date)
            {
                return "Today";
            }
            else if (daysRemaining < 365)
            {
                return dateTime.ToString("dddd, dd MMMM");
            }
            else
            {
                return dateTime.ToString("dddd, dd MMMM yyyy");
            }
        }
    }
}

using System;

namespace Shared.Sydero
{
    public class DateTimeFormat
    {
        public static string GetCountFormatted(int number)
        {
            var formattedString = string.Empty;
            if (number >= 1000000)
                formattedString =
                    Math.Floor(Convert.ToDouble((double)number / 1000000))
                       .ToString() + "M";
            else if (number >= 1000)
                formattedString = Math.Floor(Convert.ToDouble((double)number / 1000)).ToString() + "K";
            else
                formattedString = number.ToString();

            return formattedString;
        }

        public static string ElapsedTime(string input)
        {
            var dtEvent = input.GetDate();

            if (dtEvent != null)
            {
                return dtEvent.Value.GetTimeFormatted();
            }
            else return input;
        }
        public static string ElapsedTime(string input, string format)
        {
            var dtEvent = input.GetDate();
            if (dtEvent != null)
            {
                return dtEvent.Value.ToString(format);
            }
            else return input;
        }
        public static string ElapsedTime_English(DateTime dtEvent)
        {
            TimeSpan span = new TimeSpan(DateTime.Now.Ticks - dtEvent.Ticks);
            double totalSeconds = Math.Abs(span.TotalSeconds);

            if (totalSeconds <= (60 * 60) || totalSeconds < (24 * 60 * 60))
            {
                return string.Format("{0:hh:mm tt}", dtEvent);
            }
            if (totalSeconds < (2 * 24 * 60 * 60))
            {
                return "Yesterday";
            }
            if (totalSeconds < (30 * 24 * 60 * 60))
            {
                return span.Days + " days ago";
            }
            if (totalSeconds < (12 * 30 * 24 * 60 * 60))
            {
                int months = Convert.ToInt32(Math.Floor((double)span.Days / 30));
                return months <= 1 ? "1 month ago" : months + " months ago";
            }
            int years = Convert.ToInt32(Math.Floor((double)span.Days / 365));
            return years <= 1 ? "1 year ago" : years + " years ago";
        }
        public static string ElapsedTime_Hindi(DateTime dtEvent)
        {
            TimeSpan span = new TimeSpan(DateTime.Now.Ticks - dtEvent.Ticks);
            double totalSeconds = Math.Abs(span.TotalSeconds);

            if (totalSeconds <= (60 * 60) || totalSeconds < (24 * 60 * 60))
            {
                return string.Format("{0:hh:mm tt}", dtEvent);
            }
            if (totalSeconds < (2 * 24 * 60 * 60))
            {
                return "कल";
            }
            if (totalSeconds < (30 * 24 * 60 * 60))
            {
                return span.Days + " दिन पहले";
            }
            if (totalSeconds < (12 * 30 * 24 * 60 * 60))
            {
                int months = Convert.ToInt32(Math.Floor((double)span.Days / 30));
                return months <= 1 ? "1 महीना पहले" : months + " महीने पहले";
            }
            int years = Convert.ToInt32(Math.Floor((double)span.Days / 365));
            return years <= 1 ? "1 साल पहले" : years + " साल पहले";
        }
    }
}

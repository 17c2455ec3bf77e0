/*
 * Reads field values out of a card's SFC_Values list by their Hid and shapes them for display, and
 * pulls a time out of free text. Each lookup takes the first entry whose Hid equals one of the
 * numeric constants and trims the characters from TrimChars off both ends. On a missing entry,
 * empty text or any exception it returns the Empty placeholder or null rather than throwing. The
 * date helpers send text through GetDateTime and read the CustomeDateTime it returns, using its
 * parsed DateTime before its Date text. SpecialFormatTime tries its time patterns from most to
 * least specific and passes most matches to GetTimeString to be reformatted.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Sydero
{
    public static  class SFCHelper
    {
        /// <summary>
        /// Prefix put in front of every account label built by GetSFCValueAccount.
        /// </summary>
        public const string BankAccountPrefix = "XX";
        /// <summary>
        /// Hid ids for each card kind. The numbers repeat across kinds: Bank_Name, Order_Name,
        /// Dues_Provider, Travel_Vehicle and Offers_From are all 1. An id therefore names a field
        /// only together with the card's kind.
        /// </summary>
        public const int Bank_Name = 1;
        public const int Bank_Account = 2;
        public const int Bank_Balance = 3;
        public const int Bank_Date = 4;
        public const int Bank_TType = 5;
        public const int Bank_Amount = 6;
        public const int Bank_Vendor = 7;
        public const int Order_Name = 1;
        public const int Order_Number = 2;
        public const int Order_Contact = 3;
        public const int Order_Date = 4;
        public const int Order_Url = 5;
        public const int Dues_Provider = 1;
        public const int Dues_Number = 2;
        public const int Dues_Amount = 3;
        public const int Dues_Date = 4;
        public const int Dues_Type = 5;
        public const int Travel_Vehicle = 1;
        public const int Travel_PNR = 2;
        public const int Travel_Time = 3;
        public const int Travel_From = 4;
        public const int Travel_To = 5;
        public const int Travel_Date = 6;
        public const int Travel_Status = 7;
        public const int Travel_Route = 8;
        public const int Offers_From = 1;
        public const int Offers_Date = 2;
        /// <summary>
        /// Placeholder returned by the string lookups when the entry is missing, has no text, or an
        /// exception is thrown.
        /// </summary>
        public const string Empty = "N/A";
        public const int MaxLength = 12;

        /// <summary>
        /// List.Find returns the first match, so when Hids are duplicated the earliest entry wins.
        /// A null list makes Find throw, and the catch turns that into Empty. Trim strips TrimChars
        /// only at the two ends, so "#Acme, Ltd." becomes "Acme, Ltd" and the inner comma stays.
        /// </summary>
        public static string  GetSFCValue(this List<SFC_Values> values, int id)
        {
            try
            {
                var value = values.Find(x => x.Hid == id);
                if (value != null && !string.IsNullOrEmpty(value.Value))
                {
                    return value.Value.Trim(SFCHelper.TrimChars());
                }
                else
                {
                    return Empty;
                }
            }
            catch(Exception)
            {
                return Empty;
            }
            
        }

        /// <summary>
        /// A non-empty key decides the result without looking at the list at all: key "ab12" gives
        /// "XXAB12". Otherwise the entry's trimmed text is filtered with a pattern for its last
        /// four characters. If that gives nothing, the digit pattern is run on the untrimmed text
        /// instead. ToUpper runs on the whole formatted string, so letters from the key or the
        /// filter come out in upper case.
        /// </summary>
        public static string GetSFCValueAccount(this List<SFC_Values> values, int id, string key)
        {
            try
            {
                if (!string.IsNullOrEmpty(key))
                    return string.Format("{0}{1}", BankAccountPrefix, key).ToUpper();
                var value = values.Find(x => x.Hid == id);
                if (value != null && !string.IsNullOrEmpty(value.Value))
                {
                    var filter = ExtensionKeywordsFilter.GetRegexFiltered(value.Value.Trim(SFCHelper.TrimChars()),".{4}$").TrimIfNotNull();
                    if (!string.IsNullOrEmpty(filter))
                        return string.Format("{0}{1}", BankAccountPrefix, filter).ToUpper();
                    else
                        return string.Format("{0}{1}", BankAccountPrefix, ExtensionKeywordsFilter.GetRegexFiltered(value.Value, @"\d+")).ToUpper();
                }
                else
                {
                    return Empty;
                }
                
            }
            catch (Exception)
            {
                return Empty;
            }
        }

        /// <summary>
        /// A new array is built on each call, so a caller that changes it does not change later
        /// trims.
        /// </summary>
        public static char[] TrimChars()
        {
            return new char[] { ',', '.', '-', '_', '@', '#', '!' };
        }

        /// <summary>
        /// Returns null when no entry has the Hid, when GetDateTime gives nothing usable, or when
        /// anything throws.
        /// </summary>
        public static string[] GetSFCValueDate(this List<SFC_Values> values, int id)
        {
            try
            {
                var value = values.Find(x => x.Hid == id);
                if (value != null)
                {
                    var dateTime = value.Value.GetDateTime();
                    if (dateTime != null)
                    {
                        // A parsed DateTime wins over the Date text. It gives three strings: the
                        // weekday abbreviation, the two-digit day and the month abbreviation,
                        // named in the current culture.
                        if (dateTime.DateTime != null)
                        {
                            return new string[] { dateTime.DateTime.Value.ToString("ddd"),
                        dateTime.DateTime.Value.ToString("dd"),
                        dateTime.DateTime.Value.ToString("MMM ")};
                        }
                        else if (!string.IsNullOrEmpty(dateTime.Date))
                        {
                            // Date text without a dash gives null. With dashes the pieces are
                            // returned as they are, so the array length follows the text: "05-Mar"
                            // gives two pieces.
                            if (dateTime.Date.Contains("-"))
                                return dateTime.Date.Split('-');
                            else
                                return null;
                        }
                    }
                    return null;
                    
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }        
        /// <summary>
        /// Same result rules as the list overload, but for text already in hand. Null or empty text
        /// returns null before GetDateTime is called.
        /// </summary>
        public static string[] GetSFCValueDate( this string value)
        {
            try
            {
                if (!string.IsNullOrEmpty(value))
                {
                    var dateTime = value.GetDateTime();
                    if (dateTime != null)
                    {
                        if (dateTime.DateTime != null)
                        {
                            return new string[] { dateTime.DateTime.Value.ToString("ddd"),
                        dateTime.DateTime.Value.ToString("dd"),
                        dateTime.DateTime.Value.ToString("MMM ")};
                        }
                        else if (!string.IsNullOrEmpty(dateTime.Date))
                        {
                            if (dateTime.Date.Contains("-"))
                                return dateTime.Date.Split('-');
                            else
                                return null;
                        }
                    }
                    return null;

                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }    

        /// <summary>
        /// Looks up the Travel_Time and Travel_Date entries. It returns Empty when neither has text
        /// or when an exception is thrown, and otherwise returns the date entry's text.
        /// </summary>
        public static string GetSFCValueTravelDateTime(this List<SFC_Values> values)
        {
            try
            {
                var time = values.Find(x => x.Hid == Travel_Time);
                
                var date = values.Find(x => x.Hid == Travel_Date);
                if (time != null || date != null)
                {
                    string parsedTime = "";
                    string parsedDate = "";
                    if(time!=null && !string.IsNullOrEmpty(time.Value))
                    {
                        parsedTime = time.Value;
                    }
                    if (date != null && !string.IsNullOrEmpty(date.Value))
                    {
                        parsedDate = date.Value;
                    }
                    if (!string.IsNullOrEmpty(parsedTime) || !string.IsNullOrEmpty(parsedDate))
                    {
                        return parsedDate;
                        
                    }
                    else
                    {
                        return Empty;
                    }
                }
                else
                {
                    return Empty;
                }
            }
            catch (Exception)
            {
                return Empty;
            }
        }

    }

    /// <summary>
    /// Result of GetDateTime. The date helpers read DateTime first and Date second.
    /// </summary>
    public class CustomeDateTime
    {
        public string Date { get; set; }
        public string Time { get; set; }
        public DateTime? DateTime { get; set; }
    }

    /// <summary>
    /// Static helpers that pull a time out of free text and normalise it to 24-hour form where it
    /// can be parsed.
    /// </summary>
    public class SpecialFormatTime
    {
        const string hhmmssamRegex = @"(\d{2}:\d{2}:\d{2}(|\s)(am|pm))";
        const string hhmmssRegex = @"(\d{2}:\d{2}:\d{2})";
        /// <summary>
        /// Matches either a 12-hour h:mm followed by a space and am or pm, or a 24-hour hh:mm.
        /// </summary>
        const string hhmmamRegex = @"(?:(?:0?[0-9]|1[0-2]):[0-5][0-9] [ap]m|(?:[01][0-9]|2[0-3]):[0-5][0-9])";
        /// <summary>
        /// Matches a token containing "hr" plus at most one neighbouring word on each side.
        /// </summary>
        const string hhmmhrRegex = @"(?:\S+\s)?\S*hr\S*(?:\s\S+)?";
        /// <summary>
        /// Two four-digit groups joined by a dash, for example "0930-1745".
        /// </summary>
        const string TimeRegex= @"(\d{4}-\d{4})";

        /// <summary>
        /// Tries the patterns in a fixed order and returns the input unchanged when none match.
        /// </summary>
        public static string CheckTimeWithRegex(string str)
        {
            // The pattern with seconds and am/pm goes first. If the plain hh:mm:ss pattern ran
            // first, "10:30:15 pm" would lose its "pm" and become "10:30" instead of "22:30".
            var resultHHMMssAM = str.GetRegexFiltered(hhmmssamRegex);
            if(!string.IsNullOrEmpty(resultHHMMssAM))
            {
                return GetTimeString(resultHHMMssAM);
            }
            else
            {
                var resultHHMMss = str.GetRegexFiltered(hhmmssRegex);
                if (!string.IsNullOrEmpty(resultHHMMss))
                {
                    return GetTimeString(resultHHMMss);
                }
                else
                {

                    var resultHHMM = str.GetRegexFiltered(hhmmamRegex);
                    if(!string.IsNullOrEmpty(resultHHMM))
                    {
                        return GetTimeString(resultHHMM);
                    }
                    else
                    {
                        var resultHHMMhr = str.GetRegexFiltered(hhmmhrRegex);
                        if (!string.IsNullOrEmpty(resultHHMMhr))
                        {
                            // An "hr" match is returned as it was found, without going through
                            // GetTimeString.
                            return resultHHMMhr;
                        }
                        else
                        {
                            var resultTime = str.GetRegexFiltered(TimeRegex);
                            if (!string.IsNullOrEmpty(resultTime))
                            {
                                var arr = resultTime.Split('-');
                                arr[0] = arr[0].Substring(0, 2) + ":" + arr[0].Substring(2, 2);
                                arr[1] = arr[1].Substring(0, 2) + ":" + arr[1].Substring(2, 2);
                                return GetTimeString(resultTime);
                            }
                            else
                                return str;
                        }
                    }
                }
    }
}

        /// <summary>
        /// Parses the input with DateTime.TryParse in the current culture. On success it reformats
        /// to 24-hour "HH:mm", so "10:30:15 pm" gives "22:30". Text that does not parse is returned
        /// unchanged.
        /// </summary>
        public static string GetTimeString(string input)
        {
            try
            {
                DateTime convertdate;
                bool success = DateTime.TryParse(input, out convertdate);
                if (success)
                {
                    return convertdate.ToString("HH:mm");
                }
                else
                {
                    return input;
                }
            }catch(Exception)
            {
                return input;
            }
        }
    }
    }

/*
 * Defines the SQLite row for a dashboard entry, plus static helpers that encode its fields. Type
 * and category enums become name strings, status becomes an int, and times are stored as Windows
 * file-time longs. Uid combines the org id with the numeric type, so it is the primary key for
 * each org and type pair.
 */
using System;
using SQLite;

namespace Shared.Sydero.Dashboard
{
    public class DataAnalyzer
    {
        //MainSource key
        [PrimaryKey]
        public string Uid { get; set; }
        //MailSource key
        public string Cid { get; set; } //All The unqiue ids should be stored here while integrating
        //Type
        public string Type { get; set; }
        //Category Type
        public string CType { get; set; }
        //Category 
        public string Category { get; set; }
        //Sub Category ID
        public string SCategory { get; set; }
        //Account
        public string Account { get; set; }
        //Text
        public string Text { get; set; }
        //Created at
        public Nullable<long> CreatedAt { get; set; }
        //Expiry
        public Nullable<long> Expiry { get; set; }
        //OrgId
        public string Orgid { get; set; }
        //Creator
        public string From { get; set; }
        //Storage Type
        public string SType { get; set; }
        public int Status { get; set; }
        //Files Count in Mail
        public int Files { get; set; }

        /// <summary>
        /// For org "acme" and a type whose enum value is 2, this gives "acme_2"; two entries with
        /// the same org and type share one key.
        /// </summary>
        public static string GetUid(string orgid, DAType type)
        {
            return String.Format("{0}_{1}", orgid, (int)type);
        }

        /// <summary>
        /// Expiry is three days after now, or after the given date, in file-time units, which
        /// IsValid compares against the current UTC file time.
        /// </summary>
        public static long GetExpiry()
        {
            return DateTime.UtcNow.AddDays(3).ToFileTime();
        }

        public static long GetExpiry(DateTime date)
        {
            return date.AddDays(3).ToFileTime();
        }

        public static bool IsValid(long expiry)
        {
            return expiry > DateTime.UtcNow.ToFileTime();
        }


        public static string GetType(DAType type)
        {
            return string.Format("{0}", type.ToString());
        }

        /// <summary>
        /// Enum.Parse throws for a name that is not a DAType member, so only strings produced by
        /// GetType(DAType) round-trip.
        /// </summary>
        public static DAType ParseType(string type)
        {
            return (DAType)Enum.Parse(typeof(DAType), type);
        }

        public static string GetType(string account)
        {
            // Domains.WDMAIL and any domain not matched above both map to WDMAIL.
            switch (AppConfig.GetDomainType(account))
            {
                case Domains.GMAIL:
                    return GetType(DAType.GMAIL);
                case Domains.OUTLOOK:
                    return GetType(DAType.OUTLOOK);
                case Domains.WDMAIL:
                default:
                    return GetType(DAType.WDMAIL);
            }
        }

        public static string GetCType(DACType type)
        {
            return string.Format("{0}", type.ToString());
        }

        public static int GetStatus(DAStatus status)
        {
            return (int)status;
        }

        /// <summary>
        /// A plain cast: integers that match no DAStatus member pass through unchecked.
        /// </summary>
        public static DAStatus ParseStatus(int input)
        {
            return (DAStatus)input;
        }

        public static string GetCategory(BType input)
        {
            return input.ToString();
        }
        public static string GetSCategory(BSType input)
        {
            return input.ToString();
        }
    }
}

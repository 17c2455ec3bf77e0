using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Shared.Sydero;

namespace Tests
{
    /// <summary>
    /// The phone's SMS inbox and contacts, as the device's data folder holds them
    /// (data/sms/inbox.json, data/contacts.json).
    /// </summary>
    public static partial class Accounts
    {
        public const string FriendNumber = "+919845012345";
        public const string FriendName = "Meera Iyer";

        /// <summary>A date as an SMS body writes it, the given days from today.</summary>
        public static string SmsDay(int days)
        {
            return DateTime.Now.AddDays(days).ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An inbox of 22 messages, oldest first: bank debits and a credit with balances, a credit
        /// card bill, a due reminder, an order and its delivery, a train and a flight booking,
        /// offers, a personal chat from a saved contact and a few that match nothing.
        /// </summary>
        public static List<(string From, string Body)> SampleInbox()
        {
            return new List<(string, string)>
            {
                ("VM-HDFCBK", "Rs.5,000.00 credited to a/c XX1234 on " + SmsDay(-9) + " by NEFT from ACME PAYROLL. Avl bal Rs 52,000.00"),
                ("VM-HDFCBK", "Rs.1,250.00 debited from a/c XX1234 on " + SmsDay(-8) + " to VPA swiggy@upi. Avl bal Rs 50,750.00"),
                ("AD-SWIGGY", "Get 50% off on your next 3 meals! Use code FEAST. Offer valid till " + SmsDay(10) + ". T&C apply"),
                ("JX-JIOINF", "Your Jio bill of Rs 599.00 for number 7012345678 is due on " + SmsDay(6) + ". Pay now to avoid late fee."),
                (FriendNumber, "Hi! Are we still meeting for lunch tomorrow?"),
                ("AX-SBIINB", "Your a/c XX9876 is debited with Rs 2,000.00 on " + SmsDay(-6) + " ATM withdrawal. Avl bal Rs 18,400.00"),
                ("VK-AMAZON", "Your order 405-1234567-8901234 for Boat Headphones has been shipped. Track: https://amzn.in/t/abc123"),
                ("VM-IRCTCI", "PNR 4512367890 TRN 12951 DOJ " + SmsDay(12) + " FROM NDLS TO MMCT Dep 16:55 Coach B2 Seat 34."),
                (FriendNumber, "Also, bring the photos from the trip please"),
                ("BP-6EINDG", "Booking confirmed. Flight 6E 2134 PNR K7XQ2P from DEL to BLR on " + SmsDay(20) + " departure 07:45. Web check-in open."),
                ("VM-HDFCBK", "Your HDFC Bank Credit Card bill of Rs 12,340.00 for card no 445566778 is due by " + SmsDay(15) + ". Min due Rs 620.00"),
                ("VM-HDFCBK", "Rs.3,100.00 debited from a/c XX1234 on " + SmsDay(-4) + " to AMAZON PAY. Avl bal Rs 47,650.00"),
                ("AD-MYNTRA", "End of season sale! Flat 40% off on top brands. Offer valid till " + SmsDay(5) + "."),
                ("VK-AMAZON", "Your order 405-1234567-8901234 was delivered today. Hope you enjoy it."),
                ("TM-TATAPW", "Electricity bill of Rs 1,840.00 for CA no 600123456 is due by " + SmsDay(8) + ". Pay online to avoid disconnection."),
                ("VM-HDFCBK", "123456 is your OTP for transaction of Rs 999.00. Do not share it with anyone."),
                ("AX-SBIINB", "Rs 10,000.00 credited to a/c XX9876 on " + SmsDay(-2) + " by transfer. Avl bal Rs 28,400.00"),
                ("JD-ZOMATO", "Cashback of upto Rs 100 on your next meal. Offer valid till " + SmsDay(3) + "."),
                ("VM-HDFCBK", "Rs.450.00 debited from a/c XX1234 on " + SmsDay(-1) + " to VPA zomato@upi. Avl bal Rs 47,200.00"),
                ("+919000011111", "Hey, this is an unsaved number saying hello"),
                ("AD-LOCALX", "Welcome to our newsletter"),
                (FriendNumber, "See you at 1 pm at the usual place"),
            };
        }

        /// <summary>Writes the messages as the device's received SMS, one minute apart, oldest first.</summary>
        public static void WriteInbox(string dataDir, List<(string From, string Body)> messages)
        {
            var start = DateTimeOffset.UtcNow.AddMinutes(-messages.Count - 5);
            var rows = new List<Dictionary<string, object>>();
            for (int i = 0; i < messages.Count; i++)
                rows.Add(new Dictionary<string, object> { ["_id"] = i + 1, ["address"] = messages[i].From, ["body"] = messages[i].Body, ["date"] = start.AddMinutes(i).ToUnixTimeMilliseconds(), ["type"] = 1, ["read"] = 1 });
            var path = Path.Combine(dataDir, "data", "sms", "inbox.json");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(rows));
        }

        /// <summary>The phone's saved contacts: the friend the personal chat comes from.</summary>
        public static void WriteContacts(string dataDir)
        {
            var path = Path.Combine(dataDir, "data", "contacts.json");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(new[] { new { id = "1", name = FriendName, phones = new[] { "+91 98450 12345" }, emails = new[] { "meera@gmail.com" } } }));
        }

        /// <summary>Sets one of the app's settings in the data folder, as its settings screen stores it.</summary>
        public static void SavePreference(string dataDir, string key, string value)
        {
            StandIn.DeviceState.DataDir = dataDir;
            Android.Content.SharedPreferences.Open(SharedConstants.appName).Edit().PutString(key, value).Commit();
            Android.Content.SharedPreferences.Forget();
        }

        /// <summary>A signed-in data folder whose phone holds the sample inbox and contacts.</summary>
        public static string DataDirWithSms(UserLogin login, List<(string From, string Body)> messages = null)
        {
            var dir = DataDirWith(login);
            WriteInbox(dir, messages ?? SampleInbox());
            WriteContacts(dir);
            return dir;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Provider;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Reads the device's contacts provider. Every row carries the device contact id as Id, so a
    /// contact with several numbers or addresses gives several rows with the same Id.
    /// </summary>
    public static class ContactHelper
    {
        /// <summary>
        /// Phone rows. The number is reduced to its last ten digits and, as the stored list only
        /// shows rows with an email, also given as the number's own mailbox address.
        /// </summary>
        public static List<Contact> GetAllNumbers(Context context)
        {
            var contacts = new List<Contact>();
            string[] projection =
            {
                ContactsContract.CommonDataKinds.Phone.InterfaceConsts.ContactId,
                ContactsContract.Contacts.InterfaceConsts.DisplayName,
                ContactsContract.CommonDataKinds.Phone.Number,
                ContactsContract.Contacts.InterfaceConsts.PhotoUri
            };

            using (ICursor cursor = context.ContentResolver.Query(ContactsContract.CommonDataKinds.Phone.ContentUri, projection, null, null, null))
            {
                if (cursor != null && cursor.MoveToFirst())
                {
                    do
                    {
                        var number = NormaliseNumber(cursor.GetString(2));
                        if (string.IsNullOrEmpty(number))
                        {
                            continue;
                        }

                        contacts.Add(new Contact()
                        {
                            Id = cursor.GetString(0),
                            Name = cursor.GetString(1) ?? number,
                            Number = number,
                            Email = AppConfig.AddDefaultDomain(number),
                            Photo_Path = cursor.GetString(3),
                            Type = Constants.Contact_Type_Phone,
                            AlreadyExist = true
                        });
                    }
                    while (cursor.MoveToNext());
                }
            }
            return contacts;
        }

        /// <summary>
        /// Email rows, addresses in lower case.
        /// </summary>
        public static List<Contact> GetAllEmails(Context context)
        {
            var contacts = new List<Contact>();
            string[] projection =
            {
                ContactsContract.CommonDataKinds.Email.InterfaceConsts.ContactId,
                ContactsContract.Contacts.InterfaceConsts.DisplayName,
                ContactsContract.CommonDataKinds.Email.Address,
                ContactsContract.Contacts.InterfaceConsts.PhotoUri
            };

            using (ICursor cursor = context.ContentResolver.Query(ContactsContract.CommonDataKinds.Email.ContentUri, projection, null, null, null))
            {
                if (cursor != null && cursor.MoveToFirst())
                {
                    do
                    {
                        var address = cursor.GetString(2);
                        if (string.IsNullOrWhiteSpace(address) || !address.Contains("@"))
                        {
                            continue;
                        }

                        contacts.Add(new Contact()
                        {
                            Id = cursor.GetString(0),
                            Name = cursor.GetString(1) ?? address,
                            Email = address.Trim().ToLower(),
                            Photo_Path = cursor.GetString(3),
                            Type = Constants.Contact_Type_Email,
                            AlreadyExist = true
                        });
                    }
                    while (cursor.MoveToNext());
                }
            }
            return contacts;
        }

        /// <summary>
        /// Keeps the digits and returns the last ten, so "+91 98765-43210" becomes "9876543210".
        /// Fewer than ten digits give null.
        /// </summary>
        static string NormaliseNumber(string raw)
        {
            if (string.IsNullOrEmpty(raw))
            {
                return null;
            }
            var digits = new string(raw.Where(char.IsDigit).ToArray());
            return digits.Length >= 10 ? digits.Substring(digits.Length - 10) : null;
        }
    }
}

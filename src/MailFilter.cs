/*
 * Reduces the Mailbox text to a bare address with MimeKit, or returns the raw text when parsing
 * fails.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using MimeKit;

namespace Shared.Sydero
{
    public class MailFilter
    {
        public string Mailbox { get; set; }

        public String MailboxToAddress()
        {
            try
            {
                return MailboxAddress.Parse(Mailbox).Address;
            }
            catch (Exception)
            {
                // Null or malformed input comes back unchanged instead of throwing.
                return Mailbox;
            }
           
        }
    }
}

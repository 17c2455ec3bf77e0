using System;
using MimeKit;
using SQLite;

namespace Shared.Sydero
{
    public class EmailDetail
    {
        [PrimaryKey]
        public string Email_Address { get; set; }
        public string Email_Name { get; set; }
        public string Photo_Path { get; set; }

        public override string ToString()
        {
            return string.Format("\"{0}\" <{1}>", !string.IsNullOrEmpty(Email_Name) ? Email_Name : HtmlUtilities.GetNameFromEmail(Email_Address), Email_Address);
        }
        public static EmailDetail Parse(string input)
        {
            try
            {
                var mbox = MailboxAddress.Parse(input);
                return new EmailDetail()
                {
                    Email_Name = !string.IsNullOrEmpty(mbox.Name) ? mbox.Name : HtmlUtilities.GetNameFromEmail(mbox.Address),
                    Email_Address = mbox.Address
                };
            }
            catch (Exception)
            {
                return new EmailDetail()
                {
                    Email_Name = input,
                    Email_Address = input
                };
            }
        }
    }
}

/*
 * Plain data row for a contact, stored through sqlite-net with Id as the primary key, so cards
 * sharing an Id map to a single row.
 */
using Android.Content;
using SQLite;
using System;

namespace Shared.Sydero
{
    public class ContactCard
    {
        public ContactCard()
        {
        }
        [PrimaryKey]
        public string Id { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }
        public string Photo_Url { get; set; }
        public int Photo_Drawable { get; set; }

        public string Photo_Icon { get; set; }

        public int Mail_Count { get; set; }

        public string Type { get; set; }
        public string Query_Keyword { get; set; }
    }
}

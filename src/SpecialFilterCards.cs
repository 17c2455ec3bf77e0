/*
 * Data shapes for filter cards. SpecialFilterCards is stored as a SQLite row keyed on Uid.
 * SFC_Values is one Hid/Title/Value field that SFCHelper looks up by Hid. SingleFilterCards
 * carries card data plus display titles, and turns into JSON and back. GSpecialFilterCards and
 * GroupFilterCards pair a title and a cover type with one card or with a group of cards.
 */
using System;
using System.Collections.Generic;
using SQLite;
using Newtonsoft.Json;

namespace Shared.Sydero
{
    public class SpecialFilterCards
    {
        /// <summary>
        /// Primary key of the SQLite table, so each stored card needs its own Uid.
        /// </summary>
        [PrimaryKey]
        public int Uid { get; set; }
        public string Org { get; set; }
        public string Values { get; set; }
        public string RefId { get; set; }
        public string Full { get; set; }
        public string Date { get; set; }
        public string Type { get; set; }
        public string Logo { get; set; }
        public string Key { get; set; }

    }

    public class SFC_Values
    {
        /// <summary>
        /// Field id compared with the SFCHelper constants, which only have meaning together with
        /// the card's kind.
        /// </summary>
        public int Hid { get; set; }
        public string Title { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// Json.NET throws on malformed input here, since there is no catch.
        /// </summary>
        public static SFC_Values Parse(string input)
        {
            return JsonConvert.DeserializeObject<SFC_Values>(input);
        }

        /// <summary>
        /// Parses a JSON array into entries. Malformed JSON throws, as it does for Parse.
        /// </summary>
        public static List<SFC_Values> ParseList(string input)
        {
            return JsonConvert.DeserializeObject<List<SFC_Values>>(input);
        }

    }

    public class GSpecialFilterCards
    {
        public string Title { get; set; }
        public SpecialFilterCards Card { get; set; }
        public SpecialCardCover Type { get; set; }

    }   

    public class SingleFilterCards
    {
        public string Title { get; set; }
        public string GType { get; set; }
        public string CType { get; set; }

        public int Uid { get; set; }
        public string Values { get; set; }
        public string RefId { get; set; }
        public string Full { get; set; }
        public string Date { get; set; }        
        public string Type { get; set; }
        public string Logo { get; set; }
        public string Key { get; set; }

        public string CTitle { get; set; }

        public string Org { get; set; }

        /// <summary>
        /// Serialises every public property to JSON, so Parse can rebuild the object from this
        /// output.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Unlike SFC_Values.Parse, a failed deserialisation gives null here instead of an
        /// exception.
        /// </summary>
        public static SingleFilterCards Parse(string input)
        {
            try
            {
                return JsonConvert.DeserializeObject<SingleFilterCards>(input);
            }
            catch(Exception)
            {
                return null;
            }
            
        }
    }

    public class GroupFilterCards
    {
        public string Title { get; set; }        
        public List<SpecialFilterCards> FilterCards { get; set; }
        public SpecialCardCover Type { get; set; }
        public SpecialCardGroup Group { get; set; }

    }
}

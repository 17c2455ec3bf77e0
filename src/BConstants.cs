using System;
using System.Collections.Generic;

namespace Shared.Sydero
{
    /// <summary>
    /// The strings the business tables store for the project's enums.
    /// </summary>
    public static class BConstants
    {
        /// <summary>
        /// Business_Generic.GType: the GType name ("KW_SMS").
        /// </summary>
        public static string GetBuzzGType(GType type)
        {
            return type.ToString();
        }

        /// <summary>
        /// BusinessMessage.Type and the Uid prefix of a message: the BMSGType name ("SMS").
        /// </summary>
        public static string GetBuzzMsgType(BMSGType type)
        {
            return type.ToString();
        }

        /// <summary>
        /// Throws for a name that is not a GSType.
        /// </summary>
        public static GSType ParseBuzzGSType(string input)
        {
            return (GSType)Enum.Parse(typeof(GSType), input.Trim(), true);
        }

        /// <summary>
        /// An unknown text gives (BType)(-1), which names no BType.
        /// </summary>
        public static BType ParseBuzzBType(string input)
        {
            BType result;
            if (!string.IsNullOrWhiteSpace(input) && Enum.TryParse(input.Trim(), true, out result) && Enum.IsDefined(typeof(BType), result))
                return result;
            return (BType)(-1);
        }

        /// <summary>
        /// BusinessMail.BType of the businesses whose SMS make up a card group.
        /// </summary>
        public static string GetSpecialCardGroup(SpecialCardGroup group)
        {
            switch (group)
            {
                case SpecialCardGroup.Finances:
                    return BType.FINANCE.ToString();
                case SpecialCardGroup.Events:
                    return BType.TRAVEL.ToString();
                case SpecialCardGroup.Reminders:
                    return BType.UTILITIES.ToString();
                case SpecialCardGroup.Delivery:
                    return BType.ECOMMERCE.ToString();
                case SpecialCardGroup.Offers:
                    return BType.OTHERS.ToString();
                case SpecialCardGroup.Personal:
                    return "PERSONAL";
                case SpecialCardGroup.All:
                    return "ALL";
                default:
                    return "OTHER";
            }
        }

        /// <summary>
        /// The inverse of GetSpecialCardGroup; group names ("Finances") are read too, and any
        /// other text gives Other.
        /// </summary>
        public static SpecialCardGroup ParseSpecialCardGroup(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
                return SpecialCardGroup.Other;
            foreach (SpecialCardGroup group in Enum.GetValues(typeof(SpecialCardGroup)))
            {
                if (string.Equals(GetSpecialCardGroup(group), input.Trim(), StringComparison.OrdinalIgnoreCase))
                    return group;
            }
            SpecialCardGroup result;
            if (Enum.TryParse(input.Trim(), true, out result) && Enum.IsDefined(typeof(SpecialCardGroup), result))
                return result;
            return SpecialCardGroup.Other;
        }

        public static string GetSpecialCardCover(SpecialCardCover cover)
        {
            return cover.ToString();
        }

        /// <summary>
        /// Reads a cover name ("Bank"), or a BSType name mapped to its cover ("FLIGHT" gives
        /// Flight); anything else, such as a "#rrggbb" colour, gives Other.
        /// </summary>
        public static SpecialCardCover ParseSpecialCardCover(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
                return SpecialCardCover.Other;
            var text = input.Trim();
            SpecialCardCover cover;
            if (Enum.TryParse(text, true, out cover) && Enum.IsDefined(typeof(SpecialCardCover), cover) && !char.IsDigit(text[0]))
                return cover;
            BSType bsType;
            if (Enum.TryParse(text, true, out bsType) && !char.IsDigit(text[0]))
            {
                switch (bsType)
                {
                    case BSType.BANK:
                        return SpecialCardCover.Bank;
                    case BSType.WALLET:
                        return SpecialCardCover.Finance;
                    case BSType.FLIGHT:
                        return SpecialCardCover.Flight;
                    case BSType.TRAIN:
                        return SpecialCardCover.Train;
                    case BSType.BUS:
                    case BSType.TAXI:
                    case BSType.HOTEL:
                    case BSType.MOVIE:
                        return SpecialCardCover.Event;
                    case BSType.FOOD:
                    case BSType.SHOP:
                    case BSType.PHARMACY:
                    case BSType.COFFEE:
                        return SpecialCardCover.Order;
                    case BSType.PROMO:
                    case BSType.OFFER:
                        return SpecialCardCover.Offer;
                    case BSType.RECHARGE:
                    case BSType.ELECTRICITY:
                    case BSType.GAS:
                    case BSType.WATER:
                    case BSType.DTH:
                        return SpecialCardCover.Dues;
                }
            }
            return SpecialCardCover.Other;
        }

        /// <summary>
        /// The groups the SMS cards are sorted into.
        /// </summary>
        public static List<SpecialCardGroup> GETAllCardGroups()
        {
            return new List<SpecialCardGroup>
            {
                SpecialCardGroup.Finances,
                SpecialCardGroup.Reminders,
                SpecialCardGroup.Offers,
                SpecialCardGroup.Events,
                SpecialCardGroup.Delivery,
                SpecialCardGroup.Personal
            };
        }

        public static List<string> GETAllCardGroupsString()
        {
            return GETAllCardGroups().ConvertAll(GetSpecialCardGroup);
        }
    }
}

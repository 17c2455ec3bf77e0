using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Shared.Sydero
{
    /// <summary>
    /// Turns the finance cards of one account into statement lines and finds the latest balance.
    /// </summary>
    public static class StatementHelper
    {
        static readonly string[] DebitWords = { "debited", "spent", "withdrawn", "withdrawal", "paid", "purchase" };
        static readonly string[] CreditWords = { "credited", "received", "deposited", "deposit", "refund", "refunded" };
        static readonly string[] BalanceWords = { "avl bal", "available balance", "avail bal", "balance", "bal" };
        static readonly string[] LimitWords = { "limit" };

        /// <summary>
        /// One line per card, in the cards' order (newest first). The type comes from the card's
        /// transaction-type field, else from the words of the SMS; the amount from the amount field,
        /// else the first amount in the SMS.
        /// </summary>
        public static List<SMSStatement> GetSMSStatements(List<SpecialFilterCards> cards)
        {
            var list = new List<SMSStatement>();
            if (cards == null)
                return list;
            foreach (var card in cards)
            {
                List<SFC_Values> values;
                try
                {
                    values = !string.IsNullOrEmpty(card.Values) ? SFC_Values.ParseList(card.Values) : new List<SFC_Values>();
                }
                catch (Exception)
                {
                    values = new List<SFC_Values>();
                }
                var ttype = GetValue(values, SFCHelper.Bank_TType);
                var vendor = GetValue(values, SFCHelper.Bank_Vendor);
                var type = GetType(ttype);
                if (type == StatementType.UNKNOWN)
                    type = GetType(card.Full);

                var amount = GetAmount(GetValue(values, SFCHelper.Bank_Amount));
                if (amount == null && type != StatementType.BALANCE)
                    amount = GetAmount(card.Full);
                if (amount == null && type == StatementType.BALANCE)
                    amount = GetAmount(GetValue(values, SFCHelper.Bank_Balance)) ?? GetAmount(card.Full);

                list.Add(new SMSStatement
                {
                    Title = vendor ?? ttype ?? type.ToString(),
                    Amount = amount != null ? "Rs. " + amount : SFCHelper.Empty,
                    Date = card.Date,
                    Type = type,
                    Full = card.Full
                });
            }
            return list;
        }

        /// <summary>
        /// The newest line that states an available balance: Item1 its date, Item2 the balance,
        /// Item3 the line itself. Null when no line states one.
        /// </summary>
        public static Tuple<string, string, SMSStatement> GetBalance(List<SMSStatement> list)
        {
            if (list == null)
                return null;
            foreach (var item in list)
            {
                var balance = GetBalanceAmount(item.Full);
                if (balance != null)
                {
                    return new Tuple<string, string, SMSStatement>(SpecialFormatDate.GetDateTimeRaw(item.Date), "Rs. " + balance, item);
                }
            }
            return null;
        }

        static string GetValue(List<SFC_Values> values, int id)
        {
            var value = values.GetSFCValue(id);
            return value != SFCHelper.Empty ? value : null;
        }

        static StatementType GetType(string text)
        {
            if (string.IsNullOrEmpty(text))
                return StatementType.UNKNOWN;
            var lower = text.ToLower();
            // Debit and credit are looked for first: a debit SMS usually also states the balance.
            if (HasWord(lower, DebitWords))
                return StatementType.DEBIT;
            if (HasWord(lower, CreditWords))
                return StatementType.CREDIT;
            if (HasWord(lower, LimitWords))
                return StatementType.LIMIT;
            if (HasWord(lower, BalanceWords))
                return StatementType.BALANCE;
            return StatementType.UNKNOWN;
        }

        static bool HasWord(string text, string[] words)
        {
            return words.Any(w => Regex.IsMatch(text, @"\b" + Regex.Escape(w) + @"\b"));
        }

        static string GetAmount(string text)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            var amount = ExtensionKeywordsFilter.GetRegexFiltered(text.ToLower(), ExtensionKeywordsFilter.BalanceRegex).TrimIfNotNull();
            if (amount == null && Regex.IsMatch(text.Trim(), @"^\d[\d,]*(\.\d+)?$"))
                amount = text.Trim();
            return amount;
        }

        /// <summary>
        /// The amount that follows a balance phrase ("Avl Bal Rs 1,234.50"), or null.
        /// </summary>
        static string GetBalanceAmount(string text)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            var match = Regex.Match(text.ToLower(), @"\b(?:avl\.?\s*bal|avail(?:able)?\.?\s*bal(?:ance)?|bal(?:ance)?)\b[^0-9]{0,20}?(?:rs|inr)\.?\s?(\d+(?:,\d+)*(?:\.\d{1,4})?)");
            return match.Success ? match.Groups[1].Value : null;
        }
    }
}

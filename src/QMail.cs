/*
 * Data shapes for queued mail and SMS. QMail is the only type with a sqlite-net primary key, Uid;
 * To and Attach hold several values as string arrays.
 */
using System;
using SQLite;

namespace Shared.Sydero
{
    public class QMail
    {
        [PrimaryKey]
        public string Uid { get; set; }

        public string Sub { get; set; }
        public string Body { get; set; }
        public string From { get; set; }
        public string[] To { get; set; }

        public string Date { get; set; }
        public String[] Attach { get; set; }
        public int Status { get; set; }
        public string Type { get; set; }
        public string SType { get; set; }
        public string Cgory { get; set; }
        public string QSms { get; set; }
        public int Perm { get; set; }
        public string Rid { get; set; }
    }

    /// <summary>
    /// QNum here is a string array, not a list of the QNum class below.
    /// </summary>
    public class QSMS
    {
        public String[] QNum { get; set; }
        public String Temp { get; set; }
    }
    public class QNum
    {
        public String Num { get; set; }
        public String Url { get; set; }
    }
}

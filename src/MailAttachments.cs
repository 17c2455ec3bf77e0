/*
 * Holds one mail attachment record for a SQLite table keyed by Uuid, with every other field,
 * including date, size and existence flag, stored as text.
 */
using System;
using SQLite;

namespace Shared.Sydero
{
    public class MailAttachments
    {
        [PrimaryKey]
        public string Uuid { get; set; }

        public string Uid { get; set; }

        public string MessageId { get; set; }

        public string FileName { get; set; }

        public string FileExtension { get; set; }

        public string FolderName { get; set; }

        public string DateTime { get; set; }

        public string FileSize { get; set; }

        public string Exist { get; set; }

        public string Path { get; set; }

        /// <summary>
        /// Lists every property except Uuid, so two rows differing only by key print identically.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "[MailAttachments: Uid={0}, MessageId={1}, FileName={2}, FileExtension={3},FolderName={4},DateTime={5},FileSize={6},Exist={7},Path={8}]",
                Uid, MessageId, FileName, FileExtension, FolderName, DateTime, FileSize, Exist, Path);
        }
    }
}

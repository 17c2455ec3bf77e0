/*
 * Keeps a local SQLite mail store in step with an IMAP server. For each operation it opens a
 * MailKit ImapClient, logs in, finds a folder by name and opens it. It then fetches message
 * summaries, either by UID page or by date window, turns them into MailTable and MailAttachments
 * rows and writes them through MailSqlite. Paging runs on UIDs: GetAfterLastUidList reads upward
 * from a known UID through GetUids, GetBeforeLastUidList reads downward through GetUidsRev, and
 * GetOtherIMails keeps top and bottom UID bookmarks in UidLookup rows. Bodies come from
 * CheckMessageBody and pass through InlineImages, which points cid: image links at local files
 * that DownloadInlineAttachments writes. Each method that creates an ImapClient disconnects it on
 * its success path, and most catch blocks send an event to hockeyHelper.TrackEvent and rethrow.
 */
using MailKit;
using MailKit.Net.Imap;
using MailKit.Search;
using MailKit.Security;
using MimeKit;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

namespace Shared.Sydero
{
    /// <summary>
    /// Holds only a folder name and the telemetry helper; no IMAP connection survives between
    /// calls, since each method connects for itself.
    /// </summary>
    public class ImapTasks
    {
        /// <summary>
        /// Page size for UID paging in GetAfterLastUidList and GetBeforeLastUidList, and the number
        /// of newest messages taken when the local table for a folder is still empty.
        /// </summary>
        public const int DefaultPageSize = 25;
        /// <summary>
        /// Upper bound on the UIDs fetched per incremental call of GetOtherIMails once a top
        /// bookmark exists.
        /// </summary>
        public const int DefaultPageSizeOthers = 100;
        /// <summary>
        /// Batch size used by UpdateBodyMultiple; each batch of this many mails runs over its own
        /// connection.
        /// </summary>
        public const int DefaultPageSizeOthersBody = 25;
        public string FolderName { get; set; }

        /// <summary>
        /// Receives one event per caught exception, carrying the method name, the current user's
        /// address or "Null", and the error message.
        /// </summary>
        IHockeyHelper hockeyHelper;

        public ImapTasks(string foldername, IHockeyHelper hockeyHelper)
        {
            FolderName = foldername;
            this.hockeyHelper = hockeyHelper;
        }

        public ImapTasks(IHockeyHelper hockeyHelper)
        {
            this.hockeyHelper = hockeyHelper; 
        }
 
        /// <summary>
        /// Searches only the direct children of the first personal namespace, so deeper folders are
        /// never found. The server must report at least one personal namespace, or the index at [0]
        /// fails. Names are compared after removing whitespace and passing both through
        /// HtmlUtilities.ToLower, then matched by substring. A search for "Sent" therefore matches
        /// a folder named "Sent Items" through "sentitems". The first match in server order wins,
        /// and null comes back when nothing matches.
        /// </summary>
        public IMailFolder GetFolderbyName(ImapClient client, string foldername)
        {
            var inbox = client.GetFolder(client.PersonalNamespaces[0]);
            return inbox.GetSubfolders(false).FirstOrDefault(x => HtmlUtilities.ToLower(x.Name.RemoveWhitespace()).Contains(HtmlUtilities.ToLower(foldername.RemoveWhitespace())));
        }

        public void OpenFolder(IMailFolder folder)
        {
            // Locking on SyncRoot keeps two threads that share one folder from both calling Open.
            // A folder that is already open keeps whatever access mode it had.
            lock (folder.SyncRoot)
            {
                if (!folder.IsOpen)
                {
                    // ReadWrite is needed because Expunge sets flags and removes messages through
                    // the folder opened here.
                    folder.Open(FolderAccess.ReadWrite);
                }
            }
                
        }

        /// <summary>
        /// Replays deletes queued in the local offline-delete table for path. Each queued item is
        /// flagged \Deleted on the server, expunged by its UID, and only then removed from the
        /// table. A failure partway through stops the loop, and the rows not yet handled stay
        /// queued for a later call. Login always uses the password path, because gmail is passed as
        /// false.
        /// </summary>
        public void Expunge(string path, string userpath)
        {
            try
            {
                var mailDatabaseService = new MailSqlite();
                var offlineItemsCount = mailDatabaseService.FindCount_OfflineDelete(path);
                // A connection is made only when at least one delete is queued, so an empty queue
                // costs no network round trip.
                if (offlineItemsCount >= 1)
                {
                    var user = mailDatabaseService.GetSingle_UserLogin(userpath);
                    using (var client = new ImapClient())
                    {
                        ConnectAndAuthenticate(client, user, false);
                        foreach (var item in mailDatabaseService.GetList_OfflineDelete(path))
                        {
                            var mailFolder = GetFolderbyName(client, item.FolderName);
                            OpenFolder(mailFolder);
                            // The flag is set first because an expunge only removes messages
                            // marked \Deleted. Expunge with a UID list then removes just this UID,
                            // leaving any other message already marked \Deleted in the folder in
                            // place.
                            mailFolder.AddFlags(new[] { UniqueId.Parse(item.Uid) }, MessageFlags.Deleted, false);
                            mailFolder.Expunge(new[] { UniqueId.Parse(item.Uid) });
                            // The row is deleted after the server calls succeed, so a message
                            // whose expunge failed remains in the queue.
                            mailDatabaseService.DeleteSingle_OfflineDelete(item.Uuid, path);
                        }

                        client.Disconnect(true);
                    }
                }
            }
            catch (Exception ex)
            {
                // The event is logged and the exception rethrown, so the caller sees the failure;
                // items handled before it are already gone from the queue.
                hockeyHelper.TrackEvent("ImapTaskError", new Dictionary<string, string>() { { "Method", "Expunge" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message } });
                throw ex;
            }
        }

        /// <summary>
        /// Returns the text of the HTML part when the summary has one, otherwise the plain-text
        /// part, and an empty string when it has neither. Only the chosen part is downloaded with
        /// GetBodyPart, addressed by the body structure held in the summary. Summaries passed in
        /// must therefore have been fetched with BodyStructure. The cast requires that part to be a
        /// TextPart.
        /// </summary>
        public string CheckMessageBody(IMessageSummary input, IMailFolder folder)
        {
            try
            {
                    string currbody = "";
                    TextPart body = null;
                    if (input.HtmlBody != null)
                    {
                        // GetBodyPart downloads only this section of the message, not the whole
                        // message with its attachments.
                        body = (MimeKit.TextPart)folder.GetBodyPart(input.UniqueId, input.HtmlBody);
                    }
                    else if (input.HtmlBody == null && input.TextBody != null)
                    {
                        body = (MimeKit.TextPart)folder.GetBodyPart(input.UniqueId, input.TextBody);
                    }
                    else if (input.HtmlBody == null && input.TextBody == null)
                    {
                        body = null;
                    }
                    if (body != null)
                    {
                        currbody = body.Text;
                    }
                    return currbody;
            }
            catch (Exception ex)
            {
                hockeyHelper.TrackEvent("ImapTaskError", new Dictionary<string, string>() { { "Method", "CheckMessageBody" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message } });
                throw ex;
            }

        }

        /// <summary>
        /// Rewrites the src value of each img tag in input. A cid: value that matches a body part's
        /// Content-Id becomes path followed by a file name; any other src maps to itself, so
        /// Replace leaves it unchanged. The file name is the part's FileName, else its
        /// Content-Disposition file name, else the cid plus the media subtype. That is the same
        /// fallback order DownloadInlineAttachments uses when it names the file, so links and files
        /// line up when path points at that directory.
        /// </summary>
        public string InlineImages(IMessageSummary summary, string input, string path)
        {
            try
            {
                if (!string.IsNullOrEmpty(input))
                {
                    string body = "";
                    var replacements = new Dictionary<string, string>();
                    // The lookbehind requires "<img", then any characters other than ">", then
                    // src=" before the match. The match itself is the bare attribute value up to
                    // the next double quote. Single-quoted or unquoted src values are not matched
                    // and stay as they are.
                    var r = "(?<=<img[^>]*src=\")[^\"]+";
                    var regex = new Regex(r, RegexOptions.IgnoreCase);
                    foreach (Match match in regex.Matches(input))
                    {
                        if (match.Value.StartsWith("cid:"))
                        {
                            // Takes everything after the first colon. Given a part with Content-Id
                            // "<logo@x>" and FileName "logo.png", and path "C:\inline\", the src
                            // "cid:logo@x" becomes "C:\inline\logo.png".
                            var cid = match.Value.Substring(match.Value.IndexOf(":") + 1);
                            // Content-Ids are compared exactly and case-sensitively, with angle
                            // brackets added around the cid.
                            foreach (var item in summary.BodyParts.Where(x => x.ContentId != null && x.ContentId.Equals("<" + cid + ">")))
                            {
                                // A src repeated in the body, or a cid matched by more than one
                                // part, keeps its first mapping.
                                if (!replacements.ContainsKey(match.Value))
                                {
                                    replacements.Add(match.Value, string.Format("{0}{1}", path, !string.IsNullOrEmpty(item.FileName) ? item.FileName : item.ContentDisposition != null && !string.IsNullOrEmpty(item.ContentDisposition.FileName) ? item.ContentDisposition.FileName : string.Format("{0}.{1}", cid, item.ContentType.MediaSubtype)));
                                }
                            }

                        }
                        else
                        {
                            if (!replacements.ContainsKey(match.Value))
                            {
                                replacements.Add(match.Value, match.Value);
                            }
                        }
                    }
                    // Replace runs the same pattern again and swaps each match for its mapped
                    // value, found by a linear scan of the map.
                    body = regex.Replace(input, m => replacements.Where(x => x.Key == m.Value).Select(x => x.Value).FirstOrDefault());
                    return body;
                }
                else
                {
                    // Null or empty input yields an empty string, so a message without a body is
                    // stored with an empty body.
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                hockeyHelper.TrackEvent("ImapTaskError", new Dictionary<string, string>() { { "Method", "InlineImages" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message } });
                // Unlike most methods here, a failure returns the input unchanged instead of
                // rethrowing, so a failed rewrite does not stop the caller from storing the
                // message.
                return input;
            }
        }

        /// <summary>
        /// Loads up to DefaultPageSize messages newer than uid from foldername, stores them with
        /// their attachment rows in the database at path, and returns them. If the local table for
        /// the folder already holds mail, the page starts at uid+1 through GetUids. If it holds
        /// none, uid is ignored and the last DefaultPageSize messages by sequence index are taken
        /// instead. Login always uses the password path.
        /// </summary>
        public List<SMailTable> GetAfterLastUidList(string uid,string userpath, string path,string inlinepath,string foldername)
        {
            // Records which branch ran and the UIDs or index it chose; this string is sent with
            // the error event to trace paging failures.
            string tracer = "";
            try
            {
                MailSqlite db = new MailSqlite();
                UserLogin _user = db.GetSingle_UserLogin(userpath);
                var filteredattachments = new List<MailAttachments>();
                var curratedmail = new List<MailTable>();
                var messages = new List<IMessageSummary>();
                using (var client = new ImapClient())
                {
                    ConnectAndAuthenticate(client, _user, false);
                    var iFolder = GetFolderbyName(client, foldername);
                    OpenFolder(iFolder);
                    var sname = iFolder.Name.RemoveWhitespace().ToLower();
                    var mailCount = db.FindCount_Mail(path, foldername);
                    if (mailCount > 0)
                    {
                        UniqueId lastuid = UniqueId.Parse(uid);
                        // With op 1, OpUids adds: a uid of 120 gives a start of 121, so the
                        // message already known locally is not fetched again.
                        UniqueId startrange = new UniqueId(OpUids(lastuid.Id, 1, 1));
                        // The upper bound of MaxValue leaves the range open. Because GetUids keeps
                        // the lowest UIDs first, a backlog of 60 new messages is filled over three
                        // calls of 25, 25 and 10.
                        var _ids = GetUids(iFolder, startrange, UniqueId.MaxValue, DefaultPageSize);
                        tracer = string.Format("Type : Range , Value : {0}", String.Join<UniqueId>(",", _ids));
                        if (_ids != null && _ids.Count > 0)
                        {
                            // Full supplies the envelope used for addresses, subject and date.
                            // BodyStructure gives the part tree read by CheckMessageBody, the
                            // attachment loop and InlineImages, and References feeds
                            // GetReferences.
                            messages = iFolder.Fetch(_ids, (MessageSummaryItems.Full | MessageSummaryItems.BodyStructure | MessageSummaryItems.References | MessageSummaryItems.UniqueId)).ToList();
                        }
                    }
                    else if (mailCount == 0)
                    {
                        // Index of the first message in the last page. With 40 messages and a page
                        // of 25 this is 15, so indexes 15 to 39 are fetched. With 10 messages it
                        // is clamped to 0.
                        var index = Math.Max(iFolder.Count - DefaultPageSize, 0);
                        tracer = string.Format("Type : Index , Value : {0}", index);
                        // An end index of -1 means through the last message. Take keeps the page
                        // at DefaultPageSize even if the folder grew between reading Count and the
                        // fetch.
                        messages = iFolder.Fetch(index, -1, (MessageSummaryItems.Full | MessageSummaryItems.BodyStructure | MessageSummaryItems.References | MessageSummaryItems.UniqueId)).Take(DefaultPageSize).ToList();
                    }

                    foreach (var summary in messages)
                    {
                        // Each message costs one more round trip for its body after the single
                        // summary fetch.
                        var currbody = CheckMessageBody(summary, iFolder);
                        // Parts flagged as attachments become MailAttachments rows. Parts that
                        // have a Content-Disposition but are not attachments count only toward
                        // Inline_Count and are fetched later by GetInlineAttachments.
                        var theseAttachments = summary.BodyParts.Where(x => x.IsAttachment).ToList();
                        foreach (var attachment in theseAttachments)
                        {
                            // When the part has no FileName, the name falls back to the
                            // Content-Disposition name, then to the Content-Id plus media subtype.
                            // Path then splits the result into a base name and an extension for
                            // storage.
                            string _filename = attachment.FileName ?? attachment.ContentDisposition.FileName ?? string.Format("{0}.{1}", attachment.ContentId.GetFileNameWithoutSign(), attachment.ContentType.MediaSubtype);
                            filteredattachments.Add(new MailAttachments
                            {
                                Uuid = string.Format("{0}_{1}_{2}", sname, summary.UniqueId.Id.ToString(), attachment.FileName),
                                Uid = string.Format("{0}_{1}", sname, summary.UniqueId.Id.ToString()),
                                MessageId = summary.UniqueId.Id.ToString(),
                                FileName = Path.GetFileNameWithoutExtension(_filename),
                                FileExtension = Path.GetExtension(_filename),
                                DateTime = summary.Envelope.Date.ToString(),
                                FolderName = sname,
                                FileSize = attachment.Octets.filesize()
                            });


                        }
                        // Uuid joins the normalized folder name and the UID, for example
                        // "inbox_120". The same string is the Uid of each attachment row, which
                        // ties the attachments to their mail row.
                        curratedmail.Add(new MailTable
                        {
                            Uuid = string.Format("{0}_{1}", sname, summary.UniqueId.Id.ToString()),
                            Uid = summary.UniqueId.Id.ToString(),
                            MessageId = summary.Envelope.MessageId,
                            References = GetReferences(summary),
                            Subject = summary.Envelope.Subject,
                            BCC = summary.Envelope.Bcc.ToString(),
                            CC = summary.Envelope.Cc.ToString(),
                            ContentType = summary.Body.ContentType.ToString(),
                            Body = InlineImages(summary, currbody,inlinepath),
                            To = summary.Envelope.To.ToString(),
                            From = summary.Envelope.From.ToString(),
                            DateTime = summary.Envelope.Date.ToString(),
                            FolderName = sname,
                            Attachment_Count = theseAttachments.Count,
                            Inline_Count = summary.BodyParts.Where(x => x.ContentDisposition != null && !x.IsAttachment).Count()
                        });

                    }

                    client.Disconnect(true);
                };

                // The database is written only after every message in the page has been built, so
                // an exception on any message leaves nothing from this page stored.
                db.InsertorUpdateList_Attachment(filteredattachments,path);
                db.InsertorUpdateList_Mail(curratedmail,path);

                // Newest first, as the list shows them: the fetch gives ascending uids, and the
                // list's last row must be the oldest for the next load-more to page below it.
                return curratedmail.OrderByDescending(x => Convert.ToUInt32(x.Uid)).Select(x => ObjectTypeHelper.ConvertToSMailTable(x)).ToList();
            }
            catch (Exception ex)
            {
                // Besides the message, the event carries the inner error and the tracer, so a
                // failure can be matched to the UID range or index that was being fetched.
                hockeyHelper.TrackEvent("ImapTaskError", new Dictionary<string, string>() { { "Method", "GetAfterLastUidList" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message },{"InnerError",ex.InnerException != null ? ex.InnerException.Message : "" },{ "UidTrack",tracer } });
                throw ex;
            }
        }

        /// <summary>
        /// Joins the message ids from the References header, putting a comma after each: two ids
        /// give "a,b," and no references give an empty string. The summary must have been fetched
        /// with References.
        /// </summary>
        public string GetReferences(IMessageSummary summary)
        {
            try
            {
                string returnvalue = string.Empty;
                foreach (var _ref in summary.References)
                {
                    returnvalue += _ref.ToString() + ",";
                }
                return returnvalue;
            }
            catch (Exception ex)
            {
                hockeyHelper.TrackEvent("ImapTaskError", new Dictionary<string, string>() { { "Method", "GetReferences" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message } });
                throw ex;
            }
        }

        /// <summary>
        /// Op 0 subtracts val from id with a floor of 0, op 1 adds val, and any other op returns 0.
        /// OpUids(120, 1, 1) gives 121. OpUids(1, 1, 0) gives 0, which GetBeforeLastUidList treats
        /// as meaning there is no lower range.
        /// </summary>
        public uint OpUids(uint id, int val, int op)
        {
            try
            {
                switch (op)
                {
                    case 0:
                        int minus = Math.Max(0, Convert.ToInt32(id) - Convert.ToInt32(val));
                        return Convert.ToUInt32(minus);
                    case 1:
                        int plus = Math.Max(0, Convert.ToInt32(id) + Convert.ToInt32(val));
                        return Convert.ToUInt32(plus);
                    default:
                        return 0;
                }
            }
            catch (Exception ex)
            {
                hockeyHelper.TrackEvent("ImapTaskError", new Dictionary<string, string>() { { "Method", "Opuids" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message } });
                throw ex;
            }
        }

        /// <summary>
        /// Returns up to limit UIDs in the range from start to end, lowest first. With gmail set,
        /// messages carrying the Social or Promotions label are left out by the server search
        /// itself.
        /// </summary>
        public List<UniqueId> GetUids(IMailFolder folder, UniqueId start, UniqueId end, int limit, bool gmail = false)
        {
            try
            {
                if (gmail)
                {

                    // The label test is combined with the UID range in one server search, and the
                    // same start filter and ascending page apply as in the other branch.
                    return folder.Search(
                        SearchQuery.And(
                            new UidSearchQuery(new UniqueIdRange(start, end)),
                            SearchQuery.Not(SearchQuery.Or(SearchQuery.HasGMailLabel("Social"), SearchQuery.HasGMailLabel("Promotions")))
                        )
                    )
                        .Where(x => x.Id >= start.Id)
                        .OrderBy(x => x.Id)
                        .Take(limit)
                        .ToList();
                }
                else
                {

                    // The UIDs are sorted ascending before Take, so the page holds the lowest UIDs
                    // at or above start, which are the messages right after the last synced one.
                    // A start above the newest UID still matches the newest ("n:*" takes * as the
                    // highest UID), so UIDs below start are dropped, as they are for Gmail.
                    return folder.Search(new UidSearchQuery(new UniqueIdRange(start, end)))
                                .Where(x => x.Id >= start.Id)
                                .OrderBy(x => x.Id)
                                .Take(limit)
                                .ToList();
                }
            }
            catch (Exception ex)
            {
                hockeyHelper.TrackEvent("ImapTaskError", new Dictionary<string, string>() { { "Method", "GetUids" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message } });
                throw ex;
            }
        }

        /// <summary>
        /// Returns the highest limit UIDs in the range from start to end, listed in ascending
        /// order. The list is sorted descending, cut to limit, then reversed. For example, existing
        /// UIDs 1 to 100 with end 79 and limit 25 give 55 through 79.
        /// </summary>
        public List<UniqueId> GetUidsRev(IMailFolder folder, UniqueId start, UniqueId end, int limit, bool gmail = false)
        {
            try
            {
                if (gmail)
                {

                    // The same Social and Promotions exclusion as in GetUids, so both paging
                    // directions skip the same messages.
                    return folder.Search(
                        SearchQuery.And(
                            new UidSearchQuery(new UniqueIdRange(start, end)),
                            SearchQuery.Not(SearchQuery.Or(SearchQuery.HasGMailLabel("Social"), SearchQuery.HasGMailLabel("Promotions")))
                        )
                    ).OrderByDescending(x => x.Id)
                        .Take(limit)
                        .Reverse()
                        .ToList();
                }
                else
                {

                    return folder.Search(new UidSearchQuery(new UniqueIdRange(start, end))).OrderByDescending(x => x.Id)
                                .Take(limit)
                                .Reverse()
                                .ToList();
                }
            }
            catch (Exception ex)
            {
                hockeyHelper.TrackEvent("ImapTaskError", new Dictionary<string, string>() { { "Method", "GetUidsRev" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message } });
                throw ex;
            }
        }

        /// <summary>
        /// Loads the page of up to DefaultPageSize messages directly below uid, stores it with its
        /// attachments at path, and returns it. The range ends at uid-1 and starts at the lowest
        /// UID. When no messages come back, db.UpdateLastMail is called for the folder before the
        /// (empty) writes. Login always uses the password path.
        /// </summary>
        public List<SMailTable> GetBeforeLastUidList(string userpath, string path,string inlinepath,string uid,string foldername)
        {
            string tracer = "";
            try
            {
                var db = new MailSqlite();
                UserLogin _user = db.GetSingle_UserLogin(userpath);
                var filteredattachments = new List<MailAttachments>();
                var curratedmail = new List<MailTable>();
                var messages = new List<IMessageSummary>();
                using (var client = new ImapClient())
                {
                    ConnectAndAuthenticate(client, _user,false);
                    var mailFolder = GetFolderbyName(client, foldername);
                    OpenFolder(mailFolder);
                    var sname = mailFolder.Name.RemoveWhitespace().ToLower();
                    var lastuid = UniqueId.Parse(uid);
                    var endid = OpUids(lastuid.Id, 1, 0);
                    // UID 0 is not a valid IMAP UID, so an end of 0 becomes UniqueId.Invalid; for
                    // a uid of 1 or less no search is made and the page is empty.
                    var endrange = endid > 0 ? new UniqueId(endid) : UniqueId.Invalid;
                    // For uid 80, with every UID present, the range 1 to 79 yields 55 through 79.
                    var _ids = endrange.IsValid ? GetUidsRev(mailFolder, UniqueId.MinValue, endrange, DefaultPageSize) : new List<UniqueId>();
                    tracer = string.Format("Type : Range , Value : {0}", String.Join<UniqueId>(",", _ids));
                    if (_ids != null && _ids.Count > 0)
                    {
                        messages = mailFolder.Fetch(_ids, (MessageSummaryItems.Full | MessageSummaryItems.BodyStructure | MessageSummaryItems.References | MessageSummaryItems.UniqueId)).ToList();
                    }
                    foreach (var summary in messages)
                    {
                        var currbody = CheckMessageBody(summary, mailFolder);
                        var theseAttachments = summary.BodyParts.Where(x => x.IsAttachment).ToList();
                        foreach (var attachment in theseAttachments)
                        {
                            string _filename = attachment.FileName ?? attachment.ContentDisposition.FileName ?? string.Format("{0}.{1}", attachment.ContentId.GetFileNameWithoutSign(), attachment.ContentType.MediaSubtype);
                            filteredattachments.Add(new MailAttachments
                            {
                                Uuid = string.Format("{0}_{1}_{2}", sname, summary.UniqueId.Id.ToString(), attachment.FileName),
                                Uid = string.Format("{0}_{1}", sname, summary.UniqueId.Id.ToString()),
                                MessageId = summary.UniqueId.Id.ToString(),
                                FileName = Path.GetFileNameWithoutExtension(_filename),
                                FileExtension = Path.GetExtension(_filename),
                                DateTime = summary.Envelope.Date.ToString(),
                                FolderName = sname,
                                FileSize = attachment.Octets.filesize()
                            });

                        }

                        curratedmail.Add(new MailTable
                        {
                            Uuid = string.Format("{0}_{1}", sname, summary.UniqueId.Id.ToString()),
                            Uid = summary.UniqueId.Id.ToString(),
                            MessageId = summary.Envelope.MessageId,
                            References = GetReferences(summary),
                            Subject = summary.Envelope.Subject,
                            BCC = summary.Envelope.Bcc.ToString(),
                            CC = summary.Envelope.Cc.ToString(),
                            ContentType = summary.Body.ContentType.ToString(),
                            Body = InlineImages(summary, currbody,inlinepath),
                            To = summary.Envelope.To.ToString(),
                            From = summary.Envelope.From.ToString(),
                            DateTime = summary.Envelope.Date.ToString(),
                            FolderName = sname,
                            Attachment_Count = theseAttachments.Count,
                            Inline_Count = summary.BodyParts.Where(x => x.ContentDisposition != null && !x.IsAttachment).Count()
                        });

                    }

                    client.Disconnect(true);
                }

                // UpdateLastMail runs only when the page is empty, that is when no messages remain
                // on the server below uid.
                int _archived = curratedmail.Count == 0 ? db.UpdateLastMail(path,foldername) : 0;
                db.InsertorUpdateList_Attachment(filteredattachments,path);
                db.InsertorUpdateList_Mail(curratedmail,path);

                // Newest first, as the list shows them: the fetch gives ascending uids, and the
                // list's last row must be the oldest for the next load-more to page below it.
                return curratedmail.OrderByDescending(x => Convert.ToUInt32(x.Uid)).Select(x => ObjectTypeHelper.ConvertToSMailTable(x)).ToList();
            }
            catch (Exception ex)
            {
                hockeyHelper.TrackEvent("ImapTaskError", new Dictionary<string, string>() { { "Method", "GetBeforeLastUidList" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message }, { "InnerError", ex.InnerException != null ? ex.InnerException.Message : "" }, { "UidTrack", tracer } });
                throw ex;
            }
            
        }

        /// <summary>
        /// Creates directory when needed and fetches the attachment's MIME part over a new
        /// connection through GetAttachment. It then writes the part to directory as FileName plus
        /// FileExtension, replacing any file already there.
        /// </summary>
        public void DownloadAttachment(string directory, MailAttachments _attachment, UserLogin user)
        {
            try
            {
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }   

                var part = GetAttachment(_attachment, user);

                using (var stream = new FileStream((Path.Combine(directory, _attachment.FileName + _attachment.FileExtension)), FileMode.Create, FileAccess.Write))
                {
                    // DecodeTo undoes the transfer encoding, so the file holds the attachment's
                    // bytes rather than base64 or quoted-printable text.
                    part.Content.DecodeTo(stream);
                }
            }
            catch (Exception ex)
            {
                // The event also carries the attachment record serialized to JSON, to identify
                // which file failed.
                hockeyHelper.TrackEvent("ImapTaskError", new Dictionary<string, string>() { { "Method", "DownloadAttachment" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message },{"InnerError",ex.InnerException != null ? ex.InnerException.Message : "" },{"Details",JsonConvert.SerializeObject(_attachment)} });
                throw ex;
            }
        }

        /// <summary>
        /// Finds the message by the UID stored in MessageId and fetches only its body structure. It
        /// then downloads the part whose FileName equals the stored name plus extension. The part
        /// is downloaded before Disconnect, and DownloadAttachment decodes it after this client is
        /// disposed.
        /// </summary>
        private MimePart GetAttachment(MailAttachments _attachment, UserLogin user)
        {
            try
            {
                bool gmail = false;
                // An account counts as Gmail when its email contains any configured Gmail domain.
                // It is then swapped for the account from GmailConfig.GetGmailUser, which logs in
                // through OAuth2.
                if (AppConfig.GmailDomains.Any(x => user.Email.Contains(x)))
                {
                    gmail = true;
                    user = GmailConfig.GetGmailUser(user);
                }
                using (var client = new ImapClient())
                {
                    ConnectAndAuthenticate(client, user,gmail);
                    var iFolder = GetFolderbyName(client, _attachment.FolderName);
                    OpenFolder(iFolder);
                    var uniqueId = UniqueId.Parse(_attachment.MessageId);
                    // FirstOrDefault gives null when the UID no longer exists in the folder.
                    var summary = iFolder.Fetch(new[] { uniqueId }, MessageSummaryItems.BodyStructure | MessageSummaryItems.UniqueId).FirstOrDefault();
                    var part = (MimePart)iFolder.GetBodyPart(UniqueId.Parse(_attachment.MessageId), summary.BodyParts.Where(x => x.FileName != null && x.FileName == _attachment.FileName + _attachment.FileExtension).FirstOrDefault());

                    client.Disconnect(true);
                    return part;
                }
            }
            catch (Exception ex)
            {
                hockeyHelper.TrackEvent("ImapTaskError", new Dictionary<string, string>() { { "Method", "GetAttachment" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message } });
                throw ex;
            }
        }

        /// <summary>
        /// Writes each inline part of the message into directory, using the same name fallback as
        /// InlineImages so that rewritten cid links point at these files. GetInlineAttachments
        /// already skips parts whose file exists, so calling this again downloads only the missing
        /// images.
        /// </summary>
        public void DownloadInlineAttachments(string directory, MailAttachments _attachment, UserLogin user)
        {
            try
            {
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                var parts = GetInlineAttachments(directory, _attachment, user);
                foreach (MimePart part in parts)
                {
                    string tp = (Path.Combine(directory, part.FileName ?? part.ContentDisposition.FileName ?? string.Format("{0}.{1}", GetId(part.ContentId), part.ContentType.MediaSubtype)));
                    // A name such as "..\x.png" resolves above directory, so that part is not
                    // written.
                    if (!IsInsideDirectory(directory, tp))
                    {
                        continue;
                    }
                    using (var stream = new FileStream(tp, FileMode.Create, FileAccess.Write))
                    {
                        part.Content.DecodeTo(stream);
                    }
                }
            }
            catch (Exception ex)
            {
                hockeyHelper.TrackEvent("ImapTaskError", new Dictionary<string, string>() { { "Method", "DownloadInlineAttachments" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message },{"InnerError",ex.InnerException != null ? ex.InnerException.Message : "" } ,{"Details",JsonConvert.SerializeObject(_attachment)} });
                throw ex;
            }
        }

        /// <summary>
        /// Both paths are made absolute, and the base gets exactly one trailing separator. Because
        /// of that separator, "C:\mail\inline2\a.png" is not treated as inside "C:\mail\inline".
        /// The prefix comparison is ordinal and therefore case-sensitive.
        /// </summary>
        private static bool IsInsideDirectory(string directory, string path)
        {
            var baseDir = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(baseDir, StringComparison.Ordinal);
        }

        /// <summary>
        /// Removes one pair of angle brackets when s both starts with "&lt;" and ends with "&gt;".
        /// "&lt;a@b&gt;" gives "a@b", and any other string comes back unchanged. A null s fails on
        /// StartsWith, and the error is logged and rethrown.
        /// </summary>
        public string GetId(string s)
        {
            try
            {
                string id = string.Empty;
                if (s.StartsWith("<") && s.EndsWith(">"))
                {
                    int index = s.IndexOf("<") + 1;
                    // Searches for the first ">" after the opening bracket, so "<a>b>" gives "a".
                    int endidx = s.IndexOf(">", index);
                    id = s.Substring(index, (endidx - index));
                }
                else
                {
                    id = s;
                }
                return id;
            }
            catch (Exception ex)
            {
                hockeyHelper.TrackEvent("ImapTaskError", new Dictionary<string, string>() { { "Method", "GetId" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message } });
                throw ex;
            }
        }
        /// <summary>
        /// Connects, reads the message's body structure, and downloads each part that has a
        /// Content-Disposition and is not an attachment. A part is skipped when the file it would
        /// be saved to already exists or resolves outside directory.
        /// </summary>
        private List<MimePart> GetInlineAttachments(string directory, MailAttachments _attachment, UserLogin user)
        {
            try
            {
                bool gmail = false;
                if (AppConfig.GmailDomains.Any(x => user.Email.Contains(x)))
                {
                    gmail = true;
                    user = GmailConfig.GetGmailUser(user);
                }
                List<MimePart> parts = new List<MimePart>();
                Mail_Imap imap = AppConfig.Get_Mail_Imap(user.Email);
                Mail_Info info = AppConfig.Get_Mail_Info(user.Email);
                using (var client = new ImapClient())
                {
                    ConnectAndAuthenticate(client, user,gmail);
                    var iFolder = GetFolderbyName(client, _attachment.FolderName);
                    OpenFolder(iFolder);
                    var uniqueId =  UniqueId.Parse(_attachment.MessageId);
                    var summary = iFolder.Fetch(new[] { uniqueId }, MessageSummaryItems.BodyStructure | MessageSummaryItems.UniqueId).FirstOrDefault();

                    var inlines = summary.BodyParts.Where(x => x.ContentDisposition != null && !x.IsAttachment).ToList();
                    if (inlines.Count > 0)
                    {
                        foreach (var inline in inlines)
                        {
                            string path = Path.Combine(directory, inline.FileName ?? inline.ContentDisposition.FileName ?? string.Format("{0}.{1}", GetId(inline.ContentId), inline.ContentType.MediaSubtype));
                            if (IsInsideDirectory(directory, path) && !File.Exists(path))
                            {
                                parts.Add((MimePart)iFolder.GetBodyPart(uniqueId, inline));
                            }
                        }
                    }

                    client.Disconnect(true);
                    return parts;
                }
            }
            catch (Exception ex)
            {
                hockeyHelper.TrackEvent("ImapTaskError", new Dictionary<string, string>() { { "Method", "GetInlineAttachments" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message } });
                throw ex;
            }
        }

        /// <summary>
        /// Syncs foldername for user into the database at path and returns only the mails whose
        /// From contains one of filters. A checkdb of 0 means a first populate: mails are stored
        /// without bodies. A checkdb above 0 resumes after the top bookmark, fetching up to
        /// DefaultPageSizeOthers newer UIDs and loading their bodies. A negative checkdb runs
        /// neither branch and returns an empty list.
        /// </summary>
        public List<SMailTable> GetOtherIMails(List<string> filters,int checkdb, UserLogin user, string path, string inlinepath, string foldername)
        {
            string tracer = "";
            try
            {

                var db = new MailSqlite();
                bool gmail = false;
                if (AppConfig.GmailDomains.Any(x => user.Email.Contains(x)))
                {
                    gmail = true;
                    user = GmailConfig.GetGmailUser(user);
                }

                UidLookup toplookup = null, bottomlookup = null;
                UniqueId _uid = default(UniqueId);

                var filteredattachments = new List<MailAttachments>();
                var curratedmail = new List<MailTable>();
                var messages = new List<IMessageSummary>();
                var ids = new List<UniqueId>();
                using (var client = new ImapClient())
                {
                    ConnectAndAuthenticate(client, user,gmail);
                    var iFolder = GetFolderbyName(client, foldername);
                    OpenFolder(iFolder);
                    var sname = iFolder.Name.RemoveWhitespace().ToLower();
                    bool populate = false;
                    if(checkdb == 0)
                    {
                        populate = true;
                        DateTime _now = DateTime.UtcNow;
                        // The keys are built from the email alone plus "_top" or "_bottom", and
                        // uid stays empty until the fetched messages are known.
                        toplookup = new UidLookup { uuid = string.Format("{0}_top", user.Email), email = user.Email, folder = foldername, istop = true, timestamp = DateTime.UtcNow.ToString(), uid = string.Empty };
                        bottomlookup = new UidLookup { uuid = string.Format("{0}_bottom", user.Email), email = user.Email, folder = foldername, istop = false, timestamp = DateTime.UtcNow.ToString(), uid = string.Empty };
                        if (gmail)
                        {
                            // The search covers messages delivered from 90 days ago up to
                            // tomorrow, so messages received today are included, and Social and
                            // Promotions mail is excluded.
                            ids = iFolder.Search(
                                SearchQuery.And(
                                SearchQuery.And(
                                        SearchQuery.DeliveredBefore(_now.AddDays(1)),
                                        SearchQuery.DeliveredAfter(_now.AddDays(-90))
                                    ),
                                    SearchQuery.Not(SearchQuery.Or(SearchQuery.HasGMailLabel("Social"), SearchQuery.HasGMailLabel("Promotions")))
                                )
                            )
                            .OrderByDescending(x => x.Id).Take(2000).OrderBy(x => x.Id).ToList();


                        }
                        else
                        {
                                ids = iFolder.Search(
                                        SearchQuery.And(
                                                    SearchQuery.DeliveredBefore(_now.AddDays(1)),
                                                    SearchQuery.DeliveredAfter(_now.AddDays(-90))
                                                )
                                    )
                                    .OrderByDescending(x => x.Id).Take(2000).OrderBy(x => x.Id).ToList();

                        }
                        tracer = string.Format("Type : Range , Value : {0}", String.Join<UniqueId>(",", ids));
                        if (ids != null && ids.Count > 0)
                        {
                            messages = iFolder.Fetch(ids, (MessageSummaryItems.Full | MessageSummaryItems.BodyStructure | MessageSummaryItems.References | MessageSummaryItems.UniqueId)).ToList();
                        }
                    }
                    else if(checkdb > 0)
                    {
                        populate = false;
                        // The top bookmark for this email is read from the database, and its uid
                        // must parse as an unsigned number.
                        toplookup = db.GetSingle_Uid(path, user.Email, true);
                        UniqueId lastuid = new UniqueId(uint.Parse(toplookup.uid));
                        UniqueId startrange = new UniqueId(OpUids(lastuid.Id, 1, 1));
                        // The search starts one above the bookmark, so a bookmark of 500 fetches
                        // UIDs from 501, up to DefaultPageSizeOthers of them.
                        ids = GetUids(iFolder, startrange, UniqueId.MaxValue, DefaultPageSizeOthers, gmail);
                        if (ids != null && ids.Contains(lastuid))
                        {
                            ids.Remove(lastuid);
                        }
                        tracer = string.Format("Type : Range , Value : {0}", String.Join<UniqueId>(",", ids));
                        if (ids != null && ids.Count > 0)
                        {
                            messages = iFolder.Fetch(ids, (MessageSummaryItems.Full | MessageSummaryItems.BodyStructure | MessageSummaryItems.References | MessageSummaryItems.UniqueId)).ToList();
                        }
                        
                    }

                    // Sorting newest first makes the first summary the new top bookmark. The last
                    // summary becomes the bottom bookmark, but only on a first populate.
                    messages = messages.OrderByDescending(x => x.UniqueId.Id).ToList();
                    if (messages.Count > 0)
                    {

                        _uid = messages.FirstOrDefault().UniqueId;
                        // When nothing new arrived the top bookmark is not rewritten.
                        toplookup.uid = _uid.ToString();
                        db.InsertSingle_Uid(path, toplookup);
                        if (checkdb < 1)
                        {
                            bottomlookup.uid = messages.LastOrDefault().UniqueId.ToString();
                            db.InsertSingle_Uid(path, bottomlookup);
                        }


                    }

                    // Bookmarks are saved before this filter, so they follow every fetched message
                    // and not only the ones kept. From is lower-cased but the filters are not, so
                    // a filter must be lower case to match.
                    messages = messages.Where(x => filters.Any(y => x.Envelope.From.ToString().ToLower().Contains(y))).ToList();
                    foreach (var summary in messages)
                    {
                        // On a first populate bodies are left empty, to be filled later through
                        // UpdateBody or UpdateBodyMultiple.
                        var currbody = populate ? string.Empty:CheckMessageBody(summary, iFolder);
                        var theseAttachments = summary.BodyParts.Where(x => x.IsAttachment).ToList();
                        string html = currbody;
                        foreach (var attachment in theseAttachments)
                        {
                            string _filename = attachment.FileName ?? attachment.ContentDisposition.FileName ?? string.Format("{0}.{1}", attachment.ContentId.GetFileNameWithoutSign(), attachment.ContentType.MediaSubtype);
                            filteredattachments.Add(new MailAttachments
                            {
                                Uuid = string.Format("{0}_{1}_{2}", sname, summary.UniqueId.Id.ToString(), attachment.FileName),
                                Uid = string.Format("{0}_{1}", sname, summary.UniqueId.Id.ToString()),
                                MessageId = summary.UniqueId.Id.ToString(),
                                FileName = Path.GetFileNameWithoutExtension(_filename),
                                FileExtension = Path.GetExtension(_filename),
                                DateTime = summary.Envelope.Date.ToString(),
                                FolderName = sname,
                                FileSize = attachment.Octets.filesize()
                            });


                        }
                        curratedmail.Add(new MailTable
                        {
                            Uuid = string.Format("{0}_{1}", sname, summary.UniqueId.Id.ToString()),
                            Uid = summary.UniqueId.Id.ToString(),
                            MessageId = summary.Envelope.MessageId,
                            References = GetReferences(summary),
                            Subject = summary.Envelope.Subject,
                            BCC = summary.Envelope.Bcc.ToString(),
                            CC = summary.Envelope.Cc.ToString(),
                            ContentType = summary.Body.ContentType.ToString(),
                            Body = InlineImages(summary, html,inlinepath),
                            To = summary.Envelope.To.ToString(),
                            From = summary.Envelope.From.ToString(),
                            DateTime = summary.Envelope.Date.ToString(),
                            FolderName = sname,
                            Attachment_Count = theseAttachments.Count,
                            Inline_Count = summary.BodyParts.Where(x => x.ContentDisposition != null && !x.IsAttachment).Count()
                        });

                    }

                    client.Disconnect(true);
                    db.InsertorUpdateList_Attachment(filteredattachments,path);

                    db.InsertorUpdateList_Mail(curratedmail,path);

                    // The result keeps the newest-first order set above.
                    return curratedmail.Select(x => ObjectTypeHelper.ConvertToSMailTable(x)).ToList();
                };

            }
            catch (Exception ex)
            {
                // The Email field shows the Gmail-resolved account when the swap happened before
                // the failure.
                hockeyHelper.TrackEvent("ImapTaskError", new Dictionary<string, string>() { { "Method", "GetOtherImails" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },{"Email",user.Email}, { "Error", ex.Message }, { "InnerError", ex.InnerException != null ? ex.InnerException.Message : "" }, { "UidTrack", tracer } });
                throw ex;
            }

        }

        /// <summary>
        /// Fills bodies for titems in batches of DefaultPageSizeOthersBody from SplitList, with one
        /// connection per batch. Each mail is fetched by its Uid, rewritten with InlineImages and
        /// saved as a single row. A failure on one mail is logged with its Uid and the loop moves
        /// on. A failure outside that, such as a login error, is logged and not rethrown. A null or
        /// empty list does nothing.
        /// </summary>
        public void UpdateBodyMultiple(List<MailTable> titems,UserLogin user, string path, string inlinepath, string foldername)
        {
            try
            {
               if(titems != null && titems.Count > 0)
               {
                    MailSqlite mailDatabaseService = new MailSqlite();

                    bool gmail = false;
                    if (AppConfig.GmailDomains.Any(x => user.Email.Contains(x)))
                    {
                        gmail = true;
                        user = GmailConfig.GetGmailUser(user);
                    }

                    foreach (var item in titems.SplitList<MailTable>(DefaultPageSizeOthersBody)) {

                        using (var client = new ImapClient())
                        {
                            ConnectAndAuthenticate(client, user, gmail);
                            var iFolder = GetFolderbyName(client, foldername);
                            OpenFolder(iFolder);
                            var sname = iFolder.Name.RemoveWhitespace().ToLower();
                            foreach (var mail in item)
                            {
                                try
                                {
                                    var uniqueId = UniqueId.Parse(mail.Uid);
                                    var summary = iFolder.Fetch(new[] { uniqueId }, (MessageSummaryItems.Full | MessageSummaryItems.BodyStructure | MessageSummaryItems.References | MessageSummaryItems.UniqueId)).FirstOrDefault();
                                    var body = CheckMessageBody(summary, iFolder);
                                    var curratedbody = InlineImages(summary, body, inlinepath);
                                    mail.Body = curratedbody;
                                    // Each mail is saved as soon as its body is ready, so mails
                                    // handled before a later failure keep their bodies.
                                    mailDatabaseService.InsertUpdateSingle_Mail(mail,path);
                                }
                                catch (Exception ex1)

                                {
                                    hockeyHelper.TrackEvent("ImapTaskError", new Dictionary<string, string>() { { "Method", "UpdateBodyMultiple" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Email", user.Email }, { "Error", ex1.Message }, { "InnerError", ex1.InnerException != null ? ex1.InnerException.Message : "" }, { "UidTrack", mail.Uid } });
                                }
                            }
                            
                            client.Disconnect(true);
                        }
                    }

                    

               }
            }
            catch (Exception ex)
            {
                hockeyHelper.TrackEvent("ImapTaskError", new Dictionary<string, string>() { { "Method", "UpdateBodyMultiple" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Email", user.Email }, { "Error", ex.Message }, { "InnerError", ex.InnerException != null ? ex.InnerException.Message : "" } });
            }
        }

        /// <summary>
        /// Host, port, SSL setting and post office name come from AppConfig, keyed by user.Email.
        /// The certificate callback accepts a server certificate only when validation reports no
        /// SSL policy errors. In both branches the login name is user.Email.GetNumber(), an "@",
        /// and the post office name.
        /// </summary>
        public void ConnectAndAuthenticate(ImapClient client,UserLogin user ,bool gmail)
        {
            Mail_Imap imap = AppConfig.Get_Mail_Imap(user.Email);
            Mail_Info info = AppConfig.Get_Mail_Info(user.Email);
            client.ServerCertificateValidationCallback = (s, c, h, e1) => e1 == SslPolicyErrors.None;
            if (gmail)
            {
                // Gmail connects with SSL from the start and authenticates by OAuth2, with
                // user.Password passed as the access token.
                client.Connect(imap.Mail_Imap_Host, imap.Mail_Imap_Port, SecureSocketOptions.SslOnConnect);
                client.Authenticate(new SaslMechanismOAuth2(string.Format("{0}@{1}", user.Email.GetNumber(), info.Mail_PostOffice_Name), user.Password));
            }
            else
            {
                // Here the boolean overload is used: true connects with SSL at once, while false
                // lets MailKit use STARTTLS when the server offers it. Login is a plain username
                // and password.
                client.Connect(imap.Mail_Imap_Host, imap.Mail_Imap_Port, imap.Mail_Imap_UseSSl);
                client.Authenticate(string.Format("{0}@{1}", user.Email.GetNumber(), info.Mail_PostOffice_Name), user.Password);
            }
        }

        /// <summary>
        /// Re-downloads the body of one stored mail looked up by uuid, rewrites its images with
        /// InlineImages, saves the row and returns the new body. The stored Uid must still exist in
        /// foldername on the server.
        /// </summary>
        public string UpdateBody(string uuid,string path, UserLogin user, string inlinepath,string foldername)
        {
            try
            {
                var mailDatabaseService = new MailSqlite();
                bool gmail = false;
                if (AppConfig.GmailDomains.Any(x => user.Email.Contains(x)))
                {
                    gmail = true;
                    user = GmailConfig.GetGmailUser(user);
                }

                using (var client = new ImapClient())
                {
                    ConnectAndAuthenticate(client, user,gmail);
                    var iFolder = GetFolderbyName(client, foldername);
                    OpenFolder(iFolder);
                    var sname = iFolder.Name.RemoveWhitespace().ToLower();
                    var mailobject = mailDatabaseService.GetSingle_Mail(uuid,path);
                    var uniqueId = UniqueId.Parse(mailobject.Uid);
                    var summary = iFolder.Fetch(new[] { uniqueId }, (MessageSummaryItems.Full | MessageSummaryItems.BodyStructure | MessageSummaryItems.References | MessageSummaryItems.UniqueId)).FirstOrDefault();
                    var body = CheckMessageBody(summary, iFolder);
                    var curratedbody = InlineImages(summary, body,inlinepath);
                    mailobject.Body = curratedbody;
                    mailDatabaseService.InsertUpdateSingle_Mail(mailobject,path);
                    client.Disconnect(true);
                    return curratedbody;
                }
            }
            catch (Exception ex)
            {
                hockeyHelper.TrackEvent("ImapTaskError", new Dictionary<string, string>() { { "Method", "UpdateBody" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message }, { "UidTrack", uuid } });
                throw ex;
            }
        }


        /// <summary>
        /// Builds MailTable rows from summaries on a folder the caller has already opened, and does
        /// not write to the database. Summaries need BodyStructure, Envelope and References.
        /// </summary>
        public List<MailTable> GetMails(List<IMessageSummary> messages, IMailFolder iFolder)
        {
            try
            {
                var filteredattachments = new List<MailAttachments>();
                var curratedmail = new List<MailTable>();
                var sname = iFolder.Name.RemoveWhitespace().ToLower();
                foreach (var summary in messages)
                {
                    var body = CheckMessageBody(summary, iFolder);
                    var theseAttachments = summary.BodyParts.Where(x => x.IsAttachment).ToList();
                    foreach (var attachment in theseAttachments)
                    {
                        string _filename = attachment.FileName ?? attachment.ContentDisposition.FileName ?? string.Format("{0}.{1}", attachment.ContentId.GetFileNameWithoutSign(), attachment.ContentType.MediaSubtype);
                        var fileobject = new MailAttachments
                        {
                            Uuid = string.Format("{0}_{1}_{2}", sname, summary.UniqueId.Id.ToString(), attachment.FileName),
                            Uid = string.Format("{0}_{1}", sname, summary.UniqueId.Id.ToString()),
                            MessageId = summary.UniqueId.Id.ToString(),
                            FileName = Path.GetFileNameWithoutExtension(_filename),
                            FileExtension = Path.GetExtension(_filename),
                            DateTime = summary.Envelope.Date.ToString(),
                            FolderName = sname,
                            FileSize = attachment.Octets.filesize()
                        };
                        filteredattachments.Add(fileobject);
                        body = InlineImages(summary, body,fileobject.Path);

                    }
                    curratedmail.Add(new MailTable
                    {
                        Uuid = string.Format("{0}_{1}", sname, summary.UniqueId.Id.ToString()),
                        Uid = summary.UniqueId.Id.ToString(),
                        MessageId = summary.Envelope.MessageId,
                        References = GetReferences(summary),
                        Subject = summary.Envelope.Subject,
                        BCC = summary.Envelope.Bcc.ToString(),
                        CC = summary.Envelope.Cc.ToString(),
                        ContentType = summary.Body.ContentType.ToString(),
                        Body = body,
                        To = summary.Envelope.To.ToString(),
                        From = summary.Envelope.From.ToString(),
                        DateTime = summary.Envelope.Date.ToString(),
                        FolderName = sname,
                        Attachment_Count = theseAttachments.Count,
                        Inline_Count = summary.BodyParts.Where(x => x.ContentDisposition != null && !x.IsAttachment).Count()
                    });

                }
                return curratedmail;
            }
            catch (Exception)
            {
                // Any exception gives null, and unlike the other methods no telemetry event is
                // sent.
                return null;
            }
        }
    }
}

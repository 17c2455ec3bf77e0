/*
 * Builds outgoing MimeKit messages from queued offline drafts and from already-parsed messages,
 * and delivers them either over SMTP or by posting the raw MIME bytes to an HTTP endpoint. Offline
 * drafts start as OfflineSend records made by ReplyOffline or ForwardOffline from a stored mail,
 * which also save a JSON MailReference naming the source mail. GetMessage later picks one of the
 * Add*Details builders by MessageType, and each builder turns the record's comma-separated
 * address, reference and attachment-path strings into a MimeMessage. Account details come from
 * MailSqlite and server settings from AppConfig, both looked up by the user's path or address.
 * Almost every method reports failures through the injected helper as an "SmtpTaskError" event and
 * then rethrows; Sendmail instead returns false.
 */
using System;
using System.Collections.Generic;
using System.Net.Security;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using MimeKit;
using MailKit.Net.Smtp;
using Newtonsoft.Json;
using MimeKit.Utils;
using System.Text;
using Shared.Sydero;

namespace Shared.Sydero
{
	public class SmtpTasks
	{
		/// <summary>
		/// Receives every error event raised in this class, tagged with the method name, the
		/// current user's address (or "Null") and the exception message.
		/// </summary>
		IHockeyHelper hockeyHelper;
		public SmtpTasks(IHockeyHelper hockeyHelper)
		{
			this.hockeyHelper = hockeyHelper;
		}
		/// <summary>
		/// Dispatches on an exact, case-sensitive match of MessageType against "Forward", "New",
		/// "Reply" or "ReplyAll"; any other value, including null, returns an empty MimeMessage
		/// with no sender, recipients or body.
		/// </summary>
		public MimeMessage GetMessage(OfflineSend item, string userpath)
		{
			try
			{
				var message = new MimeMessage();
				if (item.MessageType == "Forward")
				{
					message = AddForwardDetails(item, userpath);
				}
				if (item.MessageType == "New")
				{
					message = AddNewDetails(userpath, item);
				}
				if (item.MessageType == "Reply")
				{
					message = AddReplyDetails(userpath, item);
				}
				if (item.MessageType == "ReplyAll")
				{
					message = AddReplyAllDetails(userpath, item);
				}
				return message;
			}
			catch (Exception ex)
			{
				hockeyHelper.TrackEvent("SmtpTaskError", new Dictionary<string, string>
				{
					{"Method","GetMessage"},
					{"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error",ex.Message},
				});
				throw ex;
			}
		}
		public string SetHeader(string type, string uid, string folder)
		{
			try
			{
				// The JSON keeps the folder, type and uid of the source mail so that a later send
				// can find the message it answers or forwards; the type here is "reply",
				// "replyall" or "forward".
				return JsonConvert.SerializeObject(new MailReference { folder = folder, type = type, uid = uid });
			}
			catch (Exception le)
			{
				hockeyHelper.TrackEvent("SmtpTaskError", new Dictionary<string, string>
				{
					{"Method","SetHeader"},
					{"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error",le.Message},
				});
				throw le;
			}
		}
		public Header GetHeader(string value)
		{
			try
			{
				// Wraps the JSON from SetHeader in a custom "MailReference" header that the
				// Add*Details builders attach to the outgoing message.
				return new Header("MailReference", value);
			}
			catch (Exception le)
			{
				hockeyHelper.TrackEvent("SmtpTaskError", new Dictionary<string, string>
				{
					{"Method","GetHeader"},
					{"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error",le.Message},
				});
				throw le;
			}
		}
		/// <summary>
		/// Turns a stored mail into a reply draft; the mail's To, CC and BCC lists are copied as
		/// they are, and the same draft shape serves both reply and reply-all, which differ only in
		/// the type recorded in MailReference.
		/// </summary>
		public OfflineSend ReplyOffline(string uuid, string path, bool replyall)
		{
			try
			{
				var sql = new MailSqlite();
				var email = sql.GetSingle_Mail(uuid, path);
				var offlineSend = new OfflineSend();
				// The new draft id is the current UTC time as a Windows file time, so drafts made
				// later get larger ids.
				offlineSend.Uid = DateTime.UtcNow.ToFileTimeUtc();
				offlineSend.OldUid = email.Uid;
				offlineSend.DateTime = DateTime.Now.ToString();
				offlineSend.References = email.References;
				offlineSend.MessageId = email.MessageId;
				offlineSend.To = email.To;
				offlineSend.CC = email.CC;
				offlineSend.BCC = email.BCC;
				offlineSend.MailReference = SetHeader(replyall ? "replyall" : "reply", email.Uid, email.FolderName);
				// Adds the prefix unless the subject already starts with "Re:" in any case:
				// "Hello" becomes "Re: Hello" and "RE: Hello" stays. A null or empty subject
				// becomes "Re: ".
				if (!string.IsNullOrEmpty(email.Subject) && !email.Subject.StartsWith("Re:", StringComparison.OrdinalIgnoreCase))
				{
					offlineSend.Subject = "Re: " + email.Subject;
				}
				else if (string.IsNullOrEmpty(email.Subject))
				{
					offlineSend.Subject = "Re: " + email.Subject;
				}
				else
				{
					offlineSend.Subject = email.Subject;
				}
				offlineSend.From = email.From;
				using (var quoted = new StringWriter())
				{
					// The stored date string must parse with DateTime.Parse; if it does not, the
					// exception is logged and rethrown like any other failure here.
					quoted.WriteLine("On {0}, {1} wrote:", DateTime.Parse(email.DateTime).ToString("f"), HtmlUtilities.LinkfyTos(email.From));
					using (var reader = new StringReader(email.Body))
					{
						string line;
						// Copying line by line rewrites every line ending as Environment.NewLine,
						// so the quoted body keeps its text but not its original line breaks.
						while ((line = reader.ReadLine()) != null)
						{
							quoted.WriteLine(line);
						}
					}
					offlineSend.Body = quoted.ToString();
				}
				return offlineSend;
			}
			catch (Exception ex)
			{
				hockeyHelper.TrackEvent("SmtpTaskError", new Dictionary<string, string>
				{
					{"Method","ReplyOffline"},
					{"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error",ex.Message},
				});
				throw ex;
			}
		}

		/// <summary>
		/// Builds a new reply to a parsed message without changing the original; the result has no
		/// MailReference header.
		/// </summary>
		public MimeMessage Reply(MimeMessage message, MailboxAddress from, bool replyToAll)
		{
			try
			{
				var reply = new MimeMessage();
				reply.From.Add(from);
				// The primary recipients come from Reply-To when present, otherwise From,
				// otherwise Sender, so a message with none of these produces a reply whose To list
				// is empty.
				if (message.ReplyTo.Count > 0)
				{
					reply.To.AddRange(message.ReplyTo);
				}
				else if (message.From.Count > 0)
				{
					reply.To.AddRange(message.From);
				}
				else if (message.Sender != null)
				{
					reply.To.Add(message.Sender);
				}
				// Reply-all also copies the original To and Cc mailboxes, leaving out any whose
				// address equals the sender's; the comparison is an exact, case-sensitive string
				// match.
				if (replyToAll)
				{
					reply.To.AddRange(message.To.Mailboxes.Where(x=>x.Address != from.Address));
					reply.Cc.AddRange(message.Cc.Mailboxes.Where(x => x.Address != from.Address));
				}
				if (!message.Subject.StartsWith("Re:", StringComparison.OrdinalIgnoreCase))
					reply.Subject = "Re: " + message.Subject;
				else
					reply.Subject = message.Subject;
				// reply to the specified message
				if (!string.IsNullOrEmpty(message.MessageId))
				{
					// The parent's References come first and its own Message-Id is appended last,
					// so the list runs from the oldest to the newest message in the thread.
					reply.InReplyTo = message.MessageId;
					foreach (var id in message.References)
						reply.References.Add(id);
					reply.References.Add(message.MessageId);
				}
				// quote the original message text
				using (var quoted = new StringWriter())
				{
					var sender = message.Sender ?? message.From.Mailboxes.FirstOrDefault();
					// Uses the sender's display name, then its bare address, then the word
					// "someone" when the message has neither Sender nor From.
					var name = sender != null ? !string.IsNullOrEmpty(sender.Name) ? sender.Name : sender.Address : "someone";
					quoted.WriteLine("On {0}, {1} wrote:", message.Date.ToString("f"), System.Net.WebUtility.HtmlEncode(name));
					// The plain-text body is quoted when one exists, otherwise the HTML body;
					// either way the result is stored as the reply's HTML body.
					using (var reader = new StringReader(message.TextBody ?? message.HtmlBody))
					{
						string line;

						while ((line = reader.ReadLine()) != null)
						{
							quoted.WriteLine(line);
						}
					}
					var text = new BodyBuilder();
					text.HtmlBody = quoted.ToString();
					reply.Body = text.ToMessageBody();
				}
				return reply;
			}
			catch (Exception ex)
			{
				hockeyHelper.TrackEvent("SmtpTaskError", new Dictionary<string, string>
				{
					{"Method","Reply"},
					{"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error",ex.Message},
				});
				throw ex;
			}
		}
		/// <summary>
		/// Turns a stored mail into a forward draft whose body carries an HTML "Original Message"
		/// header, the original body and one card per stored attachment.
		/// </summary>
		public OfflineSend ForwardOffline(string uuid, string path)
		{
			try
			{
				var sql = new MailSqlite();
				var email = sql.GetSingle_Mail(uuid, path);
				var offlineSend = new OfflineSend();
				// The original subject is kept before any prefix so the quoted header shows it
				// unchanged.
				string subj = email.Subject;
				offlineSend.Uid = DateTime.UtcNow.ToFileTimeUtc();
				offlineSend.OldUid = email.Uid;
				offlineSend.DateTime = DateTime.Now.ToString();
				offlineSend.References = email.References;
				offlineSend.MessageId = email.MessageId;
				offlineSend.To = email.To;
				offlineSend.CC = email.CC;
				offlineSend.BCC = email.BCC;
				offlineSend.MailReference = SetHeader("forward", email.Uid, email.FolderName);
				// Adds "Fwd: " unless the subject already begins with "fw:" or "fwd:" in any case:
				// "FW: Plan" stays and "Plan" becomes "Fwd: Plan". A null or empty subject becomes
				// "Fwd: ".
				if (!string.IsNullOrEmpty(email.Subject) && !email.Subject.StartsWith("fw:", StringComparison.OrdinalIgnoreCase) && !email.Subject.StartsWith("fwd:", StringComparison.OrdinalIgnoreCase))
					offlineSend.Subject = "Fwd: " + email.Subject;
				else if (string.IsNullOrEmpty(email.Subject))
					offlineSend.Subject = "Fwd: " + email.Subject;
				else
					offlineSend.Subject = email.Subject;
				var toSender = string.Empty;
				toSender = "<p><br>-----Original Message-----<br>";
				// From and To go through LinkfyTos while the subject is HTML-encoded before it is
				// placed in the header block.
				toSender += "From: " + HtmlUtilities.LinkfyTos(email.From) + "<br>";
				toSender += "Sent: " + DateTime.Parse(email.DateTime).ToString("f") + "<br>";
				toSender += "To: " + HtmlUtilities.LinkfyTos(email.To) + "<br>";
				toSender += "Subject: " + System.Net.WebUtility.HtmlEncode(subj) + "<br>";
				using (var quoted = new StringWriter())
				{
					using (var reader = new StringReader(email.Body))
					{
						string line;
						while ((line = reader.ReadLine()) != null)
						{
							quoted.WriteLine(line);
						}
					}
					// Attachments are not carried as files here; they appear only as HTML cards
					// listing name and size, built from the attachment rows stored for this mail.
					var attachmentString = GetAttachmentString(path, uuid);
					offlineSend.Body = toSender + quoted.ToString() + attachmentString + "</p>";
				}
				return offlineSend;
			}
			catch (Exception ex)
			{
				hockeyHelper.TrackEvent("SmtpTaskError", new Dictionary<string, string>
				{
					{"Method","ForwardOffline"},
					{"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error",ex.Message},
				});
				throw ex;
			}
		}
		/// <summary>
		/// Changes the passed message in place and returns that same instance; the caller's object
		/// ends up with new Resent-* headers, a new subject and a new body.
		/// </summary>
		public MimeMessage Forward(MimeMessage message, MailboxAddress from, bool forwardToAll)
		{
			try
			{
				// The original subject is saved before the prefix is added, so the quoted header
				// below shows the subject as received.
				string subj = message.Subject;
				// All Resent-* fields are cleared first so that a message forwarded more than once
				// carries only the latest resend details.
				message.ResentSender = null;
				message.ResentFrom.Clear();
				message.ResentReplyTo.Clear();
				message.ResentTo.Clear();
				message.ResentCc.Clear();
				message.ResentBcc.Clear();
				message.ResentFrom.Add(from);
				message.ResentReplyTo.Add(from);
				// Each forward gets its own freshly generated Resent-Message-Id and the current
				// local time as Resent-Date.
				message.ResentMessageId = MimeUtils.GenerateMessageId();
				message.ResentDate = DateTimeOffset.Now;
				if (!message.Subject.StartsWith("fw:", StringComparison.OrdinalIgnoreCase) && !message.Subject.StartsWith("fwd:", StringComparison.OrdinalIgnoreCase))
					message.Subject = "Fwd: " + message.Subject;
				else
					message.Subject = message.Subject;
				var text = new BodyBuilder();
				var toSender = string.Empty;
				toSender = "<p><br><br>-----Original Message-----<br>";
				// The From and To lists are written in their header text form and HTML-encoded, so
				// names and angle brackets display as text rather than markup.
				toSender += "From: " + System.Net.WebUtility.HtmlEncode(message.From.ToString()) + "<br>";
				toSender += "Sent: " + message.Date.ToString("f") + "<br>";
				toSender += "To: " + System.Net.WebUtility.HtmlEncode(message.To.ToString()) + "<br>";
				toSender += "Subject: " + System.Net.WebUtility.HtmlEncode(subj) + "<br><br>";
				using (var quoted = new StringWriter())
				{
					using (var reader = new StringReader(message.TextBody ?? message.HtmlBody))
					{
						string line;
						while ((line = reader.ReadLine()) != null)
						{
							quoted.WriteLine(line);
						}
					}
					text.HtmlBody = toSender + quoted.ToString() + "</p>";
				}
				// Attachments must be copied into the builder before the body is replaced further
				// down, because Attachments is read from the current body; only MimePart
				// attachments are kept, so attached messages are dropped.
				foreach (var attachment in message.Attachments.OfType<MimePart>())
				{
					text.Attachments.Add(attachment);
				}
				message.Body = text.ToMessageBody();
				return message;
			}
			catch (Exception ex)
			{
				hockeyHelper.TrackEvent("SmtpTaskError", new Dictionary<string, string>
				{
					{"Method","Forward"},
					{"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error",ex.Message},
				});
				throw ex;
			}
		}
		/// <summary>
		/// Rebuilds a forward draft into a MimeMessage; unlike the reply builders it sets no
		/// In-Reply-To, only References.
		/// </summary>
		public MimeMessage AddForwardDetails(OfflineSend offlinesend, string userpath)
		{
			try
			{
				var message = new MimeMessage();
				if (!string.IsNullOrEmpty(offlinesend.MailReference))
				{
					message.Headers.Add(GetHeader(offlinesend.MailReference));
				}
				if (!string.IsNullOrEmpty(offlinesend.MessageId))
				{
					// The stored Message-Id goes in first, followed by the ids from the
					// comma-separated References string in their stored order.
					message.References.Add(offlinesend.MessageId);
				}
				if (!string.IsNullOrEmpty(offlinesend.References))
				{
					var references = offlinesend.References.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					for (var i = 0; i < references.Length; i++)
					{
						var b = references[i].ToString();
						message.References.Add(b);
					}
				}
				message.From.Add(CurrentUser(userpath));
				// To must be non-null because it is split without a check; each comma-separated
				// entry must parse as a mailbox, otherwise MailboxAddress.Parse throws and the
				// whole build is logged and rethrown.
				var tos = offlinesend.To.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				for (var i = 0; i < tos.Length; i++)
				{
					var b = tos[i].ToString();
					message.To.Add(MailboxAddress.Parse(b));
				}
				// The whitespace test already covers the empty case; a CC made only of spaces adds
				// no Cc recipients.
				if (!string.IsNullOrEmpty(offlinesend.CC) && !string.IsNullOrWhiteSpace(offlinesend.CC))
				{
					var ccs = offlinesend.CC.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					for (var i = 0; i < ccs.Length; i++)
					{
						var b = ccs[i].ToString();
						message.Cc.Add(MailboxAddress.Parse(b));
					}
				}
				message.Subject = offlinesend.Subject;
				var builder = new BodyBuilder();
				builder.HtmlBody = offlinesend.Body;
				if (offlinesend.Attachments != null)
				{
					// Attachments holds comma-separated file paths; a path that no longer exists
					// is skipped silently, so the message is still built with the remaining files.
					var attachs = offlinesend.Attachments.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					if (attachs.Count() > 0)
					{
						foreach (var next in attachs)
						{
							if (File.Exists(next))
							{
								var filesz = new FileInfo(next);
								// The helper's array supplies the media type at index 0 and the
								// subtype at index 1, for example "application" and "pdf" for a
								// ".pdf" extension.
								var mimearry = MimeTypesHelper.GetMimeTypeArray(filesz.Extension);
								// Each file is read fully into memory, so the file is no longer
								// needed once the body is built.
								builder.Attachments.Add(filesz.Name, File.ReadAllBytes(next), new ContentType(mimearry[0], mimearry[1]));
							}
						}
					}
				}
				message.Body = builder.ToMessageBody();
				return message;
			}
			catch (Exception ex)
			{
				hockeyHelper.TrackEvent("SmtpTaskError", new Dictionary<string, string>
				{
					{"Method","AddForwardDetails"},
					{"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error",ex.Message},
				});
				throw ex;
			}
		}
		/// <summary>
		/// Rebuilds a reply-all draft; the recipients were already chosen when the draft was made,
		/// so this builder treats To and CC exactly as AddReplyDetails does.
		/// </summary>
		public MimeMessage AddReplyAllDetails(string userpath, OfflineSend offlinesend)
		{
			try
			{
				var message = new MimeMessage();
				if (!string.IsNullOrEmpty(offlinesend.MailReference))
				{
					message.Headers.Add(GetHeader(offlinesend.MailReference));
				}
				message.From.Add(CurrentUser(userpath));
				// reply to the specified message
				if (!string.IsNullOrEmpty(offlinesend.MessageId))
				{
					// The stored Message-Id becomes In-Reply-To and the first References entry;
					// the stored References follow, so the order is the reverse of what Reply
					// produces.
					message.InReplyTo = offlinesend.MessageId;
					message.References.Add(offlinesend.MessageId);
				}
				if (!string.IsNullOrEmpty(offlinesend.References))
				{
					var references = offlinesend.References.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					for (var i = 0; i < references.Length; i++)
					{
						var b = references[i].ToString();
						message.References.Add(b);
					}
				}
				var tos = offlinesend.To.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				for (var i = 0; i < tos.Length; i++)
				{
					var b = tos[i].ToString();
					message.To.Add(MailboxAddress.Parse(b));
				}
				if (!string.IsNullOrEmpty(offlinesend.CC) && !string.IsNullOrWhiteSpace(offlinesend.CC))
				{
					var ccs = offlinesend.CC.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					for (var i = 0; i < ccs.Length; i++)
					{
						var b = ccs[i].ToString();
						message.Cc.Add(MailboxAddress.Parse(b));
					}
				}
				message.Subject = offlinesend.Subject;
				var builder = new BodyBuilder();
				builder.HtmlBody = offlinesend.Body;
				if (offlinesend.Attachments != null)
				{
					var attachs = offlinesend.Attachments.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					if (attachs.Count() > 0)
					{
						foreach (var next in attachs)
						{
							if (File.Exists(next))
							{
								var filesz = new FileInfo(next);
								var mimearry = MimeTypesHelper.GetMimeTypeArray(filesz.Extension);
								builder.Attachments.Add(filesz.Name, File.ReadAllBytes(next), new ContentType(mimearry[0], mimearry[1]));
							}
						}
					}
				}
				message.Body = builder.ToMessageBody();
				return message;
			}
			catch (Exception ex)
			{
				hockeyHelper.TrackEvent("SmtpTaskError", new Dictionary<string, string>
				{
					{"Method","AddReplyAllDetails"},
					{"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error",ex.Message},
				});
				throw ex;
			}
		}
		/// <summary>
		/// Rebuilds a single-reply draft with the same threading, recipient, subject, body and
		/// attachment steps as AddReplyAllDetails.
		/// </summary>
		public MimeMessage AddReplyDetails(string userpath, OfflineSend offlinesend)
		{
			try
			{
				var message = new MimeMessage();
				if (!string.IsNullOrEmpty(offlinesend.MailReference))
				{
					message.Headers.Add(GetHeader(offlinesend.MailReference));
				}
				message.From.Add(CurrentUser(userpath));
				// reply to the specified message
				if (!string.IsNullOrEmpty(offlinesend.MessageId))
				{
					message.InReplyTo = offlinesend.MessageId;
					message.References.Add(offlinesend.MessageId);
				}
				if (!string.IsNullOrEmpty(offlinesend.References))
				{
					var references = offlinesend.References.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					for (var i = 0; i < references.Length; i++)
					{
						var b = references[i].ToString();
						message.References.Add(b);
					}
				}
				var tos = offlinesend.To.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				for (var i = 0; i < tos.Length; i++)
				{
					var b = tos[i].ToString();
					message.To.Add(MailboxAddress.Parse(b));
				}
				if (!string.IsNullOrEmpty(offlinesend.CC) && !string.IsNullOrWhiteSpace(offlinesend.CC))
				{
					var ccs = offlinesend.CC.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					for (var i = 0; i < ccs.Length; i++)
					{
						var b = ccs[i].ToString();
						message.Cc.Add(MailboxAddress.Parse(b));
					}
				}
				message.Subject = offlinesend.Subject;
				var builder = new BodyBuilder();
				builder.HtmlBody = offlinesend.Body;
				if (offlinesend.Attachments != null)
				{
					var attachs = offlinesend.Attachments.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					if (attachs.Count() > 0)
					{
						foreach (var next in attachs)
						{
							if (File.Exists(next))
							{
								var filesz = new FileInfo(next);
								var mimearry = MimeTypesHelper.GetMimeTypeArray(filesz.Extension);
								builder.Attachments.Add(filesz.Name, File.ReadAllBytes(next), new ContentType(mimearry[0], mimearry[1]));
							}
						}
					}
				}
				message.Body = builder.ToMessageBody();
				return message;
			}
			catch (Exception ex)
			{
				hockeyHelper.TrackEvent("SmtpTaskError", new Dictionary<string, string>
				{
					{"Method","AddReplyDetails"},
					{"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error",ex.Message},
				});
				throw ex;
			}
		}
		/// <summary>
		/// Builds one base64 attachment part whose content type comes from the file extension.
		/// </summary>
		public MimePart GetAttachment(string path)
		{
			try
			{
				var file = new FileInfo(path);
				var mimearry = MimeTypesHelper.GetMimeTypeArray(file.Extension);
				var attachment = new MimePart(mimearry[0], mimearry[1])
				{
					Content = new MimeContent(file.OpenRead(), ContentEncoding.Default),
					ContentDisposition = new ContentDisposition(ContentDisposition.Attachment),
					ContentTransferEncoding = ContentEncoding.Base64,
					FileName = file.Name
				};
				return attachment;
			}
			catch (Exception ex)
			{
				hockeyHelper.TrackEvent("SmtpTaskError", new Dictionary<string, string>
				{
					{"Method","GetAttachment"},
					{"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error",ex.Message},
				});
				throw ex;
			}
		}
		/// <summary>
		/// Rebuilds a new-message draft; it sets no In-Reply-To or References, and any
		/// MailReference is kept as a header only.
		/// </summary>
		public MimeMessage AddNewDetails(string userpath, OfflineSend offlinesend)
		{
			try
			{
				var message = new MimeMessage();
				if (!string.IsNullOrEmpty(offlinesend.MailReference))
				{
					message.Headers.Add(GetHeader(offlinesend.MailReference));
				}
				message.From.Add(CurrentUser(userpath));
				var tos = offlinesend.To.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				for (var i = 0; i < tos.Length; i++)
				{
					var b = tos[i].ToString();
					message.To.Add(MailboxAddress.Parse(b));
				}
				if (!string.IsNullOrEmpty(offlinesend.CC) && !string.IsNullOrWhiteSpace(offlinesend.CC))
				{
					var ccs = offlinesend.CC.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

					for (var i = 0; i < ccs.Length; i++)
					{
						var b = ccs[i].ToString();
						message.Cc.Add(MailboxAddress.Parse(b));
					}
				}
				message.Subject = offlinesend.Subject;
				var builder = new BodyBuilder();
				builder.HtmlBody = offlinesend.Body;
				if (offlinesend.Attachments != null)
				{
					var attachs = offlinesend.Attachments.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					if (attachs.Count() > 0)
					{
						foreach (var next in attachs)
						{
							if (File.Exists(next))
							{
								var filesz = new FileInfo(next);
								var mimearry = MimeTypesHelper.GetMimeTypeArray(filesz.Extension);
								builder.Attachments.Add(filesz.Name, File.ReadAllBytes(next), new ContentType(mimearry[0], mimearry[1]));
							}
						}
					}
				}
				message.Body = builder.ToMessageBody();
				return message;
			}
			catch (Exception ex)
			{
				hockeyHelper.TrackEvent("SmtpTaskError", new Dictionary<string, string>
				{
					{"Method","AddNewDetails"},
					{"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error",ex.Message},
				});
				throw ex;
			}
		}
		/// <summary>
		/// Reads the login stored for the path and returns its display name and email address as
		/// the sender mailbox.
		/// </summary>
		public MailboxAddress CurrentUser(string path)
		{
			try
			{
				var sql = new MailSqlite();
				var login = sql.GetSingle_UserLogin(path);
				var addr = login.Email;
				var disp = login.Name;
				return new MailboxAddress(disp, addr);
			}
			catch (Exception ex)
			{
				hockeyHelper.TrackEvent("SmtpTaskError", new Dictionary<string, string>
				{
					{"Method","CurrentUser"},
					{"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error",ex.Message},
				});
				throw ex;
			}
		}
		/// <summary>
		/// Sends one message over SMTP with the credentials stored for the user path and reports
		/// the outcome as true or false instead of throwing.
		/// </summary>
		public bool Sendmail(MimeMessage message, string userpath, MailKit.ITransferProgress prog)
		{
			try
			{
				var sql = new MailSqlite();
				var login = sql.GetSingle_UserLogin(userpath);
				var email = login.Email;
				// The user name is the part of the address before '@'; an address without '@'
				// makes IndexOf return -1, Substring throws, and the method returns false.
				var username = email.Substring(0, email.IndexOf('@'));
				var password = login.Password;
				// Server host, port and SSL flag come from the SMTP settings for this address, and
				// the post office name comes from the separate mail info settings.
				var o = AppConfig.Get_Mail_Smtp(email);
				var info = AppConfig.Get_Mail_Info(email);
				using (var client = new SmtpClient())
				{
				lock(client.SyncRoot)
					{
						// The certificate check accepts only a server certificate that produced no
						// SSL policy errors.
						client.ServerCertificateValidationCallback = (s, c, h, e) => e == SslPolicyErrors.None;
						if (!client.IsConnected)
						{
							client.Connect(o.Mail_SMTP_Host, o.Mail_SMTP_Port, o.Mail_SMTP_UseSSl);
						}
						if (!client.IsAuthenticated)
						{
							// Removing XOAUTH2 makes the client choose one of the password-based
							// mechanisms the server offers.
							client.AuthenticationMechanisms.Remove("XOAUTH2");
							// The login name is the address's local part joined to the post office
							// name through AddAtTheRate, so it can differ from the stored email
							// address.
							client.Authenticate(username + HtmlUtilities.AddAtTheRate(info.Mail_PostOffice_Name), password);
						}
						if (client.IsConnected)
						{
							client.Send(message, System.Threading.CancellationToken.None, prog);
						}
						// Disconnect(true) ends the session cleanly before the client is disposed.
						client.Disconnect(true);
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				hockeyHelper.TrackEvent("SmtpTaskError", new Dictionary<string, string>
				{
					{"Method","SendMail"},
					{"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error",ex.Message},
				});
				// Any failure, from the database lookup through connect, authentication and send,
				// is logged and turned into false.
				return false;
			}
		}
		/// <summary>
		/// Copies a stream to a byte array in 16 KiB chunks until Read returns 0; the input stream
		/// is neither rewound nor closed.
		/// </summary>
		public byte[] ReadFully(Stream input)
		{
			try
			{
				byte[] buffer = new byte[16 * 1024];
				using (MemoryStream ms = new MemoryStream())
				{
					int read;

					while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
					{
						ms.Write(buffer, 0, read);
					}

					return ms.ToArray();
				}
			}
			catch (Exception ex)
			{
				hockeyHelper.TrackEvent("SmtpTaskError", new Dictionary<string, string>
				{
					{"Method","ReadFully"},
					{"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error",ex.Message},
				});
				throw ex;
			}
		}
		/// <summary>
		/// Returns the complete message, headers and all MIME parts, as it would be sent.
		/// </summary>
		public byte[] GetMessageStreamByte(MimeMessage message)
		{
			try
			{
				using (var stream = new MemoryStream())
				{
					message.WriteTo(stream);
					return stream.ToArray();
				}
			}
			catch (Exception ex)
			{
				hockeyHelper.TrackEvent("SmtpTaskError", new Dictionary<string, string>
				{
					{"Method","GetMessageStreamByte"},
					{"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error",ex.Message},
				});
				throw ex;
			}
		}
		public EmailType GetType(MimeMessage msg)
		{
			EmailType result;
			try
			{
				result = (!msg.To.Mailboxes.ToList().Any((MailboxAddress x) => AppConfig.GalvevelDomains.Any((string y) => x.Address.ToLower().Contains(y.ToLower()))) ? EmailType.FUNCTION : EmailType.TS);
			}
			catch (Exception ex)
			{
				hockeyHelper.TrackEvent("SmtpTaskError", new Dictionary<string, string>
				{
					{"Method","GetType"},
					{"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error",ex.Message},
				});
				throw ex;
			}
			return result;
		}
		/// <summary>
		/// Sends through an HTTP endpoint instead of SMTP: the whole MIME message is POSTed as raw
		/// bytes to the URL that AppConfig gives for the email type.
		/// </summary>
		public EmailObj SendMailFunction(MimeMessage msg, UserLogin user, EmailType type)
		{
			try
			{
				byte[] messageData = GetMessageStreamByte(msg);
				string url = AppConfig.GetSendFunctionUrl(type);
				using (TWebClient wc = new TWebClient())
				{
					// The web client waits up to the 300000 timeout value for the response.
					wc.Timeout = 300000;
					string token = HeaderHelper.GenerateToken(user);
					// The token from HeaderHelper is sent as Basic authorization for this user.
					wc.Headers[System.Net.HttpRequestHeader.Authorization] = "Basic " + token;
					byte[] responseData = wc.UploadData(url, "POST", messageData);
					string responseString = wc.Encoding.GetString(responseData);
					// The response body is decoded with the client's encoding and must be a JSON
					// string literal; the string inside it is what EmailObj.Parse reads.
					return EmailObj.Parse(JsonConvert.DeserializeObject<string>(responseString));
				}
			}
			catch (Exception ex)
			{
				hockeyHelper.TrackEvent("SmtpTaskError", new Dictionary<string, string>
				{
					{"Method","SendMailFunction"},
					{"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error",ex.Message},
				});
				throw ex;
			}
		}
		/// <summary>
		/// Joins one HTML card for each attachment stored for the mail, in the order the database
		/// returns them; a mail with no attachments gives an empty string.
		/// </summary>
		public string GetAttachmentString(string path, string uid)
		{
			try
			{
				var db = new MailSqlite();
				var attach = db.GetItemAttachments_Sqlite(path, uid);
				var att = String.Empty;
				attach.ForEach(x =>
				{
					// The card's name is the stored file name joined directly to the stored
					// extension, and the size is shown as stored.
					att += GetSingleFormattedAttach(x.FileName + x.FileExtension, x.FileSize);
				});
				return att;
			}
			catch (Exception ex)
			{
				hockeyHelper.TrackEvent("SmtpTaskError", new Dictionary<string, string>
				{
					{"Method","GetAttachmentString"},
					{"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error",ex.Message},
				});
				throw ex;
			}
		}
		/// <summary>
		/// Fills an inline-styled HTML card with the bold file name as {0} and the size as {1},
		/// both HTML-encoded so that characters such as "&lt;" or "&amp;" in a name display as
		/// text.
		/// </summary>
		public string GetSingleFormattedAttach(string name, string size)
		{
			try
			{
				return string.Format(@"<div style=""position:relative;width:100%;height:50px;background:#FCFCFC;border-radius:8px;border:1px solid #4A84FA;padding:8px;margin:5px auto;margin-top:10px;box-sizing:border-box;overflow:hidden;text-overflow:ellipsis;white-space:nowrap;"">
<img style=""position:absolute;height:20px;width:20px;top:15px;left:10px;right:15px;"" src=""https://s.mailhost.example/w-app-backend/images/icon_attachmentb.png""/>
<span style=""position:absolute;left:45px;right:15px;top:5px;display:block;font-size:18px;color:#000;overflow:hidden;text-overflow:ellipsis;white-space:nowrap;""><b>{0}</b></span>
<span style=""position:absolute;left:45px;right:15px;top:30px;display:block;font-size:12px;color:#777;overflow:hidden;text-overflow:ellipsis;white-space:nowrap;"">{1}</span>
</div>", System.Net.WebUtility.HtmlEncode(name), System.Net.WebUtility.HtmlEncode(size));
			}
			catch (Exception ex)
			{
				hockeyHelper.TrackEvent("SmtpTaskError", new Dictionary<string, string>
				{
					{"Method","GetSingleFormattedAttach"},
					{"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error",ex.Message},
				});
				throw ex;
			}
		}
	}
}

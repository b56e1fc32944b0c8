// Stand-in for Aspose.Email (a paid library, not used here). E-mail message formats (MSG, EML,
// MHTML) are engines that are not rebuilt: a message keeps what the code sets, and loads and saves
// as plain Internet message text (headers, a blank line, the body), whatever the format asked for.
// The Exchange WebDAV client and the Outlook drop target are plain stand-ins too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Aspose.Email
{
    /// <summary>Accepts whatever licence it is given and does nothing else.</summary>
    public class License
    {
        public void SetLicense(string licenseName) { }
        public void SetLicense(Stream stream) { }
    }

    public class LoadOptions { }
    public class MsgLoadOptions : LoadOptions { }
    public class EmlLoadOptions : LoadOptions { }
    public class MhtmlLoadOptions : LoadOptions { }

    public enum MailMessageSaveType { OutlookMessageFormat, OutlookMessageFormatUnicode, EmlFormat, MHtmlFormat, HtmlFormat }

    public class SaveOptions
    {
        public static MsgSaveOptions DefaultMsgUnicode { get { return new MsgSaveOptions(MailMessageSaveType.OutlookMessageFormatUnicode); } }
        public static MhtSaveOptions DefaultMhtml { get { return new MhtSaveOptions(); } }
        public static HtmlSaveOptions DefaultHtml { get { return new HtmlSaveOptions(); } }
    }

    public class MsgSaveOptions : SaveOptions
    {
        public MsgSaveOptions(MailMessageSaveType saveType) { SaveType = saveType; }
        public MailMessageSaveType SaveType { get; }
        public bool SaveAsTemplate { get; set; }
    }

    public class MhtSaveOptions : SaveOptions
    {
        public Dictionary<string, string> FormatTemplates { get; } = new Dictionary<string, string>();
    }

    public class HtmlSaveOptions : SaveOptions { }

    /// <summary>The kinds of message file, as the callers name them.</summary>
    public sealed class MessageFormat
    {
        private readonly string name;
        private MessageFormat(string name) { this.name = name; }
        public static MessageFormat Msg { get; } = new MessageFormat("Msg");
        public static MessageFormat Eml { get; } = new MessageFormat("Eml");
        public static MessageFormat Mht { get; } = new MessageFormat("Mht");
        public override string ToString() { return name; }
    }

    public class ContentType
    {
        public ContentType(string mediaType) { MediaType = mediaType; }
        public string MediaType { get; set; }
    }

    public class MailAddress
    {
        public MailAddress(string address) : this(address, null) { }

        public MailAddress(string address, string displayName)
        {
            var match = Regex.Match(address ?? string.Empty, "^\\s*\"?([^\"<]*?)\"?\\s*<([^>]*)>\\s*$");
            Address = match.Success ? match.Groups[2].Value.Trim() : (address ?? string.Empty).Trim();
            DisplayName = displayName ?? (match.Success ? match.Groups[1].Value.Trim() : string.Empty);
        }

        public string Address { get; }
        public string DisplayName { get; }
        public string User { get { int at = Address.IndexOf('@'); return at < 0 ? Address : Address.Substring(0, at); } }

        /// <summary>Callers of an older shape read the sender as a list of one address.</summary>
        public int Count { get { return 1; } }
        public MailAddress this[int index] { get { if (index != 0) throw new ArgumentOutOfRangeException(nameof(index)); return this; } }

        public override string ToString()
        {
            return string.IsNullOrEmpty(DisplayName) ? Address : "\"" + DisplayName + "\" <" + Address + ">";
        }
    }

    public class MailAddressCollection : List<MailAddress>
    {
        public void Add(string address)
        {
            foreach (var part in SplitAddresses(address))
                Add(new MailAddress(part));
        }

        internal static IEnumerable<string> SplitAddresses(string addresses)
        {
            foreach (Match m in Regex.Matches(addresses ?? string.Empty, "(\"[^\"]*\"|[^,;])+"))
                if (m.Value.Trim().Length > 0) yield return m.Value.Trim();
        }

        public override string ToString() { return string.Join(", ", ConvertAll(a => a.ToString())); }
    }

    public class Attachment
    {
        private readonly byte[] data;

        public Attachment(Stream contentStream, string name)
        {
            using (var copy = new MemoryStream())
            {
                contentStream.CopyTo(copy);
                data = copy.ToArray();
            }
            Name = name;
            ContentType = new ContentType(name != null && name.EndsWith(".eml", StringComparison.OrdinalIgnoreCase) ? "message/rfc822" : "application/octet-stream");
        }

        public string Name { get; set; }
        public ContentType ContentType { get; }
        public Stream ContentStream { get { return new MemoryStream(data, false); } }

        public void Save(string fileName) { File.WriteAllBytes(fileName, data); }
        public void Save(Stream stream) { stream.Write(data, 0, data.Length); stream.Position = 0; }
    }

    public class AttachmentCollection : List<Attachment> { }

    public class MailMessage : IDisposable
    {
        public MailAddress From { get; set; }
        public MailAddress Sender { get; set; }
        public MailAddressCollection To { get; } = new MailAddressCollection();
        public MailAddressCollection CC { get; } = new MailAddressCollection();
        public MailAddressCollection Bcc { get; } = new MailAddressCollection();
        public string Subject { get; set; } = string.Empty;
        public string Body { get; set; } = string.Empty;
        public string HtmlBody { get; set; } = string.Empty;
        public bool IsBodyHtml { get { return !string.IsNullOrEmpty(HtmlBody); } }
        public string HtmlBodyText { get { return WebUtility.HtmlDecode(Regex.Replace(HtmlBody ?? string.Empty, "<[^>]*>", string.Empty)); } }
        public DateTime Date { get; set; }
        public TimeSpan TimeZoneOffset { get; set; }
        public string MessageId { get; set; }
        public AttachmentCollection Attachments { get; } = new AttachmentCollection();

        public static MailMessage Load(string fileName) { return Load(fileName, new EmlLoadOptions()); }

        public static MailMessage Load(string fileName, LoadOptions options)
        {
            using (var stream = File.OpenRead(fileName))
                return Load(stream, options);
        }

        public static MailMessage Load(Stream stream) { return Load(stream, new EmlLoadOptions()); }

        /// <summary>Reads header lines up to the first blank line, then the body.</summary>
        public static MailMessage Load(Stream stream, LoadOptions options)
        {
            var message = new MailMessage();
            var reader = new StreamReader(stream, Encoding.UTF8, true);
            string line, contentType = "text/plain";
            string name = null;
            while (!string.IsNullOrEmpty(line = reader.ReadLine()))
            {
                while (reader.Peek() == ' ' || reader.Peek() == '\t') line += " " + reader.ReadLine().Trim();
                int colon = line.IndexOf(':');
                if (colon <= 0) continue;
                name = line.Substring(0, colon).Trim().ToLowerInvariant();
                var value = line.Substring(colon + 1).Trim();
                switch (name)
                {
                    case "from": message.From = new MailAddress(value); break;
                    case "sender": message.Sender = new MailAddress(value); break;
                    case "to": message.To.Add(value); break;
                    case "cc": message.CC.Add(value); break;
                    case "bcc": message.Bcc.Add(value); break;
                    case "subject": message.Subject = value; break;
                    case "message-id": message.MessageId = value; break;
                    case "content-type": contentType = value; break;
                    case "date":
                        DateTime date;
                        if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)) message.Date = date;
                        break;
                }
            }
            var body = reader.ReadToEnd();
            if (contentType.StartsWith("text/html", StringComparison.OrdinalIgnoreCase)) message.HtmlBody = body;
            else message.Body = body;
            if (message.Sender == null) message.Sender = message.From;
            return message;
        }

        public void Save(string fileName) { Save(fileName, SaveOptions.DefaultMhtml); }

        public void Save(string fileName, SaveOptions options)
        {
            using (var stream = File.Create(fileName))
                Save(stream, options);
        }

        public void Save(Stream stream, SaveOptions options)
        {
            var writer = new StreamWriter(stream, new UTF8Encoding(false));
            if (From != null) writer.WriteLine("From: " + From);
            if (To.Count > 0) writer.WriteLine("To: " + To);
            if (CC.Count > 0) writer.WriteLine("Cc: " + CC);
            if (Bcc.Count > 0) writer.WriteLine("Bcc: " + Bcc);
            writer.WriteLine("Subject: " + Subject);
            if (Date != default(DateTime)) writer.WriteLine("Date: " + Date.ToString("r", CultureInfo.InvariantCulture));
            if (!string.IsNullOrEmpty(MessageId)) writer.WriteLine("Message-ID: " + MessageId);
            writer.WriteLine("Content-Type: " + (IsBodyHtml ? "text/html" : "text/plain") + "; charset=utf-8");
            writer.WriteLine();
            writer.Write(IsBodyHtml ? HtmlBody : Body);
            writer.Flush();
        }

        public void Dispose() { }
    }
}

namespace Aspose.Email.Mapi
{
    public enum MapiMessageFlags { MSGFLAG_READ = 1, MSGFLAG_UNMODIFIED = 2, MSGFLAG_SUBMIT = 4, MSGFLAG_UNSENT = 8 }

    /// <summary>An Outlook message made from a MailMessage; it saves as that message's text.</summary>
    public class MapiMessage : IDisposable
    {
        private readonly MailMessage message;

        private MapiMessage(MailMessage message) { this.message = message; }

        public MapiMessageFlags Flags { get; private set; }

        public static MapiMessage FromMailMessage(MailMessage message) { return new MapiMessage(message); }

        public void SetMessageFlags(MapiMessageFlags flags) { Flags = flags; }

        public void Save(string fileName) { message.Save(fileName, SaveOptions.DefaultMsgUnicode); }

        public void Save(string fileName, SaveOptions options) { message.Save(fileName, options); }

        public void Dispose() { }
    }
}

namespace Aspose.Email.Clients.Exchange.Dav
{
    public class ExchangeMailboxInfo
    {
        internal ExchangeMailboxInfo(string mailboxUri)
        {
            var root = mailboxUri.TrimEnd('/');
            RootUri = root;
            InboxUri = root + "/Inbox";
            SentItemsUri = root + "/Sent Items";
            DeletedItemsUri = root + "/Deleted Items";
            TasksUri = root + "/Tasks";
            ContactsUri = root + "/Contacts";
            CalendarUri = root + "/Calendar";
        }

        public string RootUri { get; }
        public string InboxUri { get; }
        public string SentItemsUri { get; }
        public string DeletedItemsUri { get; }
        public string TasksUri { get; }
        public string ContactsUri { get; }
        public string CalendarUri { get; }
    }

    public class ExchangeMessageInfo
    {
        public string UniqueUri { get; internal set; }
        public string MessageId { get; internal set; }
        public string Subject { get; internal set; }
        public MailAddressCollection To { get; } = new MailAddressCollection();
        public MailAddress From { get; internal set; }
    }

    public class ExchangeMessageInfoCollection : List<ExchangeMessageInfo> { }

    /// <summary>
    /// Talks WebDAV to the Exchange server named by the mailbox address: listing a folder, fetching,
    /// moving and deleting items are HTTP requests there. No such server runs here, so each call
    /// ends at the network with the server's (or the connection's) error.
    /// </summary>
    public class ExchangeClient
    {
        private readonly NetworkCredential credential;

        public ExchangeClient(string mailboxUri, string username, string password)
        {
            credential = new NetworkCredential(username, password);
            MailboxInfo = new ExchangeMailboxInfo(mailboxUri);
        }

        public ExchangeMailboxInfo MailboxInfo { get; }
        public CookieContainer CookieContainer { get; set; } = new CookieContainer();
        public bool KeepAlive { get; set; }
        public int Timeout { get; set; } = 100000;

        private HttpWebRequest Request(string uri, string method)
        {
            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = method;
            request.Credentials = credential;
            request.CookieContainer = CookieContainer;
            request.KeepAlive = KeepAlive;
            request.Timeout = Timeout;
            return request;
        }

        /// <summary>Lists the items of a folder from the server's PROPFIND answer.</summary>
        public ExchangeMessageInfoCollection ListMessages(string folderUri)
        {
            var request = Request(folderUri, "PROPFIND");
            request.Headers["Depth"] = "1";
            var list = new ExchangeMessageInfoCollection();
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                foreach (Match m in Regex.Matches(reader.ReadToEnd(), "<(?:\\w+:)?href>([^<]+)</(?:\\w+:)?href>"))
                    if (m.Groups[1].Value.EndsWith(".eml", StringComparison.OrdinalIgnoreCase))
                        list.Add(new ExchangeMessageInfo { UniqueUri = m.Groups[1].Value });
            }
            foreach (var info in list)
            {
                var message = FetchMessage(info.UniqueUri);
                info.Subject = message.Subject;
                info.MessageId = message.MessageId;
                info.From = message.From;
                info.To.AddRange(message.To);
            }
            return list;
        }

        public MailMessage FetchMessage(string messageUri)
        {
            using (var response = Request(messageUri, "GET").GetResponse())
            using (var stream = response.GetResponseStream())
                return MailMessage.Load(stream);
        }

        public void MoveItems(string destinationFolderUri, string[] messageUris)
        {
            foreach (var uri in messageUris)
            {
                var request = Request(uri, "MOVE");
                request.Headers["Destination"] = destinationFolderUri.TrimEnd('/') + "/" + Path.GetFileName(uri);
                request.GetResponse().Close();
            }
        }

        public void DeleteMessage(string messageUri) { Request(messageUri, "DELETE").GetResponse().Close(); }
    }
}

namespace Aspose.Email.Windows.Forms
{
    /// <summary>Drag data of files dropped from Outlook or the shell.</summary>
    public class FileDragEventArgs : System.Windows.Forms.DragEventArgs
    {
        public FileDragEventArgs(System.Windows.Forms.IDataObject data, int keyState, int x, int y,
            System.Windows.Forms.DragDropEffects allowedEffect, System.Windows.Forms.DragDropEffects effect)
            : base(data, keyState, x, y, allowedEffect, effect) { }
    }

    /// <summary>
    /// The native OLE drop target that turns Outlook drops into FileDragEventArgs is not rebuilt:
    /// registering lets the control accept ordinary Windows Forms drops.
    /// </summary>
    public class FileDropTargetManager
    {
        private readonly System.Windows.Forms.Control owner;

        public FileDropTargetManager(System.Windows.Forms.Control owner) { this.owner = owner; }

        public void EnsureRegistered(System.Windows.Forms.Control control) { control.AllowDrop = true; }

        public void EnsureUnRegistered(System.Windows.Forms.Control control) { }
    }
}

namespace Aspose.Network
{
    /// <summary>Accepts whatever licence it is given and does nothing else.</summary>
    public class License
    {
        public void SetLicense(string licenseName) { }
        public void SetLicense(Stream stream) { }
    }
}

namespace Aspose.Email.Mime
{
    /// <summary>Header names of Internet messages.</summary>
    public static class HeaderType
    {
        public const string Subject = "Subject";
        public const string From = "From";
        public const string To = "To";
    }
}

namespace Aspose.Email.Tools.Conversions
{
    /// <summary>Message conversions are engines that are not rebuilt; MailMessage.Save writes text.</summary>
    public static class Converter { }
}

using System;
using System.Collections.Generic;
using System.Linq;
using MsgStorage = MsgReader.Outlook.Storage;

namespace CMS.Ui.OutlookStorage
{
    /// <summary>
    /// An Outlook .msg file read from disk: its sender and its attachments, read through the MsgReader package.
    /// </summary>
    public class OutlookStorage
    {
        public class Message : IDisposable
        {
            private readonly MsgStorage.Message message;

            public Message(string fileName)
            {
                message = new MsgStorage.Message(fileName);
            }

            /// <summary>
            /// The sender's display name, else the sender's address.
            /// </summary>
            public string From
            {
                get { return message.Sender == null ? string.Empty : message.Sender.DisplayName ?? message.Sender.Email ?? string.Empty; }
            }

            /// <summary>
            /// The file attachments; attached messages are not among them.
            /// </summary>
            public List<Attachment> Attachments
            {
                get { return message.Attachments.OfType<MsgStorage.Attachment>().Select(a => new Attachment(a.FileName, a.Data)).ToList(); }
            }

            public void Dispose()
            {
                message.Dispose();
            }
        }

        public class Attachment
        {
            public Attachment(string filename, byte[] data)
            {
                Filename = filename;
                Data = data;
            }

            public string Filename { get; private set; }

            public byte[] Data { get; private set; }
        }
    }
}

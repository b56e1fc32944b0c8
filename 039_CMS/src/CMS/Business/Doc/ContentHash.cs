/*
 * Computes and compares similarity hashes of email files loaded with Aspose.Email.
 * CalculateContentHash flattens a message into text covering recipients, subject, body, and
 * attachment names and sizes. It writes that text to a temp file and feeds it to a TLSH builder.
 * IsMatch parses two hash strings and compares their distance with a configured threshold, while
 * GetMessageID just reads the message identifier. Each public method logs exceptions and returns
 * an empty string or false rather than throwing.
 */
using System;
using System.Text;
using CMS.Business.Util;
using System.IO;
using Aspose.Email;
using Palit.TLSHSharp;
using CMS.Config;

namespace CMS.Business.Doc
{
    public class ContentHash
    {
		public static string GetMessageID(string filename)
		{
			try
			{
				MailMessage message = MailMessage.Load(filename);
				return message.MessageId;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return string.Empty;
			}
		}

		/// <summary>
		/// Puts To display names, CC addresses, subject and body on separate lines. Then it appends
		/// each attachment name followed by its stream length with no separator, e.g.
		/// "a.pdf1024b.doc2048".
		/// </summary>
		private static string BuildText(MailMessage msg)
		{
			StringBuilder sbText = new StringBuilder();

			sbText.AppendLine(GetTo(msg));
			sbText.AppendLine(GetCC(msg));
			sbText.AppendLine(msg.Subject.ToString());
			sbText.AppendLine(msg.Body.ToString());

			foreach (Aspose.Email.Attachment attachment in msg.Attachments)
			{
				sbText.Append(attachment.Name);
				sbText.Append(attachment.ContentStream.Length);
			}
			sbText.AppendLine();

			return sbText.ToString();
		}

		private static string GetTo(MailMessage msg)
		{
			StringBuilder strTo = new StringBuilder();
			if (msg.To != null)
			{
				foreach (MailAddress addr in msg.To)
				{
					strTo.Append(addr.DisplayName);
				}
			}
			return strTo.ToString();
		}

		private static string GetCC(MailMessage msg)
		{
			StringBuilder strCC = new StringBuilder();
			if (msg.CC != null)
			{
				foreach (MailAddress addr in msg.CC)
				{
					strCC.Append(addr.Address);
				}
			}
			return strCC.ToString();
		}

		public static string CalculateContentHash(string fileName)
		{
			if (!System.IO.File.Exists(fileName))
			{
				// A missing file yields an empty hash, which IsMatch treats as no match.
				return string.Empty;
			}
			else
			{
				try
				{
					string result = string.Empty;

					MailMessage message = MailMessage.Load(fileName);
					string tempFile = FileSystemLayer.GetTempFileName(".txt");
					System.IO.File.WriteAllText(tempFile, BuildText(message));

					TlshBuilder builder = new TlshBuilder();
					using (FileStream stream = System.IO.File.OpenRead(tempFile))
					{
						builder.LoadFromStream(stream);

						result = builder.GetHash(true).ToString();
					}

					FileSystemLayer.DeleteIfExists(tempFile);

					return result;
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
					return string.Empty;
				}
			}
		}

		public static bool IsMatch(string hashOneStr, string hashTwoStr)
		{
			try
			{
				if (string.IsNullOrEmpty(hashOneStr) || string.IsNullOrEmpty(hashTwoStr))
				{
					return false;
				}

				TlshHash hashOne = TlshHash.FromTlshStr(hashOneStr);
				TlshHash hashTwo = TlshHash.FromTlshStr(hashTwoStr);

				int diff = hashOne.TotalDiff(hashTwo, true);

				CMSLogger.Logger.DebugFormat("Tlsh got diff {0} between {1} and {2}", diff, hashOneStr, hashTwoStr);

				// A smaller difference means more similar content. With the default threshold of
				// 1, only hashes differing by at most one unit count as a match.
				return diff <= CMSConfigurationSettings.GetConfigInt("cms.tlsh.diff.threshold", 1);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return false;
			}
		}
	}
}

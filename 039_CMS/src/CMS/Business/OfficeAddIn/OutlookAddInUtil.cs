/*
 * Builds a lower-case identifier for an email. It uses the message ID when present, otherwise a
 * string combining sender, subject, timestamp ticks and a body hash code.
 */
using System;
using System.Security.Cryptography;

namespace CMS.Business.OfficeAddIn
{
	public class OutlookAddInUtil
	{
		public static string ToMonikor(string from, string subject, DateTime dateTime,
		    string body, string messageId)
		{
			string id = messageId;
			if (string.IsNullOrEmpty(id))
			{
				id = string.Format("a:{0}b:{1}:c{2}:d{3}:e{4}", from, subject,
				    dateTime.Ticks, body.GetHashCode(), messageId);
			}
			return id.ToLower();
		}
	}
}

/*
 * Wraps one internal mail record so a grid can ask for its cells by column caption. GetFieldValue
 * maps each caption to a value read from the record, its attached document or the user lookup, and
 * formats times as a local short date plus a short time. An unknown caption, or any exception,
 * yields an empty string; an exception is also logged with the caption and the record's ID and
 * name. The InternalEmailInfo property, GetInfo and SetInfo all read or replace the same single
 * info field.
 */
using System;
using CMS.Ui.Util;
using CMS.Ui.Images;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.Notification;
using CMS.Business.InternalEmail;
using CMS.Util;
using CMS.Business.Doc.Impl;

namespace CMS.Ui.Controls.InternalEmail
{
	public class InternalEmailInfoGridRow
	{
		public InternalEmailInfo InternalEmailInfo
		{
			get
			{
				return info;
			}
		}

		private InternalEmailInfo info = null;
		
		public InternalEmailInfoGridRow(InternalEmailInfo info)
		{
			this.info = info;
		}

		public InternalEmailInfo GetInfo()
		{
			return info;
		}

		public void SetInfo(InternalEmailInfo info)
		{
			this.info = info;
		}

		public Object GetFieldValue(string fieldName)
		{
			try
			{
				switch (fieldName)
				{
					case "Client":
						return info.FsIdName;

					case "Matter":
						return info.InfoIdName;

					case "Document Name":
						return info.Document.Name;

                    case "Owner":
                        // An owner of -1 is treated as no owner, so the cell is left blank and no
                        // user lookup is made.
                        if (info.Document.Owner == -1)
                            return string.Empty;
                        return BusinessAdapter.Instance.User.GetUserByID(info.Document.Owner).FriendlyName;
						
					case "Modified":
						return String.Format("{0} {1}", DateTimeUtil.ToLocalDt(info.Document.Modified).ToShortDateString(), DateTimeUtil.ToLocalDt(info.Document.Modified).ToShortTimeString());
                        
					case "Status":
						return DocumentStatusUtil.StatusName(info.Document.Status);

					case "Received":
						return String.Format("{0} {1}", DateTimeUtil.ToLocalDt(info.Day).ToShortDateString(), DateTimeUtil.ToLocalDt(info.Day).ToShortTimeString());

					case "Sent":
						return String.Format("{0} {1}", DateTimeUtil.ToLocalDt(info.Day).ToShortDateString(), DateTimeUtil.ToLocalDt(info.Day).ToShortTimeString());

					case "From":
                        IUserInfo fromUserInfo = BusinessAdapter.Instance.User.GetUserByID(info.FromId);
                        // When the user lookup returns null, the cell shows a placeholder text
                        // rather than a blank.
                        return (fromUserInfo != null) ? fromUserInfo.FriendlyName : "[User Not Found]";

					case "To":
                        IUserInfo toUserInfo = BusinessAdapter.Instance.User.GetUserByID(info.ToId);
                        return (toUserInfo != null) ? toUserInfo.FriendlyName : "[User Not Found]";

					case "Action":
						return info.Action;
				}
			}
			catch 
			{
				CMSLogger.Logger.Error(string.Format("Failed to load internal mail data: {0} for {1}-{2}", fieldName, info.ID, info.Name));
			}
			return string.Empty;
		}

		public override string ToString()
		{
			// Serves as the row's display text; with no record set it returns an empty string
			// instead of touching the document.
			return info == null ? string.Empty : info.Document.Name;
		}


	}
}

/*
 * Tree row that displays one dictation. Assigning Dictation stores it and redraws the row: the
 * icon by priority, the name as text, and sub-items for priority, length, creator, local creation
 * time and status. Two auto-complete columns are added when cms.dictation.autopopulate is on,
 * which is the default. The menu commands assign this property again after server calls, so each
 * assignment is a full refresh.
 */
using CMS.Ui.Forms.OldListView;
using System;
using CMS.Ui.Images;
using CMS.Business.Dictation;
using CMS.Business.Doc;
using CMS.Config;
using CMS.Business.Util;
using CMS.Ui.Util;

namespace CMS.Ui.Dictation.TreeListView
{
	/// <summary>
	/// Handles the display of DictationInfo
	/// </summary>
	public class DictationTreeListNode : BaseTreeListNode
	{
		/// <summary>
		/// handles Dictation Information
		/// </summary>
		public DictationInfo Dictation
		{
			get { return this.dictationInfo; }
			set
			{
				this.dictationInfo = value;

				this.ImageIndex = GetImageIndex(value);
				this.Text = dictationInfo.Name;

				this.SubItems[0].Text = dictationInfo.Priority.ToString();
				// Length is in seconds; for example, 125 is shown as 00:02:05.
				this.SubItems[1].Text = TimeSpan.FromSeconds(dictationInfo.Length).ToString();
				this.SubItems[2].Text = dictationInfo.Creator.FriendlyName;
				this.SubItems[3].Text = DateTimeUtil.ToLocalDt(dictationInfo.Created).ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.DateTimeCustom3));
				this.SubItems[4].Text = dictationInfo.Status.ToString();

				// Columns 5 and 6 are written only when this setting is on; when it is off, they
				// are not touched.
				if (CMSConfigurationSettings.GetConfigBoolean("cms.dictation.autopopulate", true))
				{
					this.SubItems[5].Text = dictationInfo.AutoCompleteReference;
					string docOrFolderName = string.Empty;
					// -1 marks that no document is linked; a document that cannot be found also
					// leaves the column empty.
					if (dictationInfo.AutoCompleteDocumentId != -1)
					{
						IDocumentInfo docInfo = BusinessAdapter.Instance.Document.GetDocument(dictationInfo.AutoCompleteDocumentId);
						if (docInfo != null)
						{
							docOrFolderName = docInfo.Name;
						}//end of if

					}//end of if
					this.SubItems[6].Text = docOrFolderName;//业务对象关联
				}//end of if
			}
		}

		DictationInfo dictationInfo = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dictationInfo"></param>
		public DictationTreeListNode(DictationInfo dictationInfo)
		{
			this.Dictation = dictationInfo;
			this.IsMultiSelectable = true;
		}

		/// <summary>
		/// High, Medium and Low priorities each get their own icon; any other priority value uses
		/// the plain dictation icon.
		/// </summary>
		int GetImageIndex(DictationInfo dictationInfo)
		{
			int index = CMSImageList.Instance.Dictation;

			if (dictationInfo.Priority == DictationPriority.High)
			{
				index = CMSImageList.Instance.DictationHigh;
			}
			else if (dictationInfo.Priority == DictationPriority.Medium)
			{
				index = CMSImageList.Instance.DictationMedium;
			}
			else if (dictationInfo.Priority == DictationPriority.Low)
			{
				index = CMSImageList.Instance.DictationLow;
			}
			else
			{
				index = CMSImageList.Instance.Dictation;
			}

			return index;
		}
	}
}

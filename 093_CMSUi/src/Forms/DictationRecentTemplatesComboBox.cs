using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.Configuration;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Security;


using CMS.Util;
using CMS.Config;
using CMS.Ui.Util;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// Combo of recently used documents, loaded from a preference file of document IDs and saved
    /// back to it. The first item is a blank entry with no document.
    /// </summary>
    public class DictationRecentTemplatesComboBox : ComboBox
    {
        #region Classes

		/// <summary>
		/// Shows the document's name in the list. A null document shows as blank.
		/// </summary>
		private class RecentDocumentComboItem
		{
			#region Properties

			public IDocumentInfo DocumentInfo { get; private set; }

			#endregion

			#region Ctor

			public RecentDocumentComboItem(IDocumentInfo docInfo)
			{
			    this.DocumentInfo = docInfo;
			}

			#endregion

			#region System.Object implementation

			public override string ToString()
			{
				return (this.DocumentInfo != null) ? this.DocumentInfo.Name : string.Empty;
			}

			#endregion
		}

		#endregion

		#region Fields

		private string _filePath = string.Empty;

		#endregion

		#region Ctor

		public DictationRecentTemplatesComboBox()
		{
            this.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.DropDownStyle = ComboBoxStyle.DropDownList;

            //
            // Add a blank item by default.
            //
            this.Items.Add(new RecentDocumentComboItem(null));
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns null when nothing is selected or when the blank entry is selected.
		/// </summary>
		public IDocumentInfo SelectedDocument
		{
			get 
            {
				if (this.SelectedItem == null)
				{
					return null;
				}

                return (this.SelectedItem as RecentDocumentComboItem).DocumentInfo;
			}
		}

		#endregion

		#region Methods

        /// <summary>
        /// If a document with the same ID is already listed, it is selected instead of being added
        /// again. New documents go at the end and become selected.
        /// </summary>
        public void AddDocument(IDocumentInfo documentInfo)
		{
			if (documentInfo == null)
			{
				throw new ArgumentNullException("documentInfo");
			}

			bool bFound = false;

			//
			// See if the document already exists.
			//
			foreach (RecentDocumentComboItem item in this.Items)
			{
				if (item.DocumentInfo == null)
				{
					continue;
				}

                if (item.DocumentInfo.ID != documentInfo.ID)
				{
					continue;
				}

				bFound = true;
				this.SelectedItem = item;
				break;
			}

			//
			// Add the item if it was not found.
			//
			if (!bFound)
			{
				this.SelectedIndex = this.Items.Add(new RecentDocumentComboItem(documentInfo));
			}
		}

		/// <summary>
		/// Setting this adds items without clearing the existing ones. An empty path adds nothing
		/// and selects the first item.
		/// </summary>
		public string PreferenceFile
		{
			get { return this._filePath; }

            set
            {
                var documentInfoList = new List<IDocumentInfo>();

                this._filePath = value;

                // Try resolving the item from the values in the file, but fallback to 
                // just getting the documents in the doc library if the file does not exist.
                if (!string.IsNullOrEmpty(this._filePath) && !FileSystemLayer.FileExists(this._filePath))
                {
                    // A missing file seeds the list from this configured library instead. If no
                    // library has that name, the setter returns without changing the selection.
                    string libraryName = CMSConfigurationSettings.GetConfigString("cms.dictation.autopopulate.library", "Templates");
                    var libraryList = DocumentLibraryUtil.Instance.Session.FindByName(libraryName);

                    if (libraryList.Count == 0)
                    {
						return;
                    }

                    documentInfoList = BusinessAdapter.Instance.Document.GetDocuments(new DocumentLibraryInfoDescriptor(libraryList[0]));
                }
                else if (!string.IsNullOrEmpty(this._filePath))
                {
                    // Read all the document IDs.
                    List<string> saveDocs = SimpleFileWriter.Read(this._filePath);
                    List<int> docIDs = new List<int>();

                    // Get all the documents whose IDs equal those we just read from the file.
                    foreach (string docID in saveDocs)
                    {
                        int ID = -1;
                        // Entries that are not whole numbers are skipped.
                        if (!int.TryParse(docID, out ID))
                        {
                            continue;
                        }

                        docIDs.Add(ID);
                    }

                    documentInfoList = BusinessAdapter.Instance.Document.GetDocuments(docIDs);
                }

                // Sort the documents and add them to the listbox.
                documentInfoList.Sort(new Comparison<IDocumentInfo>((x,y) => x.Name.CompareTo(y.Name)));
                // Only the documents loaded here are sorted. Documents added later by AddDocument
                // are appended after them.
                foreach (IDocumentInfo docInfo in documentInfoList)
                {
                    this.Items.Add(new RecentDocumentComboItem(docInfo));
                }

                // Set the combo to the first item, typically a blank item is the first one added.
                if (this.Items.Count > 0)
                {
                    this.SelectedItem = this.Items[0];
                }
            }
		}

		/// <summary>
		/// Writes the IDs in list order and skips the blank entry. Only the first 100 are written.
		/// </summary>
		public void SaveCurrent()
		{
			//
			// Nothing to save if the preference file is blank.
			//
			if (string.IsNullOrEmpty(this._filePath))
			{
				return;
			}

			// Document IDs to save, in the order they appear in the list.
			List<string> docIDs = new List<string>();

            // Loop through each item and process.
            foreach (RecentDocumentComboItem item in this.Items)
            {
                // Skip document info if it is null.
                if (item.DocumentInfo == null)
                {
                    continue;
                }

                docIDs.Add(item.DocumentInfo.ID.ToString());

                // Maximum of 100 recent documents.
                if (docIDs.Count == 100)
                {
                    break;
                }
            }

			//
			// Write all the documents to file.
			//
            SimpleFileWriter.Write(_filePath, docIDs, false);
		}

		#endregion
    }
}

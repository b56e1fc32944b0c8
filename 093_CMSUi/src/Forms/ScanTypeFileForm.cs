/*
 * Files a batch of scans and scan extracts against a case chosen by its reference. The caller sets
 * FileTypes before the form loads, because OnLoad fills the type list from it, and sets Documents
 * and ExtractDocuments before OK is pressed. OK stays disabled until the auto-suggest box reports
 * a match. On OK each item is filed through the selected IScanFileType, or, when no type is
 * selected, as a plain document in a configured default folder. A failure on one item is logged
 * and that item is skipped, and FiledDocuments then lists the items that succeeded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc.Impl;
using CMS.Business.Doc.Transfer;
using CMS.Business.Domain;
using CMS.Business.Scanning;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Controls.Dialog;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Scanning;

namespace CMS.Ui.Forms
{
	public class ScanTypeFileForm : CMSTitleForm
	{
		private System.Windows.Forms.Label _refLabel;
		private DDAutoSuggestTextBox _refAutoTextBox;
		private System.Windows.Forms.ComboBox _fileTypeComboBox;
		private System.Windows.Forms.Label _typeLabel;

		/// <summary>
		/// Stays null unless FileTypes is set; the type list is then empty and every item goes to
		/// the default folder.
		/// </summary>
		private List<IScanFileType> _scanTypes = null;
		private List<ScanInfo> _documents = new List<ScanInfo>();
		private List<ScanExtract> _extractDocuments = new List<ScanExtract>();
		/// <summary>
		/// Receives each ScanInfo or ScanExtract that filed without an exception, and is read back
		/// through FiledDocuments after the dialog closes.
		/// </summary>
		private List<object> _filedDocuments = new List<object>();

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ScanTypeFileForm()
		{
			InitializeComponent();
		}
		public List<IScanFileType> FileTypes
		{
			set { _scanTypes = value; }
		}
		public List<ScanInfo> Documents
		{
			set { _documents = value; }
		}
		public List<ScanExtract> ExtractDocuments
		{
			set { _extractDocuments = value; }
		}
		public List<object> FiledDocuments
		{
			get { return _filedDocuments; }
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.Text = DomainManager.Instance.Domain;
			this.buttonControl.SetButton2("OK");
			// Stays disabled until HandleMatchedEvent reports a matched case reference.
			this.buttonControl.GetButton2().Enabled = false;
			this.buttonControl.SetButton3("Cancel");
			// Escape then clicks the Cancel button.
			CancelButton = buttonControl.GetButton3();
			titlePanel.Title = "File as Document Type";
			titlePanel.Description = "Quickly file a scanned document as a particular type. Enter the " + DomainManager.Instance.CaseSingular + " reference and select the type of document (if relevant).";
			buttonControl.SetButton2ClickHandler(new EventHandler(this.HandleAcceptButtonClick));
			buttonControl.SetButton3ClickHandler(new EventHandler(this.HandleCancelButtonClick));
			
			if (_scanTypes != null)
			{
				foreach (IScanFileType scanType in _scanTypes)
				{
					this._fileTypeComboBox.Items.Add(scanType);
				}
			}
			
			// Suggestions come from the reference attribute of case entities.
			this._refAutoTextBox.ModelId = KnownDataDrivenEntities.CASE;
			this._refAutoTextBox.AttributeId = "reference";
			this._refAutoTextBox.MatchedEvent += new EventHandler(this.HandleMatchedEvent);
		}

		private void HandleMatchedEvent(object sender, EventArgs e)
		{
			MatchedEventArgs m = e as MatchedEventArgs;
			// Ignores events that do not carry MatchedEventArgs and leaves the button state as it
			// is.
			if (m == null) return;
			this.buttonControl.GetButton2().Enabled = m.Matched;
		}

		private void HandleAcceptButtonClick(object sender, EventArgs e)
		{
			// Resolves the case from the box text as it stands when OK is clicked.
			ICaseInfoDescriptor caseInfo = DDCaseMgmtSession.Session.GetCaseByReference(this._refAutoTextBox.Text);
			if (caseInfo == null)
			{
				// When the lookup fails, this only logs; the dialog stays open and nothing is
				// filed.
				CMSLogger.Logger.Error(string.Format("Failed to lookup case for ref '{0}'", this._refAutoTextBox.Text));
			}
			else
			{
				foreach (ScanInfo scan in _documents)
				{
					try
					{
						// With no type selected, fileType is null and the scan goes into the
						// default folder.
						IScanFileType fileType = this._fileTypeComboBox.SelectedItem as IScanFileType;
						if (fileType == null)
						{
							string defaultFolder = CMSConfigurationSettings.GetConfigString("cms.scan.typefiling.default.folder", "Documents");
							IFolderPath fp = DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(caseInfo.ID, -1, defaultFolder, true);

							// Builds the document record: named after the scan, tied to the case's
							// client and ID, placed in the leaf of the folder path, with Created
							// and Modified set to the same UTC time.
							IDocumentInfo document = new DocumentInfo(null, true);
							document.Name = scan.Name;
							document.FSID = caseInfo.ClientId;
							document.InfoID = caseInfo.ID;
							document.FolderID = fp.LeafFolder.ID;
							document.Created = DateTimeUtil.CurrentUtcTime;
							document.Modified = document.Created;

							ScanMgmtSession sh = SessionResolver.Resolve(typeof(ScanMgmtSession), "ScanMgmtSession") as ScanMgmtSession;
							// Passed by ref, so the session may assign a different document back
							// to the variable.
							sh.ImportScanAsDocument(scan, ref document);
						}
						else
						{
							fileType.FileDocument(caseInfo.ClientId, caseInfo.ID, scan, scan.Name);
						}
						// Reached only when filing did not throw; when an item fails, it is logged
						// and the loop goes on to the next one.
						_filedDocuments.Add(scan);
					}
					catch (Exception ex)
					{
						CMSLogger.Logger.Error(ex);
					}
				}
				foreach (ScanExtract scanExtract in _extractDocuments)
				{
					try
					{
						IScanFileType fileType = this._fileTypeComboBox.SelectedItem as IScanFileType;
						if (fileType == null)
						{
							string defaultFolder = CMSConfigurationSettings.GetConfigString("cms.scan.typefiling.default.folder", "Documents");
							IFolderPath fp = DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(caseInfo.ID, -1, defaultFolder, true);

							IDocumentInfo document = new DocumentInfo(null, true);
							// The name comes from the extract's file name, passed through
							// GetValidDocumentName.
							document.Name = DocumentHelper.GetValidDocumentName(FileSystemLayer.GetFileName(scanExtract.Extract));
							document.FSID = caseInfo.ClientId;
							document.InfoID = caseInfo.ID;
							document.FolderID = fp.LeafFolder.ID;
							document.Created = DateTimeUtil.CurrentUtcTime;
							document.Modified = document.Created;

                            FileTransferClient ftc = new FileTransferClient();
                            // Uploads the extract file first, and Import then takes the transfer
                            // context rather than a path.
                            IFileTransferContext ftcontext = ftc.Upload(scanExtract.Extract, null);

							DocumentMgmtSessionSingleton.MasterSession.Import(ref document, ftcontext, "Imported as Scan extract", true);

						}
						else
						{
							// The named type files the extract from its path, using the bare file
							// name as the document name.
							fileType.FileDocument(caseInfo.ClientId, caseInfo.ID, scanExtract.Extract, FileSystemLayer.GetFileName(scanExtract.Extract));
						}
						_filedDocuments.Add(scanExtract);
					}
					catch (Exception ex)
					{
						CMSLogger.Logger.Error(ex);
					}
				}
				// Returns OK whenever the case was found, even if some or all items failed;
				// FiledDocuments holds only the successes.
				DialogResult = DialogResult.OK;
				Close();
			}
		}
		private void HandleCancelButtonClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._refLabel = new System.Windows.Forms.Label();
			this._refAutoTextBox = new CMS.Ui.Forms.Doc.DDAutoSuggestTextBox();
			this._fileTypeComboBox = new System.Windows.Forms.ComboBox();
			this._typeLabel = new System.Windows.Forms.Label();
			this.dialogPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// titlePanel
			// 
			titlePanel.Size = new System.Drawing.Size(538, 72);
			// 
			// buttonControl
			// 
			buttonControl.Location = new System.Drawing.Point(0, 107);
            buttonControl.Size = new System.Drawing.Size(538, 55);
			// 
			// dialogPanel
			// 
			dialogPanel.Controls.Add(_fileTypeComboBox);
			dialogPanel.Controls.Add(_refAutoTextBox);
			dialogPanel.Controls.Add(_typeLabel);
			dialogPanel.Controls.Add(this._refLabel);
			dialogPanel.Size = new System.Drawing.Size(538, 35);
			// 
			// _refLabel
			// 
			this._refLabel.AutoSize = true;
			this._refLabel.Location = new System.Drawing.Point(12, 9);
			this._refLabel.Name = "_refLabel";
			this._refLabel.Size = new System.Drawing.Size(57, 13);
			this._refLabel.TabIndex = 0;
			this._refLabel.Text = "Reference";
			// 
			// _refAutoTextBox
			// 
			this._refAutoTextBox.Location = new System.Drawing.Point(75, 6);
			this._refAutoTextBox.Name = "textBox1";
			this._refAutoTextBox.Size = new System.Drawing.Size(187, 20);
			this._refAutoTextBox.TabIndex = 1;
			// 
			// _fileTypeComboBox
			// 
			this._fileTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._fileTypeComboBox.FormattingEnabled = true;
			this._fileTypeComboBox.Location = new System.Drawing.Point(328, 6);
			this._fileTypeComboBox.Name = "_fileTypeComboBox";
			this._fileTypeComboBox.Size = new System.Drawing.Size(200, 21);
			this._fileTypeComboBox.TabIndex = 2;
			// 
			// _typeLabel
			// 
			this._typeLabel.AutoSize = true;
			this._typeLabel.Location = new System.Drawing.Point(291, 9);
			this._typeLabel.Name = "_typeLabel";
			this._typeLabel.Size = new System.Drawing.Size(31, 13);
			this._typeLabel.TabIndex = 0;
			this._typeLabel.Text = "Type";
			// 
			// ScanTypeFileForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(538, 162);
			this.Name = "ScanTypeFileForm";
			this.Text = "ScanTypeFileForm";
			this.dialogPanel.ResumeLayout(false);
			this.dialogPanel.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}

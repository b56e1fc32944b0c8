/*
 * Lets the user order documents and name the PDF they are merged into, then builds it on a
 * thread-pool thread behind a modal progress window. Callers fill the list through Documents and,
 * once the form closes, read PdfDocument for the temp file path. OnMergeClicked passes the list
 * order, the typed name and the window to _Merge, which reports through IProgressCallback and
 * stores the path in filename.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Util;
using CMS.Ui.Util;
using CMS.Ui.Preference;
using CMS.Business.Brief;
using CMS.Ui.Doc.Controller;
using CMS.Business.Doc.Folder;
using CMS.Business.Booklet;
using System.Collections.Generic;
using CMS.Business.Doc;

namespace CMS.Ui.Forms.Document.Forms
{
    public class MergePdfDocumentForm : CMSPreferenceForm
	{
		#region Properties

		public bool Save
		{
			get { return this.saveCheckBox.Checked; }
		}

		public bool SaveEnabled
		{
			get { return savePanel.Visible; }
			set { savePanel.Visible = value; }
		}

		/// <summary>
		/// Each item's Tag holds its IDocumentInfo, which OnMergeClicked reads back.
		/// </summary>
		public List<IDocumentInfo> Documents
		{
			set
			{
				this.listView.Items.Clear();
				
				foreach( IDocumentInfo info in value )
				{
					ListViewItem item = new ListViewItem(info.Name, CMS.Ui.Doc.Images.DocumentImageUtil.GetImageIndex(info));
					
					item.Tag = info;
					this.listView.Items.Add(item);
				}
				
				if( this.listView.Items.Count > 0 )
				{
					this.listView.Text = this.listView.Items[0].Text;
				}
			}
		}

		public string PdfDocument
		{
			get { return this.filename; }
		}

		#endregion

		#region Fields

		/// <summary>
		/// Its row order, which the user can change by dragging, is the merge order; Sorting None
		/// in the constructor keeps it.
		/// </summary>
		private DragAndDropRowReorderListView listView = null;
		
		/// <summary>
		/// Set by _Merge just before builder.Save, so it stays empty if no merge reached that
		/// point.
		/// </summary>
		private string filename = string.Empty;

		#endregion
		#region UI Controls
		private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Panel fillPanel;
        private System.Windows.Forms.Panel textPanel;
        private System.Windows.Forms.TextBox filenameText;
        private System.Windows.Forms.Label filenameLabel;
        private System.Windows.Forms.Panel savePanel;
        private System.Windows.Forms.CheckBox saveCheckBox;

        private System.ComponentModel.IContainer components = null;
		#endregion

		#region Constructor
		
		public MergePdfDocumentForm()
		{
			this.InitializeComponent();
			
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.AcceptButton    = this.acceptButton;
			this.CancelButton    = this.cancelButton;
			
			// Added after InitializeComponent because fillPanel must already exist.
			this.listView = new DragAndDropRowReorderListView();
			this.listView.Sorting = SortOrder.None;
			this.listView.Dock    = DockStyle.Fill;
			this.fillPanel.Controls.Add(this.listView);
		}
		#endregion

		#region Methods

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad (e);

			this.filenameText.Select();
			
			// The designer title "{0} - Merge Pdf" gets the current domain in place of {0}.
			this.Text = string.Format(this.Text, CMS.Business.Domain.DomainManager.Instance.Domain);
			// Saved under the same fixed key in OnClosed.
			base.LoadPreferences("MergeForm");
		}
		
		protected override void OnClosed(System.EventArgs e)
		{
			base.OnClosed (e);
			base.SavePreferences("MergeForm");
		}
		
		private void OnFilenameTextChanged(object sender, System.EventArgs e)
		{
			// Merge starts disabled and is enabled only while the sanitized name is not blank, so
			// a name of only spaces keeps it off.
			this.acceptButton.Enabled = !string.IsNullOrWhiteSpace(DocumentHelper.GetValidDocumentName(this.filenameText.Text));
		}
		
		private void OnMergeClicked(object sender, System.EventArgs e)
		{
			ProgressWindow window = new ProgressWindow();
			
			window.Text = "Merging";

			List<IDocumentInfo> infos = new List<IDocumentInfo>();

			foreach( ListViewItem item in this.listView.Items )
			{
				IDocumentInfo info = item.Tag as IDocumentInfo;
				
				if( info == null )
					continue;

				infos.Add(info);
			}
			
			if( infos.Count > 0 )
			{
				// _Merge unpacks the object array by index, so the order of window, raw name and
				// list must match; ShowDialog blocks here while the worker runs.
				System.Threading.ThreadPool.QueueUserWorkItem(_Merge, new object[] { window, this.filenameText.Text, infos });

				window.ShowDialog();
			}

			// Also reached when no item was listed and nothing was merged; PdfDocument is then
			// empty.
			this.DialogResult = DialogResult.OK;
			
			this.Close();
		}
		
		private void _Merge(object threadState)
		{
			IProgressCallback callback = (threadState as object[])[0] as IProgressCallback;
			string            filename = (threadState as object[])[1] as string;
			
			List<IDocumentInfo> files = (threadState as object[])[2] as List<IDocumentInfo>;
			
			PdfBundleBuilder builder = new PdfBundleBuilder();
			
			BookletConfig config = new BookletConfig();
			
			config.Appendix                = false;
			config.Introduction            = false;
			config.RetainDocumentBookmarks = false;
			config.SaveBriefToArchive      = false;
			config.ShowDocumentsInBookMark = false;
			config.TableOfContents         = false;
			config.UseSectionNumbering     = false;
			config.PageNumbers             = false;
			
			builder.Config = config;
			
			// One step per document plus one for the save: 3 documents give range 0 to 4, with
			// steps 0 to 2 for documents and 3 for the save.
			callback.Begin(0, files.Count + 1);

			Dictionary<string, string> indexNtags = new Dictionary<string, string>();
			
			int index = 0;

			foreach( IDocumentInfo info in files )
			{
				callback.SetText(string.Format("Adding '{0}'", info.Name));
				// Stepping comes before the abort check, so an abort stops before this document is
				// downloaded.
				callback.StepTo(index++);
				
				if( callback.IsAborting )
				{
					callback.End();

					return;
				}
				
				IBookletContent content = new BookletContentImpl(BookletContentType.Document);

				// A failed download or add logs, ends the progress and returns without saving any
				// PDF.
				try
				{
					content.ID = content.DocId = info.ID;

					builder.AddDocument(content, info, DocumentController.DownloadDocument(info, null));
				}
				catch( Exception exc )
				{
					CMSLogger.Logger.Error(exc);

					callback.End();

					return;
				}
			}

			try
			{
				// A new GUID folder under the temp path keeps this file apart from earlier merges
				// with the same name.
				string temp = FileSystemLayer.GetTempPath(Guid.NewGuid().ToString());

				filename = FileSystemLayer.CombinePaths(temp, DocumentHelper.GetValidDocumentName(filename) + ".pdf");
				
				FileSystemLayer.DeleteIfExists(filename);

				this.filename = filename;
				
				callback.SetText(string.Format("Merging '{0}'", FileSystemLayer.GetFileName(filename)));
				callback.StepTo(index++);

				builder.Save(filename);

				CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + filename + "'");

				}
			catch( Exception exc )
			{
				CMSLogger.Logger.Error(exc);

				MessageBox.Show(string.Format("The file '{0}.pdf' already exists, and cannot be overwritten.", DocumentHelper.GetValidDocumentName(this.filenameText.Text)), CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				
			}
			// Reached after success or a caught failure; the earlier returns call End themselves.
			callback.End();
		}
		
		private void OnCancelClicked(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			
			this.Close();
		}
		#endregion

		#region Disposal
		protected override void Dispose (bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.bottomPanel = new System.Windows.Forms.Panel();
			this.acceptButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.topPanel = new System.Windows.Forms.Panel();
			this.textPanel = new System.Windows.Forms.Panel();
			this.filenameText = new System.Windows.Forms.TextBox();
			this.filenameLabel = new System.Windows.Forms.Label();
			this.savePanel = new System.Windows.Forms.Panel();
			this.saveCheckBox = new System.Windows.Forms.CheckBox();
			this.fillPanel = new System.Windows.Forms.Panel();
			this.bottomPanel.SuspendLayout();
			this.topPanel.SuspendLayout();
			this.textPanel.SuspendLayout();
			this.savePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// bottomPanel
			// 
			this.bottomPanel.Controls.Add(this.acceptButton);
			this.bottomPanel.Controls.Add(this.cancelButton);
			this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomPanel.Location = new System.Drawing.Point(0, 434);
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.Size = new System.Drawing.Size(568, 39);
			this.bottomPanel.TabIndex = 1;
			// 
			// acceptButton
			// 
			this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.acceptButton.Enabled = false;
			this.acceptButton.Location = new System.Drawing.Point(400, 3);
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Size = new System.Drawing.Size(75, 23);
			this.acceptButton.TabIndex = 0;
			this.acceptButton.Text = "Merge";
			this.acceptButton.UseVisualStyleBackColor = true;
			this.acceptButton.Click += new System.EventHandler(this.OnMergeClicked);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.Location = new System.Drawing.Point(481, 3);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
			// 
			// topPanel
			// 
			this.topPanel.Controls.Add(this.textPanel);
			this.topPanel.Controls.Add(this.savePanel);
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(0, 0);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(568, 45);
			this.topPanel.TabIndex = 0;
			// 
			// textPanel
			// 
			this.textPanel.Controls.Add(this.filenameText);
			this.textPanel.Controls.Add(this.filenameLabel);
			this.textPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textPanel.Location = new System.Drawing.Point(0, 0);
			this.textPanel.Name = "textPanel";
			this.textPanel.Size = new System.Drawing.Size(513, 45);
			this.textPanel.TabIndex = 0;
			// 
			// filenameText
			// 
			this.filenameText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.filenameText.Location = new System.Drawing.Point(102, 13);
			this.filenameText.Name = "filenameText";
			this.filenameText.Size = new System.Drawing.Size(402, 20);
			this.filenameText.TabIndex = 0;
			this.filenameText.TextChanged += new System.EventHandler(this.OnFilenameTextChanged);
			// 
			// filenameLabel
			// 
			this.filenameLabel.Location = new System.Drawing.Point(3, 10);
			this.filenameLabel.Name = "filenameLabel";
			this.filenameLabel.Size = new System.Drawing.Size(93, 23);
			this.filenameLabel.TabIndex = 2;
			this.filenameLabel.Text = "Document Name:";
			this.filenameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// savePanel
			// 
			this.savePanel.Controls.Add(this.saveCheckBox);
			this.savePanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.savePanel.Location = new System.Drawing.Point(513, 0);
			this.savePanel.Name = "savePanel";
			this.savePanel.Size = new System.Drawing.Size(55, 45);
			this.savePanel.TabIndex = 1;
			// 
			// saveCheckBox
			// 
			this.saveCheckBox.Location = new System.Drawing.Point(0, 12);
			this.saveCheckBox.Name = "saveCheckBox";
			this.saveCheckBox.Size = new System.Drawing.Size(52, 20);
			this.saveCheckBox.TabIndex = 0;
			this.saveCheckBox.Text = "Save";
			this.saveCheckBox.UseVisualStyleBackColor = true;
			// 
			// fillPanel
			// 
			this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fillPanel.Location = new System.Drawing.Point(0, 45);
			this.fillPanel.Name = "fillPanel";
			this.fillPanel.Size = new System.Drawing.Size(568, 389);
			this.fillPanel.TabIndex = 0;
			// 
			// MergePdfDocumentForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(568, 473);
			this.Controls.Add(this.fillPanel);
			this.Controls.Add(this.topPanel);
			this.Controls.Add(this.bottomPanel);
			this.Name = "MergePdfDocumentForm";
			this.Text = "{0} - Merge Pdf";
			this.bottomPanel.ResumeLayout(false);
			this.topPanel.ResumeLayout(false);
			this.textPanel.ResumeLayout(false);
			this.textPanel.PerformLayout();
			this.savePanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		
	}
}

/*
 * Lets the user name one document split from a scan while previewing its pages as thumbnails and
 * as a large picture. Before showing it, the caller sets PagePreview with page file paths and may
 * pass the list of already split documents and CurrentDocs for duplicate checks. Name suggestions
 * come from a ';'-separated list stored under one data source key, which users in the
 * Administrator role can edit through the Edit button. OK is accepted only for a non-empty name
 * that matches no current or already split document. The Keep Barcode Page choice is loaded on
 * open and saved on close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using CMS.Ui.Forms;
using CMS.Business.Localisation;
using CMS.Ui.Util;
using CMS.Ui.Preference;
using CMS.Business.Domain;

using CMS.Archive;

using CMS.Ui.DataDriven.Render;

namespace CMS.Ui.Scanning.Wizard
{
	/// <summary>
	/// Summary description for SplitDocumentNameSelectorDialog.
	/// </summary>
	public class SplitDocumentNameSelectorDialog : Form
	{
		private System.Windows.Forms.Label documentNameLabel;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Panel topPanel;
		private System.Windows.Forms.Panel bottomPanel;
		private System.Windows.Forms.Panel centrePanel;
		private System.Windows.Forms.Panel barcodePanel;
		private System.Windows.Forms.GroupBox pagePreviewGroupBox;
		private System.Windows.Forms.Panel picturePanel;
		private System.Windows.Forms.PictureBox previewPicture;
		private System.Windows.Forms.Splitter splitter;
		private CMSPreferenceCheckBox keepBarcodePageCheck;
		private ComboBoxEdit documentNameTxt;
		private System.Windows.Forms.GroupBox thumbnailGroupBox;
		private CMS.Ui.Forms.ThumbnailView thumbnailView;

		/// <summary>
		/// Characters joined into one string and placed inside the regex mask "[^...]*" in
		/// InitializeComponent, so the name box accepts only text containing none of them.
		/// </summary>
		private string disallow = String.Join("", ArchiveConstants.DISSALLOW);

		private Button editButton = null;
		/// <summary>
		/// Key under which the ';'-separated list of suggested names is read and stored through
		/// ComboBoxDataSourceUtil.
		/// </summary>
		private string dataSourceKey = "scan.split.names";
		/// <summary>
		/// holds the pages of the document split.
		/// </summary>
		private ArrayList pages = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Show the barcode dialog or not
		/// </summary>
		public bool BarcodeOptions
		{
			get
			{
				// Hidden by default in CustomInitializeComponent; PagePreview uses it to decide
				// whether the first page is a barcode page to drop.
				return this.barcodePanel.Visible;
			}
			set
			{
				this.barcodePanel.Visible = value;
			}
		}

		/// <summary>
		/// Name of the Document
		/// </summary>
		public string DocumentName
		{
			get { return this.documentNameTxt.Text.Trim(); }
			set { this.documentNameTxt.Text = value.Trim(); }
		}

		/// <summary>
		/// Generates a list of pages for preview
		/// based on the value of the keepBarcodePageChecked.
		/// </summary>
		public ArrayList PagePreview
		{
			get 
			{
				// no barcode
				if (! this.BarcodeOptions || this.keepBarcodePageCheck.Checked)
				{
					// When no barcode options are shown or the barcode page is kept, the stored
					// list itself is returned rather than a copy.
					return this.pages;
				}
				else
				{
					// Otherwise a new list drops index 0: pages [p0, p1, p2] give [p1, p2].
					ArrayList previewPages = new ArrayList();

					for (int index = 1; index < this.pages.Count; index++)
					{
						previewPages.Add(this.pages[index]);
					}

					return previewPages;
				}
			}
			set
			{
				// Null or empty input is ignored and leaves any earlier pages in place.
				if ((value == null)||(value.Count == 0))
				{
					return;
				}

				this.pages = value;

				// The first page is shown large and all pages are loaded into the thumbnail view.
				this.PreviewPage(value[0] as string);
				this.PreviewScan(value);
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public SplitDocumentNameSelectorDialog()
		{
			//
			// Required for Designer support
			//
			InitializeComponent();
			CustomInitializeComponent();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="innerListView"></param>
		public SplitDocumentNameSelectorDialog(ListView innerListView):this()
		{
			// Rows of this list are checked for duplicate names in okBtn_Click, where every row is
			// cast to SplitDocumentListViewItem.
			this.innerListView = innerListView;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// The preview image is disposed here because PreviewPage creates it with
				// Image.FromFile, which keeps the file open.
				if (this.previewPicture.Image != null)
				{
					this.previewPicture.Image.Dispose();
				}

				if (this.thumbnailView != null)
				{
					this.thumbnailView.ClearThumbnails();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplitDocumentNameSelectorDialog));
			this.documentNameLabel = new System.Windows.Forms.Label();
			this.okBtn = new System.Windows.Forms.Button();
			this.documentNameTxt = new ComboBoxEdit();
			this.thumbnailGroupBox = new System.Windows.Forms.GroupBox();
			this.thumbnailView = new CMS.Ui.Forms.ThumbnailView();
			this.cancelButton = new System.Windows.Forms.Button();
			this.topPanel = new System.Windows.Forms.Panel();
			this.bottomPanel = new System.Windows.Forms.Panel();
			this.centrePanel = new System.Windows.Forms.Panel();
			this.pagePreviewGroupBox = new System.Windows.Forms.GroupBox();
			this.picturePanel = new System.Windows.Forms.Panel();
			this.previewPicture = new System.Windows.Forms.PictureBox();
			this.splitter = new System.Windows.Forms.Splitter();
			this.barcodePanel = new System.Windows.Forms.Panel();
			this.keepBarcodePageCheck = new CMS.Ui.Preference.CMSPreferenceCheckBox();
			this.thumbnailGroupBox.SuspendLayout();
			this.topPanel.SuspendLayout();
			this.bottomPanel.SuspendLayout();
			this.centrePanel.SuspendLayout();
			this.pagePreviewGroupBox.SuspendLayout();
			this.picturePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.previewPicture)).BeginInit();
			this.barcodePanel.SuspendLayout();
			this.SuspendLayout();

			//documentNameLabel
			this.documentNameLabel.Location = new System.Drawing.Point(8, 8);
			this.documentNameLabel.Name = "documentNameLabel";
			this.documentNameLabel.Size = new System.Drawing.Size(90, 20);
			this.documentNameLabel.TabIndex = 3;
			this.documentNameLabel.Text = "Document Name";
			this.documentNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// okBtn
			this.okBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okBtn.Location = new System.Drawing.Point(360, 11);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 21);
			this.okBtn.TabIndex = 2;
			this.okBtn.Text = "&OK";
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);

			// documentNameTxt
			this.documentNameTxt.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
			this.documentNameTxt.Location = new System.Drawing.Point(106, 8);
			this.documentNameTxt.Name = "documentNameTxt";
			this.documentNameTxt.Size = new System.Drawing.Size(350, 20);
			this.documentNameTxt.TabIndex = 1;
			this.documentNameTxt.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			this.documentNameTxt.Properties.Mask.EditMask = string.Format("[^{0}]*", this.disallow);
			this.documentNameTxt.Properties.MaxLength = 145;

			// thumbnailGroupBox;
			this.thumbnailGroupBox.Controls.Add(this.thumbnailView);
			this.thumbnailGroupBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.thumbnailGroupBox.ForeColor = System.Drawing.SystemColors.Desktop;
			this.thumbnailGroupBox.Location = new System.Drawing.Point(0, 0);
			this.thumbnailGroupBox.Name = "thumbnailGroupBox";
			this.thumbnailGroupBox.Size = new System.Drawing.Size(256, 425);
			this.thumbnailGroupBox.TabIndex = 5;
			this.thumbnailGroupBox.TabStop = false;
			this.thumbnailGroupBox.Text = "Thumbnails";
			
			// thumbnailView
			this.thumbnailView.AllowDrop = true;
			this.thumbnailView.BackColor = System.Drawing.SystemColors.Control;
			this.thumbnailView.CanLoad = false;
			this.thumbnailView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.thumbnailView.FolderName = "";
			this.thumbnailView.ImageFilenames = null;
			this.thumbnailView.Location = new System.Drawing.Point(3, 16);
			this.thumbnailView.MultiSelect = false;
			this.thumbnailView.Name = "thumbnailView";
			this.thumbnailView.Size = new System.Drawing.Size(150, 406);
			this.thumbnailView.TabIndex = 0;
			this.thumbnailView.ThumbBorderColor = System.Drawing.Color.Wheat;
			this.thumbnailView.UseCompatibleStateImageBehavior = false;

			// cancelButton
			this.cancelButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(446, 11);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 21);
			this.cancelButton.TabIndex = 6;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);

			// topPanel
			this.topPanel.Controls.Add(this.documentNameTxt);
			this.topPanel.Controls.Add(this.documentNameLabel);
			this.topPanel.Dock = DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(0, 0);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(533, 30);
			this.topPanel.TabIndex = 7;

			// bottomPanel;
			this.bottomPanel.Controls.Add(this.cancelButton);
			this.bottomPanel.Controls.Add(this.okBtn);
			this.bottomPanel.Dock = DockStyle.Bottom;
			this.bottomPanel.Location = new System.Drawing.Point(0, 482);
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.Size = new System.Drawing.Size(533, 44);
			this.bottomPanel.TabIndex = 8;

			// centrePanel;
			this.centrePanel.Controls.Add(this.pagePreviewGroupBox);
			this.centrePanel.Controls.Add(this.splitter);
			this.centrePanel.Controls.Add(this.thumbnailGroupBox);
			this.centrePanel.Dock = DockStyle.Fill;
			this.centrePanel.Location = new System.Drawing.Point(0, 57);
			this.centrePanel.Name = "centrePanel";
			this.centrePanel.Size = new System.Drawing.Size(633, 425);
			this.centrePanel.TabIndex = 9;
			
			// pagePreivewGroupBox
			this.pagePreviewGroupBox.Controls.Add(this.picturePanel);
			this.pagePreviewGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pagePreviewGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.pagePreviewGroupBox.ForeColor = System.Drawing.SystemColors.Desktop;
			this.pagePreviewGroupBox.Location = new System.Drawing.Point(159, 0);
			this.pagePreviewGroupBox.Name = "pagePreviewGroupBox";
			this.pagePreviewGroupBox.Size = new System.Drawing.Size(374, 425);
			this.pagePreviewGroupBox.TabIndex = 7;
			this.pagePreviewGroupBox.TabStop = false;
			this.pagePreviewGroupBox.Text = "Page Preview";
			
			// picturePanel
			this.picturePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picturePanel.Controls.Add(this.previewPicture);
			this.picturePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.picturePanel.Location = new System.Drawing.Point(3, 16);
			this.picturePanel.Name = "picturePanel";
			this.picturePanel.Size = new System.Drawing.Size(368, 406);
			this.picturePanel.TabIndex = 0;
			
			// previewPicture
			this.previewPicture.Dock = System.Windows.Forms.DockStyle.Fill;
			this.previewPicture.Location = new System.Drawing.Point(0, 0);
			this.previewPicture.Name = "previewPicture";
			this.previewPicture.Size = new System.Drawing.Size(366, 404);
			this.previewPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.previewPicture.TabIndex = 0;
			this.previewPicture.TabStop = false;
			
			// splitter
			this.splitter.Location = new System.Drawing.Point(156, 0);
			this.splitter.Name = "splitter";
			this.splitter.Size = new System.Drawing.Size(3, 425);
			this.splitter.TabIndex = 6;
			this.splitter.TabStop = false;

			// barcodePanel
			this.barcodePanel.Controls.Add(this.keepBarcodePageCheck);
			this.barcodePanel.Dock = DockStyle.Top;
			this.barcodePanel.Location = new System.Drawing.Point(0, 30);
			this.barcodePanel.Name = "barcodePanel";
			this.barcodePanel.Size = new System.Drawing.Size(533, 27);
			this.barcodePanel.TabIndex = 7;

			// keepBarcodePageCheck
			this.keepBarcodePageCheck.Location = new System.Drawing.Point(7, 6);
			this.keepBarcodePageCheck.Name = "keepBarcodePageCheck";
			this.keepBarcodePageCheck.Size = new System.Drawing.Size(141, 17);
			this.keepBarcodePageCheck.TabIndex = 0;
			this.keepBarcodePageCheck.Text = "Keep Barcode Page";

			// SplitDocumentNameSelectorDialog
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(633, 526);
			this.Controls.Add(this.centrePanel);
			this.Controls.Add(this.bottomPanel);
			this.Controls.Add(this.barcodePanel);
			this.Controls.Add(this.topPanel);
			this.Icon = CMS.Ui.Forms.Properties.Resources.App;
			this.Name = "SplitDocumentNameSelectorDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "{0} - Scan Split Document Name";
			this.thumbnailGroupBox.ResumeLayout(false);
			this.topPanel.ResumeLayout(false);
			this.topPanel.PerformLayout();
			this.bottomPanel.ResumeLayout(false);
			this.centrePanel.ResumeLayout(false);
			this.pagePreviewGroupBox.ResumeLayout(false);
			this.picturePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.previewPicture)).EndInit();
			this.barcodePanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Adds the Edit button, fills the domain into the title, hides the barcode panel, hooks
		/// thumbnail selection and loads the name suggestions, skipping duplicate entries.
		/// </summary>
		private void CustomInitializeComponent()
		{
			this.AcceptButton = this.okBtn;

			this.editButton = new Button();
			this.editButton.Text = "Edit";
			this.editButton.Size = new Size(40, 20);
			this.editButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.editButton.Location = new Point(this.documentNameTxt.Location.X + this.documentNameTxt.Width + 5, 8);
			this.editButton.Visible = Ui.Util.Authentication.Instance.LoggedOnUser.HasRole("Administrator"); 
			this.editButton.Click += new EventHandler(OnDocumentNameEditClick);

			this.topPanel.Controls.Add(this.editButton);

			this.Text = String.Format(this.Text,  DomainManager.Instance.Domain);
			this.BarcodeOptions = false;
			
			this.thumbnailView.SelectedIndexChanged += new EventHandler(this.OnThumbnailChange);

			ComboBoxDataSourceUtil.Instance.Get(this.dataSourceKey);
			
			// documentNameTxt
			string preValue = this.documentNameTxt.Text;
			this.documentNameTxt.Properties.Items.Clear();
			string elements = ComboBoxDataSourceUtil.Instance.Get(this.dataSourceKey);
			if (elements != null)
			{
				foreach(string value in elements.Split(';'))
				{
					if (!this.documentNameTxt.Properties.Items.Contains(value))
					{
						this.documentNameTxt.Properties.Items.Add(value);
					}
				}
			}
			
			this.documentNameTxt.Focus();
		}

		/// <summary>
		/// Set only by the second constructor; when null the split-list duplicate check is skipped.
		/// </summary>
		private ListView innerListView = null;
		/// <summary>
		/// Names of existing documents; ArrayList.Contains uses string equality, so this check is
		/// case sensitive, unlike the split-list check.
		/// </summary>
		private ArrayList currentDocs = null;

		public ArrayList CurrentDocs
		{
			set
			{
				this.currentDocs = value;
			}
		}

		private void OnDocumentNameEditClick(object sender, EventArgs e)
		{
			ComboTypeRendererDataSourceForm form = new ComboTypeRendererDataSourceForm();

			// get values
			form.Elements = string.Empty;
			// The editor starts from the stored list, or from an empty string when none is stored.
			string elements = ComboBoxDataSourceUtil.Instance.Get(this.dataSourceKey);
			if (!string.IsNullOrEmpty(elements))
				form.Elements = elements;

			form.StartPosition = FormStartPosition.CenterParent;
			if (form.ShowDialog() == DialogResult.OK)
			{
				ComboBoxDataSourceUtil.Instance.Set(this.dataSourceKey, form.Elements);

				// documentNameTxt
				string preValue = this.documentNameTxt.Text;
				// Items are rebuilt from the saved list the same way as at start-up, skipping
				// duplicates.
				this.documentNameTxt.Properties.Items.Clear();
				elements = ComboBoxDataSourceUtil.Instance.Get(this.dataSourceKey);
				if (elements != null)
				{
					foreach(string value in elements.Split(';'))
					{
						if (!this.documentNameTxt.Properties.Items.Contains(value))
						{
							this.documentNameTxt.Properties.Items.Add(value);
						}
					}
				}
				// Keeps what the user had typed; only when the box was empty and the editor
				// reports a last added name does that name fill it.
				this.documentNameTxt.EditValue = (string.IsNullOrEmpty(preValue) 
					&& !string.IsNullOrEmpty(form.LastAdded))
					? form.LastAdded
					: preValue;
			}
		}

		/// <summary>
		/// Load any the saved preferences
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			// The same preference key is used in OnClosed, so the checkbox state carries over
			// between openings.
			this.keepBarcodePageCheck.LoadPreferences("ScanSplitDocument_Appendix");
		}

		/// <summary>
		/// Save the checkbox states
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed (e);
			this.keepBarcodePageCheck.SavePreferences("ScanSplitDocument_Appendix");
		}

		/// <summary>
		/// Check there is a name for this document.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void okBtn_Click(object sender, EventArgs e)
		{
			// no name?
			if (this.DocumentName.Length == 0)
			{
				// Empty or whitespace-only names are refused, since DocumentName trims the text.
				MessageBox.Show(this, Local.Instance.GetText(200218), 
					DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// in document check
			if ( this.currentDocs != null && currentDocs.Contains(this.DocumentName))
			{
				MessageBox.Show(Local.Instance.GetText(200219), 
					DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information );
				return;
			}

			// extra split documents
			if (this.innerListView != null)
			{
				foreach (SplitDocumentListViewItem item in this.innerListView.Items)
				{
					// Compared case-insensitively with each row's text, which is the document name
					// column.
					if (CaseInsensitiveComparer.Default.Compare(this.DocumentName, item.Text) == 0 )
					{
						MessageBox.Show(Local.Instance.GetText(200219), 
							DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);  
						return;
					}
				}
			}
			// return ok
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// User could not make up their mind.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cancelButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Populate the picture preview box if user select another page.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnThumbnailChange (object sender, EventArgs e)
		{
			// no page selected
			if (this.thumbnailView.SelectedItems.Count == 0)
			{
				return;
			}

			// Each thumbnail's Tag holds its page path; a null Tag reaches PreviewPage and stops
			// there, because File.Exists returns false for null.
			string pagename = this.thumbnailView.SelectedItems[0].Tag as string;

			if (pagename == string.Empty)
			{
				return;
			}

			this.PreviewPage(pagename);
		}

		/// <summary>
		/// Preview a singe page.
		/// </summary>
		/// <param name="pagename"></param>
		private void PreviewPage(string pagename)
		{
			// A missing file leaves the current image on show.
			if (! File.Exists(pagename))
			{
				return;
			}

			// dispose if there is an instance
			if (this.previewPicture.Image != null)
			{
				// Disposing the old image first releases the file that Image.FromFile kept open.
				this.previewPicture.Image.Dispose();
			}

			this.previewPicture.Image = Image.FromFile(pagename);
		}

		/// <summary>
		/// Preview all the Pages in the list at the same time.
		/// </summary>
		void PreviewScan(ArrayList pages)
		{
			try
			{
				this.thumbnailView.ClearThumbnails();
				this.thumbnailView.CanLoad = true;

				List<String> thumbFilenames = new List<string>();
				// Every entry must be a string path or the cast in this loop throws; the finally
				// block still resets the cursor.
				foreach (string splitPage in pages)
				{
					thumbFilenames.Add(splitPage);
				}
				this.thumbnailView.ImageFilenames = thumbFilenames;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
	}
}

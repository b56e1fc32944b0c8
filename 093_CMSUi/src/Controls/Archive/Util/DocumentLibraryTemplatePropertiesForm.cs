/*
 * Shows a document's name as an editable base name beside a read-only extension, together with a
 * page preview that is built on a background thread when the form loads. OnLoad starts
 * AsyncGeneratePreview on a worker thread and then waits on a modal progress window. The worker
 * either assembles the template with the given tags or downloads and copies it, merges it into one
 * PDF, and splits that PDF into page images in a new temporary folder. It then creates a
 * ThumbnailView over that folder. The worker stores the temporary paths in filename and directory,
 * and Dispose deletes both. Callers set Template, Tags, HasTags and DocumentName before showing
 * the form, because OnLoad and the worker read them.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Archive;
using CMS.Business.Booklet;
using CMS.Business.Brief;
using CMS.Business.Archive;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.DataDriven.Archive;
using CMS.Business.PDF;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Forms;
using CMS.Ui.Preference;
using CMS.Ui.Scanning.Wizard;
using CMS.Ui.Util;
using System;
using System.Threading;
using CMS.Business.Tag.Language;
using System.IO;
using System.Diagnostics;
using System.Reflection;

namespace CMS.Ui.Controls.Archive.Util
{
    /// <summary>
    /// Shows a document library template's name together with a page preview.
    /// </summary>
    public class DocumentLibraryTemplatePropertiesForm : CMSPreferenceForm
    {
        /// <summary>
        /// Chooses how the worker produces the source file: it assembles it with Tags when true, or
        /// downloads the template as it is when false.
        /// </summary>
        public bool HasTags 
        {
            get { return hasTags; }
            set { hasTags = value; }
        }

        /// <summary>
        /// This is the single document that the worker assembles or resolves, and it is also what
        /// is passed to the PDF builder.
        /// </summary>
        public CMS.Business.Doc.IDocumentInfo Template
            { set { templateInfo = value; } }

        public List<ITag> Tags
            { set { tags = value; } }

        #region Member Elements
        private Panel bottomPanel;
        private Button cancelButton;
        private Button acceptButton;

        /// <summary>
        /// Holds the full name last assigned through DocumentName; OnNameChanged compares the
        /// current name against it.
        /// </summary>
        private string originalFilename = string.Empty;

        private bool forceDifferentName = false;
        #endregion


        #region Accessors
        /// <summary>
        /// Setting true disables Save at once, and only a key press that makes the name differ
        /// enables it again; setting false enables it.
        /// </summary>
        public bool ForceDifferentName
        {
            get { return forceDifferentName; }
            set
            {
                forceDifferentName = value;
                acceptButton.Enabled = !value;
            }
        }
        #endregion

        #region Accessors
        public string DocumentName
        {
            get
            {
                // Rejoins the trimmed base name and extension, so "Report " and ".docx" give
                // "Report.docx".
                return string.Format("{0}{1}", documentNameTxt.Text.Trim(), fileNameExtensionText.Text.Trim()).Trim();
            }
            set
            {
                // The value is split through FileSystemLayer, but the title shows it unsplit.
                originalFilename = value;

                this.documentNameTxt.Text = CMS.Business.Doc.FileSystemLayer.GetFileNameWithoutExtension(originalFilename);
                this.fileNameExtensionText.Text = CMS.Business.Doc.FileSystemLayer.GetExtension(originalFilename);

                this.Text = string.Format("{0} - Rename '{1}'",
                    DomainManager.Instance.Domain, value);
            }
        }
        #endregion

        /// <summary>
        /// Stays null if the worker aborts or throws before its last stage; OnLoad then adds no
        /// preview, and Zoom stays disabled.
        /// </summary>
        private ThumbnailView thumbnailView = null;
        private bool hasTags = false;
        private CMS.Business.Doc.IDocumentInfo templateInfo = null;
        private List<ITag> tags = null;

        /// <summary>
        /// Path of the temporary file this form currently owns; the worker replaces it at each
        /// stage, and Dispose deletes whatever it last held.
        /// </summary>
        private string filename = string.Empty;
        /// <summary>
        /// Temporary folder holding the page images; Dispose deletes it recursively.
        /// </summary>
        private string directory = string.Empty;
        private FileNameTextBox fileNameExtensionText;
        private FileNameTextBox documentNameTxt;
        private Label documentNameLabel;
        private GroupBox previewGroupBox;
        private Button zoomButton;
        private Panel fillPanel;
        private System.ComponentModel.Container components = null;

        #region Constructor
        public DocumentLibraryTemplatePropertiesForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Runs after InitializeComponent because it wires handlers to the controls that method
            // creates.
            CustomInitializeComponent();
        }
        #endregion

        private void CustomInitializeComponent()
        {
            this.fileNameExtensionText.KeyUp += new KeyEventHandler(OnNameChanged);
            this.documentNameTxt.KeyUp += new KeyEventHandler(OnNameChanged);
            this.previewGroupBox.Text = "Preview";
            this.AcceptButton = this.acceptButton;
            this.CancelButton = this.cancelButton;

            documentNameTxt.Focus();
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // The temporary PDF and the page-image folder are removed whatever the disposing flag
            // is.
            if (!string.IsNullOrWhiteSpace(filename)) {
                FileSystemLayer.DeleteIfExists(filename);
            }
            if (!string.IsNullOrWhiteSpace(directory)) {
                FileSystemLayer.DeleteDirectory(directory, true);
            }

            // Uses the same key, the designer-set Name, as LoadPreferences in OnLoad.
            SavePreferences(Name);
            base.Dispose(disposing);
        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadPreferences(Name);

            // The worker receives this window as IProgressCallback and reports each stage to it.
            ProgressWindow window = new ProgressWindow();
            window.Text = string.Format("{0} - Generating Preview '{1}'", DomainManager.Instance.Domain, DocumentName);
            Thread generator = new Thread(new ParameterizedThreadStart(AsyncGeneratePreview));

            // The apartment state has to be set before Start; it cannot be changed once the thread
            // runs.
            generator.SetApartmentState(ApartmentState.STA);
            // Window and name travel as an object array that the worker unpacks by position.
            generator.Start(new object[] { window, DocumentName });

            window.StartPosition = FormStartPosition.CenterScreen;
            // ShowDialog holds OnLoad here while the progress window is open, and the worker ends
            // the window on each of its exit paths.
            window.ShowDialog(this);

            // A null view means the worker stopped early, so the form opens with an empty preview
            // box.
            if (thumbnailView == null)
                return;

            // Double-clicking a page opens the same zoom preview as the Zoom button.
            thumbnailView.MouseDoubleClick += new MouseEventHandler(OnDoubleClickThumbnail);
            thumbnailView.Dock = DockStyle.Fill;
            this.previewGroupBox.Controls.Add(thumbnailView);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.zoomButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.acceptButton = new System.Windows.Forms.Button();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.previewGroupBox = new System.Windows.Forms.GroupBox();
            this.fileNameExtensionText = new CMS.Ui.Util.FileNameTextBox();
            this.documentNameTxt = new CMS.Ui.Util.FileNameTextBox();
            this.documentNameLabel = new System.Windows.Forms.Label();
            this.bottomPanel.SuspendLayout();
            this.fillPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.zoomButton);
            this.bottomPanel.Controls.Add(this.cancelButton);
            this.bottomPanel.Controls.Add(this.acceptButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 572);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(443, 39);
            this.bottomPanel.TabIndex = 6;
            // 
            // zoomButton
            // 
            this.zoomButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.zoomButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.zoomButton.Location = new System.Drawing.Point(199, 6);
            this.zoomButton.Name = "zoomButton";
            this.zoomButton.Size = new System.Drawing.Size(75, 21);
            this.zoomButton.TabIndex = 0;
            this.zoomButton.Text = "&Zoom";
            this.zoomButton.Click += new System.EventHandler(OnZoomClicked);
            this.zoomButton.Enabled = false;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(361, 6);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 21);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "&Cancel";
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.acceptButton.Location = new System.Drawing.Point(280, 6);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 21);
            this.acceptButton.TabIndex = 1;
            this.acceptButton.Text = "&Save";
            this.acceptButton.Click += new System.EventHandler(this.OnAcceptClick);
            // 
            // fillPanel
            // 
            this.fillPanel.Controls.Add(this.previewGroupBox);
            this.fillPanel.Controls.Add(this.fileNameExtensionText);
            this.fillPanel.Controls.Add(this.documentNameTxt);
            this.fillPanel.Controls.Add(this.documentNameLabel);
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(443, 572);
            this.fillPanel.TabIndex = 7;
            // 
            // previewGroupBox
            // 
            this.previewGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.previewGroupBox.Location = new System.Drawing.Point(9, 38);
            this.previewGroupBox.Name = "previewGroupBox";
            this.previewGroupBox.Size = new System.Drawing.Size(427, 534);
            this.previewGroupBox.TabIndex = 2;
            this.previewGroupBox.TabStop = false;
            // 
            // fileNameExtensionText
            // 
            this.fileNameExtensionText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fileNameExtensionText.Location = new System.Drawing.Point(388, 12);
            this.fileNameExtensionText.MaxLength = 5;
            this.fileNameExtensionText.Name = "fileNameExtensionText";
            this.fileNameExtensionText.ReadOnly = true;
            this.fileNameExtensionText.Size = new System.Drawing.Size(48, 20);
            this.fileNameExtensionText.TabIndex = 1;
            this.fileNameExtensionText.TabStop = false;
            // 
            // documentNameTxt
            // 
            this.documentNameTxt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.documentNameTxt.Location = new System.Drawing.Point(94, 12);
            this.documentNameTxt.MaxLength = 700;
            this.documentNameTxt.Name = "documentNameTxt";
            this.documentNameTxt.Size = new System.Drawing.Size(289, 20);
            this.documentNameTxt.TabIndex = 0;
            // 
            // documentNameLabel
            // 
            this.documentNameLabel.Location = new System.Drawing.Point(6, 13);
            this.documentNameLabel.Name = "documentNameLabel";
            this.documentNameLabel.Size = new System.Drawing.Size(91, 19);
            this.documentNameLabel.TabIndex = 0;
            this.documentNameLabel.Text = "Document name: ";
            this.documentNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DocumentLibraryTemplatePropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(443, 611);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.bottomPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DocumentLibraryTemplatePropertiesForm";
            this.Text = "CMS - Document Name";
            this.bottomPanel.ResumeLayout(false);
            this.fillPanel.ResumeLayout(false);
            this.fillPanel.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region Event delegates
        /// <summary>
        /// Only the base name is checked, since the extension box is read-only; a blank name shows
        /// a message and keeps the form open.
        /// </summary>
        private void OnAcceptClick(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(this.documentNameTxt.Text))
            {
                MessageBox.Show(this,
                                "A document name must be entered to continue.",
                                this.Text,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
            }
            else
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        private void OnNameChanged(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Save is enabled unless forcing is on and the combined name equals originalFilename
            // under a case-sensitive compare; for example, original "Report.docx" and typed
            // "report" give "report.docx", which differs, so Save is enabled.
            acceptButton.Enabled = (!forceDifferentName || (string.Compare(DocumentName, originalFilename, false) != 0));
        }

        /// <summary>
        /// Runs four stages, each announced with StepTo and followed by an abort check; an abort
        /// ends the window and returns, leaving thumbnailView null.
        /// </summary>
        private void AsyncGeneratePreview(object threadState)
        {
            IProgressCallback window = (threadState as object[])[0] as IProgressCallback;
            string blockedFilename = (threadState as object[])[1] as string;

            try
            {
                // The range 0 to 4 matches the four StepTo calls below.
                window.Begin(0, 4);

                window.SetText(string.Format("Assembling '{0}'", blockedFilename));
                window.StepTo(1);
                if (window.IsAborting)
                {
                    window.End();
                    return;
                }

                // The assembly factory builds the document from the template and tags for the
                // logged-on user, and returns the path of the result.
                if (hasTags) {
                    filename = CMS.Business.Archive.AssembledDocumentFactory.Instance.AssembleDocument(new List<CMS.Business.Doc.IDocumentInfo>() { templateInfo }, this.tags, Authentication.Instance.LoggedOnUser.ID);
                }
                else {
                    // The downloaded file is copied to a new temporary file with the same
                    // extension, so the file deleted later is the copy and not the download.
                    filename = DocumentController.DownloadDocument(DocumentLibraryUtil.Instance.ResolveDocument(templateInfo), null);
                    string tempFile = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(filename));
                    FileSystemLayer.FileCopy(filename, tempFile);
                    CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name
                    + " - Created temp file '" + tempFile + "'");
                    filename = tempFile;
                }

                window.SetText(string.Format("Converting '{0}'", blockedFilename));
                window.StepTo(2);
                if (window.IsAborting)
                {
                    window.End();
                    return;
                }

                // Every extra is switched off, so the saved PDF holds only the template's own
                // pages.
                PdfBundleBuilder builder = new PdfBundleBuilder();
                BookletConfig config = new BookletConfig();
                config.Appendix = false;
                config.Introduction = false;
                config.RetainDocumentBookmarks = false;
                config.SaveBriefToArchive = false;
                config.ShowDocumentsInBookMark = false;
                config.TableOfContents = false;
                config.UseSectionNumbering = false;
                config.PageNumbers = false;

                builder.Config = config;
                builder.AddDocument(new BookletContentImpl(BookletContentType.Document), templateInfo, filename);

                // The intermediate file is deleted and filename is pointed at a new .pdf path; if
                // the run aborts at the next check, no file exists there yet, which DeleteIfExists
                // allows.
                FileSystemLayer.DeleteIfExists(filename);

                filename = FileSystemLayer.GetTempFileName(".pdf");
                window.SetText(string.Format("Saving '{0}'", blockedFilename));
                window.StepTo(3);
                if (window.IsAborting)
                {
                    window.End();
                    return;
                }

                builder.Save(filename);
                CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name
                    + " - Created temp file '" + filename + "'");

                // Each run gets its own GUID-named folder, and the parser writes its output files
                // there; the returned paths are only logged.
                directory = FileSystemLayer.GetTempPath(Guid.NewGuid().ToString());
                List<string> files = PDFImageParser.Instance.Parse(filename, directory, null);
                foreach (string splitFile in files)
                {
                    CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name
                        + " - Created temp file '" + splitFile + "'");
                }

                window.SetText(string.Format("Thumbnailing '{0}'", blockedFilename));
                window.StepTo(4);
                if (window.IsAborting)
                {
                    window.End();
                    return;
                }

                // The view is given the image folder so it can load the page images from it.
                thumbnailView = new ThumbnailView();
                thumbnailView.CanLoad = true;
                thumbnailView.FolderName = directory;

                // Zoom is enabled only if the parser wrote at least one page image. The check runs on
                // the worker thread; the button is updated on the UI thread.
                bool hasPages = System.IO.Directory.GetFiles(directory).Length > 0;
                zoomButton.Invoke((MethodInvoker)delegate { zoomButton.Enabled = hasPages; });
                window.End();
            }
            catch (Exception e)
            {
                // Any exception ends the progress window and is logged; the form still opens,
                // without a preview.
                window.End();
                CMSLogger.Logger.Error(e);
            }
        }

        private void OnDoubleClickThumbnail(object sender, MouseEventArgs e)
        {
            OnZoomClicked(sender, EventArgs.Empty);
        }

        private void OnZoomClicked(object sender, EventArgs e)
        {
            ListViewItem item = null;

            // Picks the single selected page, or the first page when none or several are selected,
            // and does nothing when the view is empty.
            if (thumbnailView.SelectedItems.Count == 1)
            {
                item = thumbnailView.SelectedItems[0];
            }
            else if (thumbnailView.Items.Count > 0)
            {
                item = thumbnailView.Items[0];
            }

            if (item == null)
                return;

            ScanThumbnailPreviewForm preview = new ScanThumbnailPreviewForm();
            // The item's Tag is expected to hold the page path; a non-string Tag gives null.
            preview.PreviewPage = item.Tag as string;
            preview.StartPosition = FormStartPosition.CenterParent;
            preview.ShowDialog();
        }

    }

}

/*
 * Walks the user through a batch of page file paths, previews every second entry, and cuts the
 * batch into named documents. Setting SplitPages resets the indices and shows entry 0. Each Next
 * Page press moves two entries forward. White Page closes the current range at the shown entry and
 * records that entry as its separator. Reaching the end saves the remaining range and closes with
 * OK; every range goes through SaveDocument, which asks for a name and appends the result to
 * SplitItems.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Ui.Doc.Images;
using CMS.Ui.Forms;
using System.Collections.Generic;
using CMS.Ui.Forms.Util;
using System.IO;
using CMS.Ui.Controls.Archive.Util;

namespace CMS.Ui.Scanning.Wizard
{
    // Summary description for ManualScanSplitPagePreviewDialog.
    public class ManualScanSplitPagePreviewDialog : Form
    {
        private GroupBox pagePreviewGroupBox;
        private Panel picturePanel;
        private Button nextBtn;
        private PictureBox previewPicture;
        private Button whitePageBtn;
        private Button cancelButton;

        /// <summary>
        /// Index of the previewed entry. It is -1 until the first OnNextClick, then even (0, 2, 4,
        /// ...), since only that method changes it.
        /// </summary>
        private int currentPageIndex = -1;
        /// <summary>
        /// Start of the next document's range. After a white page it is set one past that page, and
        /// both handlers may add one more before saving.
        /// </summary>
        private int startPageIndex = -1;
        /// <summary>
        /// Names given so far, passed to each later name dialog as CurrentDocs.
        /// </summary>
        private ArrayList docNames = new ArrayList();
        private ArrayList splitPages = null;
        /// <summary>
        /// One SplitDocumentListViewItem per saved range, in save order.
        /// </summary>
        private ArrayList splitItems = new ArrayList();
        private ListView listView = null;
        private System.ComponentModel.Container components = null;

        public ManualScanSplitPagePreviewDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            CustomInitializeComponent();
        }


        public ArrayList SplitPages
        {
            get
            {
                return splitPages;
            }

            set
            {
                splitPages = value;

                // An empty list leaves the indices and the preview as they were.
                if (splitPages.Count == 0)
                {
                    return;
                }

                currentPageIndex = -1;
                startPageIndex = 0;
                // Coming from -1, this first call lands on entry 0 and shows it.
                OnNextClick(this, new EventArgs());
            }
        }

        public ArrayList SplitItems
        {
            get { return splitItems; }
        }

        /// <summary>
        /// Builds a new list on every read, from the SplitDocument of each saved item.
        /// </summary>
        public List<SplitDocumentData> SplitDocumentData
        {
            get
            {
                List<SplitDocumentData> data = new List<SplitDocumentData>();
                foreach (SplitDocumentListViewItem item in splitItems)
                {
                    data.Add(item.SplitDocument);
                }
                return data;
            }
        }

        public ListView ListView
        {
            set
            {
                listView = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // The preview image is created here with Image.FromFile, so it is released
                // together with the form.
                if (previewPicture.Image != null)
                {
                    previewPicture.Image.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources =
                new System.Resources.ResourceManager(typeof (ManualScanSplitPagePreviewDialog));
            nextBtn = new Button();
            pagePreviewGroupBox = new GroupBox();
            picturePanel = new Panel();
            previewPicture = new PictureBox();
            whitePageBtn = new Button();
            cancelButton = new Button();
            pagePreviewGroupBox.SuspendLayout();
            picturePanel.SuspendLayout();
            SuspendLayout();
            // 
            // nextBtn
            // 
            nextBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            nextBtn.FlatStyle = FlatStyle.System;
            nextBtn.Location = new Point(373, 482);
            nextBtn.Name = "nextBtn";
            nextBtn.Size = new Size(75, 21);
            nextBtn.TabIndex = 2;
            nextBtn.Text = "Next Page";
            nextBtn.Click += OnNextClick;
            // 
            // pagePreviewGroupBox
            // 
            pagePreviewGroupBox.Controls.Add(picturePanel);
            pagePreviewGroupBox.ForeColor = SystemColors.Desktop;
            pagePreviewGroupBox.Location = new Point(8, 8);
            pagePreviewGroupBox.Name = "pagePreviewGroupBox";
            pagePreviewGroupBox.Size = new Size(440, 467);
            pagePreviewGroupBox.TabIndex = 4;
            pagePreviewGroupBox.TabStop = false;
            pagePreviewGroupBox.Text = "Preview";
            // 
            // picturePanel
            // 
            picturePanel.BorderStyle = BorderStyle.FixedSingle;
            picturePanel.Controls.Add(previewPicture);
            picturePanel.Dock = DockStyle.Fill;
            picturePanel.Location = new Point(3, 16);
            picturePanel.Name = "picturePanel";
            picturePanel.Size = new Size(434, 448);
            picturePanel.TabIndex = 0;
            // 
            // previewPicture
            // 
            previewPicture.Dock = DockStyle.Fill;
            previewPicture.Location = new Point(0, 0);
            previewPicture.Name = "previewPicture";
            previewPicture.Size = new Size(432, 446);
            previewPicture.SizeMode = PictureBoxSizeMode.StretchImage;
            previewPicture.TabIndex = 0;
            previewPicture.TabStop = false;
            // 
            // whitePageBtn
            // 
            whitePageBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            whitePageBtn.FlatStyle = FlatStyle.System;
            whitePageBtn.Location = new Point(290, 482);
            whitePageBtn.Name = "whitePageBtn";
            whitePageBtn.Size = new Size(75, 21);
            whitePageBtn.TabIndex = 5;
            whitePageBtn.Text = "White Page";
            whitePageBtn.Click += OnWhitePageClick;
            // 
            // cancelButton
            // 
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.FlatStyle = FlatStyle.System;
            cancelButton.Location = new System.Drawing.Point(207, 482);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 21);
            cancelButton.TabIndex = 6;
            cancelButton.Text = "&Cancel";
            cancelButton.Click += new System.EventHandler(cancelButton_Click);
            // 
            // ManualScanSplitPagePreviewDialog
            // 
            AcceptButton = whitePageBtn;
            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(456, 518);
            Controls.Add(cancelButton);
            Controls.Add(whitePageBtn);
            Controls.Add(pagePreviewGroupBox);
            Controls.Add(nextBtn);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = Forms.Properties.Resources.App;
            Name = "ManualScanSplitPagePreviewDialog";
            StartPosition = FormStartPosition.CenterParent;
            Text = @"CMS - Page Preview";
            pagePreviewGroupBox.ResumeLayout(false);
            picturePanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        private void CustomInitializeComponent()
        {
            Text = DomainManager.Instance.Domain + " - Page Preview";
        }

        #endregion

        private void OnWhitePageClick(object sender, EventArgs e)
        {
            int startPage = startPageIndex == 0 ? startPageIndex : startPageIndex + 1;     //IF FIRSTTIME, THEN NEXT PAGE SHOULD BE SPLITPAGES[0].
            // Example: with the range starting at 0 and entry 4 shown, entries 0 to 3 become one
            // document with entry 4 as its white page. Pressing White Page on entry 0 saves
            // nothing, because the range is empty.
            SaveDocument(startPage, currentPageIndex, currentPageIndex);

            startPageIndex = currentPageIndex + 1;

            OnNextClick(this, new EventArgs());
        }

        /// <summary>
        /// Shows the next entry, or, once past the last entry, saves the rest and closes. It is
        /// also called by the SplitPages setter and by the white page handler.
        /// </summary>
        private void OnNextClick(object sender, EventArgs e)
        {
            if(currentPageIndex == -1)
            {
                currentPageIndex++;
            }
            else
            {
                currentPageIndex += 2;
            }

            // Reaching or passing Count ends the batch, so an odd count also ends here.
            if (currentPageIndex >= splitPages.Count)
            {
                if (previewPicture.Image != null)
                {
                    // Disposing and clearing the image here keeps Dispose from releasing the same
                    // image a second time.
                    previewPicture.Image.Dispose();
                    previewPicture.Image = null;
                }

                // With more than two entries and a white page already marked, the final range also
                // skips the entry after the last white page, matching the white page handler.
                int startPage = (splitPages.Count > 2 && startPageIndex != 0) ? startPageIndex+1 : startPageIndex;       //ENSURES THAT FROM SECOND PAGE, THE NEXT STARTPAGE COUNTS FROM THE WHITE PAGE TOO.
                // With no white page, entries 0 to Count-1 are saved as one document. After a
                // white page at 4 in a list of 8, startPageIndex is 5, so entries 6 and 7 are
                // saved.
                SaveDocument(startPage, splitPages.Count);

                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {

                string pageNumber = currentPageIndex.ToString();
                
                switch (currentPageIndex)
                {
                    case 0:
                        pageNumber = "1";                      
                        break;
                    default:
                        // Two entries make one shown page, so entry 4 is titled page 3.
                        pageNumber = (currentPageIndex / 2 + 1).ToString();
                        break;
                }
                Text = string.Format("{0} - Preview - Page {1}", DomainManager.Instance.Domain, pageNumber);
                string filePath = (string) splitPages[currentPageIndex];
                string ext = FileSystemLayer.GetExtension(filePath);
                if(string.Compare(ext, ".pdf", true) == 0)
                {
                    // For a .pdf entry, the preview reads a .jpeg with the same name in the same
                    // folder.
                    filePath = Path.Combine(FileSystemLayer.GetFilePath(filePath), FileSystemLayer.GetFileNameWithoutExtension(filePath) + ".jpeg");
                }

                // If the preview file is missing, the previous image stays on screen, although the
                // title already shows the new page number.
                if (!File.Exists(filePath))
                {
                    return;
                }

                // Image.FromFile keeps the file open until the image is disposed, so the old image
                // is disposed before it is replaced.
                if (previewPicture.Image != null)
                {
                    previewPicture.Image.Dispose();
                }

                previewPicture.Image = Image.FromFile(filePath);
            }
        }

        /// <summary>
        /// Saves a range without a white page; -1 fails the whitePage check in the three-argument
        /// overload.
        /// </summary>
        private void SaveDocument(int startPage, int endPage)
        {
            SaveDocument(startPage, endPage, -1);
        }

        /// <summary>
        /// Turns entries startPage to endPage-1 into a SplitDocumentData named through a modal
        /// SplitDocumentNameSelectorDialog. It then appends the document to splitItems and its name
        /// to docNames.
        /// </summary>
        private void SaveDocument(int startPage, int endPage, int whitePage)
        {
            // An empty range shows no dialog and adds nothing, not even its white page.
            if (startPage == endPage)
            {
                return;
            }

            SplitDocumentNameSelectorDialog splitDocumentNameSelectorDialog = new SplitDocumentNameSelectorDialog(listView);
            ArrayList pages = new ArrayList();

            for (int i = startPage; i < endPage; i++)
            {
                string filePath = splitPages[i] as string;
                // Only entries that are not .pdf go into the document's pages.
                if (string.Compare(FileSystemLayer.GetExtension(filePath), ".pdf", true) != 0)
                {
                    pages.Add(splitPages[i]);
                }
            }

            splitDocumentNameSelectorDialog.PagePreview = pages;
            splitDocumentNameSelectorDialog.CurrentDocs = docNames;
            splitDocumentNameSelectorDialog.ShowDialog();
            SplitDocumentData document = new SplitDocumentData();
            
            // The name is read before the dialog is disposed.
            document.documentName = splitDocumentNameSelectorDialog.DocumentName;
            splitDocumentNameSelectorDialog.Dispose();
            
            document.pages = pages;
            // The white page is stored only for a valid index, and the pages and white page are
            // then logged at debug level.
            if (whitePage != -1 && whitePage < splitPages.Count)
            {
                document.whitePage = splitPages[whitePage] as string;
                foreach (string page in pages)
                {
                    CMSLogger.Logger.Debug(string.Format("SAVING PAGE '{0}'", page));
                }
                CMSLogger.Logger.Debug(string.Format("SAVING WHITE_PAGE '{0}'", document.whitePage));
            }

            

            ListViewItem temp = new ListViewItem();
            temp.SubItems.Add(string.Empty);
            temp.SubItems.Add(string.Empty);
            splitItems.Add(new SplitDocumentListViewItem(document));
            // Recording the name lets every later name dialog see the earlier names.
            docNames.Add(document.documentName);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}

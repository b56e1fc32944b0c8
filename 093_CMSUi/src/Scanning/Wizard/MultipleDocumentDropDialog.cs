/*
 * Lists the documents of a drop and collects a status and the users the drop is for, which the
 * caller reads back afterwards. The caller fills the list through DocumentNames, a table from a
 * tag to a name, and may set DropLocation to fill in the title. Double-clicking an entry renames
 * it both in the list and in the dialog's own copy of that table. Statuses come from
 * DocumentStatusesUiCache, and the user picker is enabled only when the constructor's flag is
 * true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Ui.Controls.Archive.Util;
using CMS.Ui.Doc.Images;
using CMS.Ui.Forms;
using CMS.Ui.Doc;

namespace CMS.Ui.Scanning.Wizard
{
    // Summary description for MultipleDocumentDropDialog.
    public class MultipleDocumentDropDialog : Form
    {
        #region DocumentStatusItem

        /// <summary>
        /// Pairs a status id with its text; ToString returns the text so the combo box displays it.
        /// </summary>
        private class DocumentStatusItem
        {
            public int id;
            public string name;

            public DocumentStatusItem(int id, string name)
            {
                this.id = id;
                this.name = name;
            }

            public override string ToString()
            {
                return name;
            }
        }

        #endregion

        private Panel southPanel;
        private Button cancelBtn;
        private Button okBtn;
        private Panel centrePanel;
        private Panel centrecentrePanel;
        private BaseListView documentListView;
        private ColumnHeader nameHeader;
        private Splitter splitter;
        private Panel centreSouthPanel;
        private UserComboBox userComboBox;
        private Label label1;
        private ComboBox documentStatusComboBox;
        private Label label2;
        private IContainer components;

        /// <summary>
        /// Set from the constructor's isDragDrop argument; it decides whether the user combo box is
        /// enabled.
        /// </summary>
        private bool _enableInternalEmailDialog  = false;
        /// <summary>
        /// Copy of the tag-to-name table, null until DocumentNames is set; renames are written
        /// here.
        /// </summary>
        private Hashtable documentNames = null;

        public MultipleDocumentDropDialog(bool isDragDrop)
        {
            _enableInternalEmailDialog = isDragDrop;

            // InitializeComponent creates the controls that CustomInitializeComponent and
            // InitializeData then use, so this order is required.
            InitializeComponent();
            CustomInitializeComponent();
            InitializeData();

            AcceptButton = okBtn;
            CancelButton = cancelBtn;
        }

        public bool MultiSelectUsers
        {
            get { return userComboBox.MultiSelect; }
            set { userComboBox.MultiSelect = value; }
        }

        public int DocumentStatus
        {
            // Returns -1 when no status is selected.
            get { return (documentStatusComboBox.SelectedItem == null) ? -1 : ((DocumentStatusItem) documentStatusComboBox.SelectedItem).id; }
            // Selects the first item with the given id; an unknown id leaves the selection
            // unchanged.
            set
            {
                foreach (DocumentStatusItem item in documentStatusComboBox.Items)
                {
                    if (item.id == value)
                    {
                        documentStatusComboBox.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        public Hashtable DocumentNames
        {
            get { return documentNames; }
            set
            {
                // A fresh table is built, so later renames do not change the table the caller
                // passed in.
                documentNames = new Hashtable();
                
                foreach (string tag in value.Keys)
                {
                    documentNames.Add(tag, value[tag].ToString());
                    ListViewItem temp = new ListViewItem(value[tag].ToString());
                    // The tag links the list item back to its table key for renaming.
                    temp.Tag = tag;
                    temp.ImageIndex = DocumentImageUtil.GetImageIndex(temp.Text);
                    documentListView.Items.Add(temp);
                }
            }
        }

        public string DropLocation
        {
            set
            {
                // Text holds the {0} and {1} placeholders set in InitializeComponent, filled here
                // with the domain and the location.
                Text = string.Format(Text, DomainManager.Instance.Domain, value);
            }
        }

        public List<IUserInfo> AttentionOf
        {
            get { return userComboBox.SelectedUsers; }
            set { userComboBox.SelectedUsers = value; }
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            CustomItemSorter customItemSorter = new CustomItemSorter();
            System.ComponentModel.ComponentResourceManager resources =
                       new System.ComponentModel.ComponentResourceManager(typeof(MultipleDocumentDropDialog));
            southPanel = new Panel();
            cancelBtn = new Button();
            okBtn = new Button();
            centrePanel = new Panel();
            centrecentrePanel = new Panel();
            documentListView = new BaseListView();
            nameHeader = new ColumnHeader();
            splitter = new Splitter();
            centreSouthPanel = new Panel();
            documentStatusComboBox = new ComboBox();
            label2 = new Label();
            userComboBox = new UserComboBox(false);
            label1 = new Label();
            southPanel.SuspendLayout();
            centrePanel.SuspendLayout();
            centrecentrePanel.SuspendLayout();
            centreSouthPanel.SuspendLayout();
            SuspendLayout();
            // 
            // southPanel
            // 
            southPanel.Controls.Add(cancelBtn);
            southPanel.Controls.Add(okBtn);
            southPanel.Dock = DockStyle.Bottom;
            southPanel.Location = new Point(0, 303);
            southPanel.Name = "southPanel";
            southPanel.Size = new Size(503, 39);
            southPanel.TabIndex = 1;
            // 
            // cancelBtn
            // 
            cancelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelBtn.FlatStyle = FlatStyle.System;
            cancelBtn.Location = new Point(425, 6);
            cancelBtn.Name = "cancelBtn";
            cancelBtn.Size = new Size(75, 21);
            cancelBtn.TabIndex = 1;
            cancelBtn.Text = "Cancel";
            cancelBtn.Click += cancel_Click;
            // 
            // okBtn
            // 
            okBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okBtn.FlatStyle = FlatStyle.System;
            okBtn.Location = new Point(344, 6);
            okBtn.Name = "okBtn";
            okBtn.Size = new Size(75, 21);
            okBtn.TabIndex = 0;
            okBtn.Text = "OK";
            okBtn.Click += okBtn_Click;
            // 
            // centrePanel
            // 
            centrePanel.Controls.Add(centrecentrePanel);
            centrePanel.Controls.Add(splitter);
            centrePanel.Controls.Add(centreSouthPanel);
            centrePanel.Dock = DockStyle.Fill;
            centrePanel.Location = new Point(0, 0);
            centrePanel.Name = "centrePanel";
            centrePanel.Size = new Size(503, 303);
            centrePanel.TabIndex = 14;
            // 
            // centrecentrePanel
            // 
            centrecentrePanel.Controls.Add(documentListView);
            centrecentrePanel.Dock = DockStyle.Fill;
            centrecentrePanel.Location = new Point(0, 0);
            centrecentrePanel.Name = "centrecentrePanel";
            centrecentrePanel.Size = new Size(503, 237);
            centrecentrePanel.TabIndex = 18;
            // 
            // documentListView
            // 
            documentListView.Columns.AddRange(new ColumnHeader[] {
            nameHeader});
            customItemSorter.Column = 0;
            customItemSorter.Order = SortOrder.Ascending;
            documentListView.CustomListItemComparer = customItemSorter;
            documentListView.Dock = DockStyle.Fill;
            documentListView.FullRowSelect = true;
            documentListView.GridLines = true;
            documentListView.HideSelection = false;
            documentListView.Location = new Point(0, 0);
            documentListView.MenuCommandsDisplayed = false;
            documentListView.MultiSelect = false;
            documentListView.Name = "documentListView";
            documentListView.PaintSortedColumnBackground = false;
            documentListView.Preferences = null;
            documentListView.Size = new Size(503, 237);
            documentListView.Sorting = SortOrder.Descending;
            documentListView.SortingEnabled = true;
            documentListView.SortOrder = SortOrder.Ascending;
            documentListView.TabIndex = 0;
            documentListView.UseColumnMenuCommands = false;
            documentListView.UseCompatibleStateImageBehavior = false;
            documentListView.View = View.Details;
            documentListView.DoubleClick += new EventHandler(documentListView_DoubleClick);
            // 
            // nameHeader
            // 
            nameHeader.Text = "Drop Documents";
            nameHeader.Width = 499;
            // 
            // splitter
            // 
            splitter.Dock = DockStyle.Bottom;
            splitter.Location = new Point(0, 237);
            splitter.Name = "splitter";
            splitter.Size = new Size(503, 3);
            splitter.TabIndex = 0;
            splitter.TabStop = false;
            // 
            // centreSouthPanel
            // 
            centreSouthPanel.Controls.Add(documentStatusComboBox);
            centreSouthPanel.Controls.Add(label2);
            centreSouthPanel.Controls.Add(userComboBox);
            centreSouthPanel.Controls.Add(label1);
            centreSouthPanel.Dock = DockStyle.Bottom;
            centreSouthPanel.Location = new Point(0, 240);
            centreSouthPanel.Name = "centreSouthPanel";
            centreSouthPanel.Size = new Size(503, 63);
            centreSouthPanel.TabIndex = 16;
            // 
            // documentStatusComboBox
            // 
            documentStatusComboBox.FormattingEnabled = true;
            documentStatusComboBox.Location = new Point(87, 4);
            documentStatusComboBox.Name = "documentStatusComboBox";
            documentStatusComboBox.Size = new Size(404, 21);
            documentStatusComboBox.TabIndex = 0;
            // 
            // label2
            // 
            label2.Location = new Point(12, 3);
            label2.Name = "label2";
            label2.Size = new Size(69, 20);
            label2.TabIndex = 18;
            label2.Text = "Status:";
            label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // userComboBox
            // 
            userComboBox.Location = new Point(87, 31);
            userComboBox.MultiSelect = false;
            userComboBox.Name = "userComboBox";
            userComboBox.ReadOnly = false;
            userComboBox.SelectedUser = null;
            userComboBox.SelectedUsers = new List<IUserInfo>();
            userComboBox.Size = new Size(404, 20);
            userComboBox.TabIndex = 1;
            userComboBox.TopMost = false;
            // 
            // label1
            // 
            label1.Location = new Point(12, 31);
            label1.Name = "label1";
            label1.Size = new Size(69, 20);
            label1.TabIndex = 16;
            label1.Text = "Attention Of:";
            label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // MultipleDocumentDropDialog
            // 
            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(503, 342);
            Controls.Add(centrePanel);
            Controls.Add(southPanel);
            Icon = Forms.Properties.Resources.App;
            MaximizeBox = false;
            MaximumSize = new Size(1000, 1000);
            MinimizeBox = false;
            MinimumSize = new Size(100, 100);
            Name = "MultipleDocumentDropDialog";
            StartPosition = FormStartPosition.CenterParent;
            Text = "{0} - Document  Drop '{1}'";
            southPanel.ResumeLayout(false);
            centrePanel.ResumeLayout(false);
            centrecentrePanel.ResumeLayout(false);
            centreSouthPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Enables the user box according to the drag-drop flag, hooks its focus events, and fills
        /// the status combo from the cache, selecting the first status if there is one.
        /// </summary>
        private void CustomInitializeComponent()
        {
            documentListView.MultiSelect = false;

            // If not drag drop, we disable emailing and the user combo must be disable
            userComboBox.Enabled = _enableInternalEmailDialog;
                
            userComboBox.Enter += OnUserComboEnter;
            userComboBox.Leave += OnUserComboLeave;

            Dictionary<int, string> statuses = DocumentStatusesUiCache.Instance.Statuses;
            foreach (int statusId in statuses.Keys)
            {
                documentStatusComboBox.Items.Add(new DocumentStatusItem(statusId, statuses[statusId]));
            }

            if (documentStatusComboBox.Items.Count != 0)
            {
                documentStatusComboBox.SelectedIndex = 0;
            }
        }

        private void OnUserComboEnter(object sender, EventArgs e)
        {
            // Clearing the accept button while the user box has focus keeps Enter from pressing
            // OK; OnUserComboLeave restores it.
            AcceptButton = null;
        }

        private void OnUserComboLeave(object sender, EventArgs e)
        {
            AcceptButton = okBtn;
        }

        private void InitializeData()
        {
            // The wait cursor covers the loading of the user list.
            Cursor.Current = Cursors.WaitCursor;
            userComboBox.InitializeData(true);
            Cursor.Current = Cursors.Default;
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion

        /// <summary>
        /// The rename must give a different name. On any result other than Cancel, the new name
        /// goes to the list item and to documentNames under the item's tag.
        /// </summary>
        private void documentListView_DoubleClick(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one item is selected.
            ListViewItem selectedItem = documentListView.SelectedItems[0];
            
            RenameDocumentNameSelectorDialog renameDocumentNameSelectorDialog = new RenameDocumentNameSelectorDialog();
            renameDocumentNameSelectorDialog.ForceDifferentName = true;
            renameDocumentNameSelectorDialog.StartPosition = FormStartPosition.CenterScreen;
            renameDocumentNameSelectorDialog.DocumentName = selectedItem.Text;
            if (renameDocumentNameSelectorDialog.ShowDialog() == DialogResult.Cancel)
            {
                // do nothing
            }
            else
            {
                selectedItem.Text = renameDocumentNameSelectorDialog.DocumentName;
                documentNames[selectedItem.Tag] = selectedItem.Text;
            }
        }
    }
}

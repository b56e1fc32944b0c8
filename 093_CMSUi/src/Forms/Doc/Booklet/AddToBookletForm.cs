/*
 * Lets the user add a set of documents to booklets: the left pane lists the supplied documents,
 * and the right pane is a booklet tab control opened in add-document mode. Callers set Booklets,
 * Documents, InfoDes and SelectedBooklet before showing the form, because OnLoad hands them to the
 * tab control and the list view. A dirty event from the tab control enables Save. Save, or a Yes
 * at the closing prompt, asks each tab page's controller to save. The list is ordered by folder
 * first, then by an attribute and direction read from configuration.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using CMS.Config;
using CMS.Ui.Forms;
using CMS.Ui.Desktop;
using CMS.Business;
using CMS.Business.Doc;
using CMS.Business.Client;
using CMS.Business.Util;
using CMS.Business.Booklet;
using CMS.Business.DataDriven;
using CMS.Ui.Timesheet;
using CMS.Ui.Doc.Booklet;

using CMS.Business.Domain;

namespace CMS.Ui.Forms.Doc.Booklet {
    public class AddToBookletForm : AutoTimesheetForm, ITimeTrackOrphan, ITimeTrackSource {
        private System.Windows.Forms.Panel fixBottomPanel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button newButton;
        private System.Windows.Forms.GroupBox briefsGroupBox;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private BookletTabControl _tabControl;
        private DocumentListView _documentListView;
        /// <summary>
        /// Set by the caller before load; passed to the tab control's Initialise and to any
        /// new-booklet dialog.
        /// </summary>
        private IDDInfoDescriptor _infoDes = null;
        private List<IBooklet> _booklets = null;
        private List<IDocumentInfo> _documents = null;
        /// <summary>
        /// Mirrors the last dirty event from the tab control; when true, closing asks whether to
        /// save.
        /// </summary>
        private bool _dirty = false;
        /// <summary>
        /// Index handed to the tab control on load; stays -1 unless the caller sets
        /// SelectedBooklet.
        /// </summary>
        private int _selectBooklet = -1;
        private System.ComponentModel.IContainer components = null;

        public AddToBookletForm() {

            InitializeComponent();

            CustomInitalizeComponent();
        }

        /// <summary>
        /// Builds the list view's comparer from two configuration values: ascending (default true)
        /// and the sort attribute name (default DateCreated). Example: a sortby of "name" parses
        /// case-insensitively to Name, while "size" throws ArgumentException, logs the valid names
        /// and falls back to DateCreated.
        /// </summary>
        private void CustomInitalizeComponent() {

            AddToBookletForm.DocumentListItemComparer comparer = new AddToBookletForm.DocumentListItemComparer {
                Order = (CMSConfigurationSettings.GetConfigBoolean("cms.addtobooklet.list.order.ascending", true)) ? SortOrder.Ascending : SortOrder.Descending
            };

            string sortBy = CMSConfigurationSettings.GetConfigString("cms.addtobooklet.list.order.sortby", "DateCreated");

            // An empty configured value falls back to creation date instead of attempting a parse.
            if (string.IsNullOrEmpty(sortBy)) {
                if (CMSLogger.Logger.IsWarnEnabled) {
                    CMSLogger.Logger.Warn("Could not determine the value of 'cms.addtobooklet.list.order.sortby'");
                }
                comparer.AttributeToSortOn = DocumentListItemComparer.SortAttribute.DateCreated;
            }
            else {
                try {
                    comparer.AttributeToSortOn = StringToEnum<DocumentListItemComparer.SortAttribute>(sortBy);
                }
                catch (ArgumentException) {
                    if (CMSLogger.Logger.IsWarnEnabled) {
                        CMSLogger.Logger.Warn("The value '" + sortBy + "' for 'cms.addtobooklet.list.order.sortby' is invalid");
                        CMSLogger.Logger.Warn("Valid values for 'cms.addtobooklet.list.order.sortby' are '" +
                            string.Join("', '", Enum.GetNames(typeof(DocumentListItemComparer.SortAttribute))) + "'.");
                    }
                    comparer.AttributeToSortOn = DocumentListItemComparer.SortAttribute.DateCreated;
                }
                catch (Exception ex) {
                    CMSLogger.Logger.Error("Unable to parse sort attribute for add-to-brief dialog ", ex);
                }
            }

            // Assigned here, in the constructor, before OnLoad adds any documents to the list.
            this._documentListView.CustomListItemComparer = comparer;
        }

        /// <summary>
        /// Parses ignoring case and throws ArgumentException for a name that is not a member of T;
        /// the caller catches that exception.
        /// </summary>
        private T StringToEnum<T>(string name) {
            return (T)System.Enum.Parse(typeof(T), name, true);
        }

        public List<IBooklet> Booklets
        {
            get { return _booklets; }
            set { _booklets = value; }
        }

        /// <summary>
        /// Write-only and read only in OnLoad, so it must be set before the form loads to affect
        /// the tab control.
        /// </summary>
        public int SelectedBooklet
        {
            set { _selectBooklet = value;}
        }

        /// <summary>
        /// Write-only and not null-checked; OnLoad iterates it, so it must be set before the form
        /// loads.
        /// </summary>
        public List<IDocumentInfo> Documents
        {
            set { _documents = value; }
        }

        public IDDInfoDescriptor InfoDes
        {
            get { return _infoDes; }
            set
            {
                _infoDes = value;
            }
        }

        #region Event handling

        /// <summary>
        /// Sets OK after saving whatever the save outcome; a failed page only produces the warning
        /// from SaveAllChanges.
        /// </summary>
        private void okButton_Click(object sender, System.EventArgs e) {
            SaveAllChanges();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Every tab page that has a view is asked to save through its controller, and pages
        /// without a view are skipped. All pages are tried even after one fails, and a single
        /// warning is shown at the end if any page failed.
        /// </summary>
        private void SaveAllChanges() {
            bool error = false;

            foreach (BookletTabPage page in this._tabControl.TabPages) {
                if (page.View == null) {
                    continue;
                }
                if (page.View.Controller.Save() == false) {
                    error = true;
                }
            }

            if (error) {
                System.Windows.Forms
                    .MessageBox.Show(this, "Failed to save changes.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void cancelButton_Click(object sender, System.EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Opens a new-booklet dialog for the same descriptor, modal to the desktop MDI parent;
        /// exceptions are logged, not rethrown.
        /// </summary>
        private void newButton_Click(object sender, System.EventArgs e) {
            try {
                NewBookletDialog nbd = new NewBookletDialog();
                nbd.InfoDes = _infoDes;
                DialogResult dr = nbd.ShowDialog(DesktopMdiParent.Instance.MdiParent);

                if (dr == DialogResult.Cancel) {
                    return;
                }
            }
            catch (Exception exc) {
                CMSLogger.Logger.Error(exc);
            }
        }

        private void AddDocuments(List<IDocumentInfo> documentList) {
            foreach (IDocumentInfo doc in documentList) {
                _documentListView.AddDocument(doc);
            }
        }

        /// <summary>
        /// Save is enabled on any dirty notification, including one that reports clean, because
        /// Enabled is set to true regardless of e.Dirty.
        /// </summary>
        void View_DirtyEvent(object sender, Events.DirtyEventArgs e) {
            _dirty = e.Dirty;
            this.okButton.Enabled = true;
        }
        #endregion

        /// <summary>
        /// The tab control's state is set before Initialise, and the selection is applied after it.
        /// The dirty handler is attached only after initialisation, so changes raised during
        /// Initialise are not seen by this form.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // The group box caption and the window title both become "Add to " followed by the
            // domain's compound document name.
            briefsGroupBox.Text = this.Text = "Add to " + DomainManager.Instance.CompoundDocument;
            this._tabControl.BookletState = BookletControlState.AddDocumentToBooklet;
            this._tabControl.Initialise(_infoDes, _booklets);
            this._tabControl.SelectedBooklet = this._selectBooklet;
            this._tabControl.DirtyEvent += new Events.DirtyEventHandler(View_DirtyEvent);
            this.newButton.Text = this.newButton.Text + " " + DomainManager.Instance.CompoundDocument;
            this.AddDocuments(this._documents);
        }

        /// <summary>
        /// Yes saves and then closes, No closes without saving, and Cancel keeps the form open. The
        /// last used booklet is recorded on every closing attempt, including a cancelled one.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
            if (this._dirty) {
                DialogResult dr = System.Windows.Forms
                    .MessageBox.Show(this, "Do you want to save your changes?", DomainManager.Instance.CompoundDocument, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes) {
                    this.SaveAllChanges();
                }
                else if (dr == DialogResult.Cancel) {
                    e.Cancel = true;
                }
            }
            this._tabControl.SaveLastUsedBooklet();
            base.OnClosing(e);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
                if (this._tabControl != null) {
                    this._tabControl.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            CMS.Ui.Forms.CustomItemSorter customItemSorter2 = new CMS.Ui.Forms.CustomItemSorter();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddToBookletForm));
            this.fixBottomPanel = new System.Windows.Forms.Panel();
            this.newButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.briefsGroupBox = new System.Windows.Forms.GroupBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._documentListView = new CMS.Ui.Forms.Doc.DocumentListView(true);
            this._tabControl = new BookletTabControl();
            this.fixBottomPanel.SuspendLayout();
            this.briefsGroupBox.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            //
            // fixBottomPanel
            //
            this.fixBottomPanel.Controls.Add(this.newButton);
            this.fixBottomPanel.Controls.Add(this.okButton);
            this.fixBottomPanel.Controls.Add(this.cancelButton);
            this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fixBottomPanel.Location = new System.Drawing.Point(0, 476);
            this.fixBottomPanel.Name = "fixBottomPanel";
            this.fixBottomPanel.Size = new System.Drawing.Size(764, 48);
            this.fixBottomPanel.TabIndex = 1;
            //
            // newButton
            //
            this.newButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.newButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.newButton.Location = new System.Drawing.Point(12, 8);
            this.newButton.Name = "newButton";
            this.newButton.Size = new System.Drawing.Size(120, 21);
            this.newButton.TabIndex = 1000;
            this.newButton.Text = "&New";
            this.newButton.Click += new System.EventHandler(this.newButton_Click);
            //
            // okButton
            //
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Enabled = false;
            this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.okButton.Location = new System.Drawing.Point(600, 8);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 21);
            this.okButton.TabIndex = 1001;
            this.okButton.Text = "&Save";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            //
            // cancelButton
            //
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(681, 8);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 21);
            this.cancelButton.TabIndex = 1002;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            //
            // briefsGroupBox
            //
            this.briefsGroupBox.Controls.Add(this.splitContainer1);
            this.briefsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.briefsGroupBox.Location = new System.Drawing.Point(0, 0);
            this.briefsGroupBox.Name = "briefsGroupBox";
            this.briefsGroupBox.Size = new System.Drawing.Size(764, 476);
            this.briefsGroupBox.TabIndex = 0;
            this.briefsGroupBox.TabStop = false;
            this.briefsGroupBox.Text = "Add to Booklet";
            //
            // splitContainer1
            //
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 16);
            this.splitContainer1.Name = "splitContainer1";
            //
            // splitContainer1.Panel1
            //
            this.splitContainer1.Panel1.Controls.Add(this._documentListView);
            //
            // splitContainer1.Panel2
            //
            this.splitContainer1.Panel2.Controls.Add(this._tabControl);
            this.splitContainer1.Size = new System.Drawing.Size(858, 457);
            this.splitContainer1.SplitterDistance = 350;
            this.splitContainer1.TabIndex = 1;
            //
            // _documentListView
            //
            this._documentListView.AllowDrop = true;
            customItemSorter2.Column = 0;
            customItemSorter2.Order = System.Windows.Forms.SortOrder.Ascending;
            this._documentListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._documentListView.FullRowSelect = true;
            this._documentListView.Location = new System.Drawing.Point(0, 0);
            this._documentListView.MenuCommandsDisplayed = false;
            this._documentListView.Name = "_documentListView";
            this._documentListView.PaintSortedColumnBackground = false;
            this._documentListView.Preferences = null;
            this._documentListView.Size = new System.Drawing.Size(350, 457);
            this._documentListView.Sorting = System.Windows.Forms.SortOrder.Descending;
            this._documentListView.SortingEnabled = true;
            this._documentListView.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this._documentListView.TabIndex = 2;
            this._documentListView.UseColumnMenuCommands = false;
            this._documentListView.UseCompatibleStateImageBehavior = false;
            this._documentListView.View = System.Windows.Forms.View.Details;
            this._documentListView.ShowItemToolTips = true;
            //
            // _tabControl
            //
            this._tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabControl.Location = new System.Drawing.Point(0, 0);
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndex = 0;
            this._tabControl.Size = new System.Drawing.Size(584, 457);
            this._tabControl.TabIndex = 1;
            //
            // AddToBookletForm
            //
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(864, 524);
            this.Controls.Add(this.briefsGroupBox);
            this.Controls.Add(this.fixBottomPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "AddToBookletForm";
            this.fixBottomPanel.ResumeLayout(false);
            this.briefsGroupBox.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        ///<summary>
        /// Sorts document items by folder, then by creation date, modification date or name as configured.
        /// </summary>
        private class DocumentListItemComparer : IListViewItemSorter {

            /// <summary>
            /// Defaults remain in effect when the configuration does not set these values.
            /// </summary>
            private SortAttribute _attributeToSortOn = SortAttribute.DateCreated;
            private int column = 0;
            private SortOrder order = SortOrder.Ascending;

            public SortAttribute AttributeToSortOn
            {
                get { return _attributeToSortOn; }
                set { _attributeToSortOn = value; }
            }

            public int Column
            {
                get { return column; }
                set { this.column = value; }
            }
            public SortOrder Order
            {
                get { return order; }
                set { this.order = value; }
            }

            public DocumentListItemComparer() {
            }

            #region IComparer Members

            /// <summary>
            /// Returns 0, meaning equal, when the order is None, when an argument is not a
            /// ListViewItem, or when a Tag is not an IDocumentInfo. Documents in different folders
            /// are ordered by ascending FolderID whatever the order setting, and Descending only
            /// flips results within a folder. Example: with Name and Descending, documents "A" and
            /// "B" in folder 3 give -1, negated to 1, so "B" comes first, but folder 2 still sorts
            /// before folder 3.
            /// </summary>
            public int Compare(object x, object y) {
                if (order == SortOrder.None) {
                    return 0;
                }

                ListViewItem item1 = x as ListViewItem;
                ListViewItem item2 = y as ListViewItem;

                if (item1 == null || item2 == null) {
                    return 0;
                }

                IDocumentInfo doc1 = item1.Tag as IDocumentInfo;
                IDocumentInfo doc2 = item2.Tag as IDocumentInfo;

                if (doc1 == null || doc2 == null) {
                    return 0;
                }

                int result;
                if (doc1.FolderID == doc2.FolderID) {
                    if (AttributeToSortOn.Equals(SortAttribute.DateCreated)) {
                        result = doc1.Created.CompareTo(doc2.Created);
                    }
                    else if (AttributeToSortOn.Equals(SortAttribute.DateModified)) {
                        result = doc1.Modified.CompareTo(doc2.Modified);
                    }
                    else if (AttributeToSortOn.Equals(SortAttribute.Name)) {
                        result = doc1.Name.CompareTo(doc2.Name);
                    }
                    else {
                        result = doc1.Created.CompareTo(doc2.Created);
                        CMSLogger.Logger.Warn("Add to booklet does not contain a sorting attribute.");
                    }
                    if (order == SortOrder.Descending) {
                        result *= -1;
                    }
                }
                else {
                    result = doc1.FolderID.CompareTo(doc2.FolderID);
                }

                return result;
            }

            #endregion

            /// <summary>
            /// The names are matched case-insensitively against the configured sortby value.
            /// </summary>
            public enum SortAttribute {
                DateCreated,
                DateModified,
                Name
            }
        }
    }

}

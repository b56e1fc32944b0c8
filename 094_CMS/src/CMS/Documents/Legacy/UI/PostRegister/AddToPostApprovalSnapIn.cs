/*
 * Adds documents to a new post approval record from a snap-in. The snap-in is offered only when
 * the post approval setting is on and the target is one document or a list of documents. Invoke
 * refuses if any document is not checked in, then finds the case from the first document. It opens
 * PostApprovalDocumentSelectionForm, where the user can add more documents from that case, and
 * fills a "PostRecords" instance with one child row per chosen document, the case reference, the
 * creator, related user IDs and joined names. The record is created and a create notification
 * raised only if the user confirms both dialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CMS.Business.Doc;
using CMS.Config;
using CMS.Ui;
using CMS.Ui.Notification;
using CMS.Ui.SnapIn;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Util;
using CMS.Business.Case;
using CMS.Business.Notification;
using System.Windows.Forms;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Forms;
using System.Diagnostics;

namespace CMS.Documents.Legacy.UI.PostRegister
{
    /// <summary>
    /// Snap-in that turns a document or list of documents into a post approval record; see
    /// IsSupported for when it appears.
    /// </summary>
    public class AddToPostApprovalSnapIn : ISnapIn
    {
        public string Product => "";
        public string Title => "Add to Post Approval";
        public int Group => 1;
        public int Importance => 1;
        public string IconName => string.Empty;

        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            // A single document and a list are normalised into one list so the rest of Invoke
            // handles both the same way.
            List<IDocumentInfo> docs = new List<IDocumentInfo>();
            IDocumentInfo doc = obj as IDocumentInfo;
            if (doc != null)
            {
                docs.Add(doc);
            }
            else
            {
                List<IDocumentInfo> docList = obj as List<IDocumentInfo>;
                if (docList != null)
                {
                    docs.AddRange(docList);
                }
            }

            foreach (var x in docs)
            {
                // An Owner other than -1 stops the whole action with false, so no dialog is shown
                // and nothing is created.
                if (x.Owner != -1)
                {
                    // The wording switches on the count, for example "all documents are" for three
                    // documents and "this document is" for one.
                    msg = $"Please ensure {(docs.Count > 1 ? "all documents are" : "this document is")} Checked In before adding to PAF";
                    return false;
                }
            }

            // The case is looked up from the first document's InfoID only, so every later document
            // is attached to that same case.
            ICaseInfoDescriptor caseDes = DDCaseMgmtSession.Session.GetCaseDescriptorById(docs[0].InfoID);
            if (caseDes == null)
            {
                msg = "Post Approval is currently only supported on matter documents";
                // Unlike the checked-out case, this returns true, with the message as the result.
                return true;
            }

            PostApprovalDocumentSelectionForm selectionForm = new PostApprovalDocumentSelectionForm(caseDes);
            // The Documents setter appends each document through AddDocument, so the dialog opens
            // with these documents already listed.
            selectionForm.Documents = docs;
            selectionForm.StartPosition = FormStartPosition.CenterScreen;
            // Cancelling here returns true with an empty message, and no record is built.
            if (selectionForm.ShowDialog() != DialogResult.OK)
            {
                msg = string.Empty;
                return true;
            }

            // Create new PostRecord
            IDataDrivenInfo post = EntityUtil.Instance.Session.MakeInstance("PostRecords");
            // The "Documents" attribute of a new instance is read as a OneToManyCollection, and
            // the child rows are added to it before it is written back.
            OneToManyCollection col = post["Documents"].Value as OneToManyCollection;

            // The form's list is used, not docs, so documents added through the right-click menu
            // are included.
            foreach (IDocumentInfo document in selectionForm.Documents)
            {
                IDataDrivenInfo recordDoc = EntityUtil.Instance.Session.MakeInstance("PostRecordsDocument");
                recordDoc["Document Name"].Value = document.Name;
                recordDoc["Document ID"].Value = document.ID;
                col.Add(recordDoc);
            }

            post["Reference"].Value = caseDes.Reference;
            post["Documents"].Value = col;
            post["Created By"].Value = Authentication.Instance.LoggedOnUser;
            post["Created On"].Value = DateTime.Now;

            // Only these case properties are requested, and the loop below reads user values from
            // whichever of them come back.
            var properties = new List<string> { "Fee Earner", "Assistants", "Assisting Person", "Responsible Person", "SecondaryFeeEarners" };
            IDataDrivenCaseInfo caseInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(caseDes.ID, properties, true, false);

            List<int> userIds = new List<int>();
            foreach (IDataDrivenAttribute attribute in caseInfo.Attributes)
            {
                // A single-user attribute counts only if its ID is neither -1 nor 0.
                if (attribute.Value is IUserInfo)
                {
                    var userInfoAttr = attribute.Value as IUserInfo;
                    if (userInfoAttr != null && userInfoAttr.ID != -1 && userInfoAttr.ID != 0)
                    {
                        userIds.Add(userInfoAttr.ID);
                    }
                }
                else if (attribute.Value is OneToManyCollection)
                {
                    // A collection attribute is treated as rows, and every user-valued attribute
                    // in every row is collected under the same ID rule.
                    foreach (IDataDrivenInfo user in (attribute.Value as OneToManyCollection))
                    {
                        foreach (var userAttrib in user.Attributes)
                        {
                            if (userAttrib.Value is IUserInfo)
                            {
                                var userInfoAttr = userAttrib.Value as IUserInfo;
                                if (userInfoAttr != null && userInfoAttr.ID != -1 && userInfoAttr.ID != 0)
                                {
                                    userIds.Add(userInfoAttr.ID);
                                }
                            }
                        }
                    }
                }
            }
            // IDs are joined in the order found and are not de-duplicated, so a user in two roles
            // appears twice; for example, 12 and 45 give "12;45", and no users give an empty
            // string.
            post["UserIds"].Value = string.Join(";", userIds);

            string docNames = string.Join(";", selectionForm.Documents.Select(x => x.Name));
            // Names are joined with ";" and cut to 499 characters when longer than 500; for
            // example, 620 characters become 499, which can end mid-name.
            if (docNames.Length > 500)
            {
                docNames = docNames.Substring(0, 500 - 1);
            }
            post["DocNames"].Value = docNames;

            DataDrivenForm form = new DataDrivenForm();
            form.DataDrivenInfo = post;
            form.SetDirty();
            // The prefilled record is shown for editing, and cancelling discards it before
            // anything is stored.
            if (form.ShowDialog() != DialogResult.OK)
            {
                msg = string.Empty;
                return true;
            }

            var sw = Stopwatch.StartNew();
            // Create takes the record by ref, so the notification below carries the instance as it
            // stands after creation.
            EntityUtil.Instance.Session.Create(ref post);
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.POST_APPROVAL, NotificationType.CREATE, post));
            sw.Stop();

            msg = string.Empty;
            return true;
        }

        public bool IsSupported(object obj, IUserInfo userInfo)
        {
            // The setting defaults to false, so the snap-in stays hidden unless it is configured
            // on.
            return CMSConfigurationSettings.GetConfigBoolean("cms.postapproval.enabled", false) &&
                 (obj is IDocumentInfo || obj is List<IDocumentInfo>);
        }

    }

    /// <summary>
    /// Modal dialog that lists the documents for a post approval record; its Documents list and
    /// list view rows are kept in step by AddDocument.
    /// </summary>
    public class PostApprovalDocumentSelectionForm : Form
    {
        /// <summary>
        /// Right-click menu command that picks one document from the dialog's case and appends it
        /// to the dialog.
        /// </summary>
        public class AddDocumentToPostApprovalMenuCommand : CMSMenuCommand
        {
            private PostApprovalDocumentSelectionForm selectionForm = null;

            public AddDocumentToPostApprovalMenuCommand(PostApprovalDocumentSelectionForm selectionForm)
            {
                this.selectionForm = selectionForm;
                this.Text = "Add Document";
            }

            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);

                // The picker is scoped to the dialog's case, so added documents come from the same
                // case as the record.
                DocumentSelectionForm dlg = new DocumentSelectionForm(selectionForm.CaseDes);
                dlg.AllowSearch = true;
                dlg.StartPosition = FormStartPosition.CenterParent;

                // Cancelling the picker leaves the dialog's list unchanged.
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                // A nested class can call its outer class's private AddDocument, so the added
                // document reaches both the list view and the Documents list.
                selectionForm.AddDocument(dlg.SelectedDocument);
            }
        }

        private System.Windows.Forms.Panel topPanel;
        private BaseListView listView = null;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private Panel fillPanel;
        private Label label1;
        /// <summary>
        /// Backing list returned by the Documents getter; it is appended to and never replaced
        /// after construction.
        /// </summary>
        private System.Collections.Generic.List<IDocumentInfo> documents = null;
        private System.ComponentModel.IContainer components = null;
        public ICaseInfoDescriptor CaseDes { get; private set; }

        /// <summary>
        /// The getter returns the live list, and the setter appends rather than replaces; setting
        /// null throws in the foreach.
        /// </summary>
        public List<IDocumentInfo> Documents
        {
            get => documents;
            set
            {
                foreach (var document in value)
                {
                    AddDocument(document);
                }
            }
        }

        public PostApprovalDocumentSelectionForm(ICaseInfoDescriptor caseDes)
        {
            // The designer controls are created first, because fillPanel must exist before the
            // list view is added to it.
            InitializeComponent();

            // The list must exist before Invoke assigns Documents, because the setter appends to
            // it.
            documents = new List<IDocumentInfo>();
            CaseDes = caseDes;

            listView = new BaseListView();
            listView.View = System.Windows.Forms.View.Details;
            listView.GridLines = true;
            ColumnHeader header = new ColumnHeader();
            // A width of -1 asks WinForms to size the column to its contents.
            header.Width = -1;
            header.Text = "Document Name";
            listView.Columns.Add(header);

            listView.Dock = System.Windows.Forms.DockStyle.Fill;
            fillPanel.Controls.Add(this.listView);

            listView.MouseUp += OnListViewMouseUp;

            // OK is wired here, while Cancel is wired inside InitializeComponent.
            btnOK.Click += OnOKClick;
        }

        #region Private Methods

        /// <summary>
        /// Adds the name as a row with the document in its Tag and appends the document to the
        /// list; nothing checks for duplicates, so the same document can be listed twice.
        /// </summary>
        private void AddDocument(IDocumentInfo docInfo)
        {
            ListViewItem lvItem = listView.Items.Add(docInfo.Name);
            lvItem.Tag = docInfo;
            documents.Add(docInfo);
        }

        #endregion

        #region Events

        private void OnListViewMouseUp(object sender, MouseEventArgs e)
        {
            // Only a right-button release opens the menu.
            if (e.Button != MouseButtons.Right)
                return;

            PopupMenu popupMenu = new PopupMenu();
            popupMenu.MenuCommands.Add(new AddDocumentToPostApprovalMenuCommand(this));
            // The click point is in list view coordinates, so it is converted to screen
            // coordinates for the popup.
            popupMenu.TrackPopup(this.listView, this.listView.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
        }

        void OnOKClick(object sender, System.EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, and ShowDialog then returns OK.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            
        }

        void OnCancelClick(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        #endregion

        #region InitializeComponent

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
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
            this.topPanel = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.topPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.label1);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(781, 55);
            this.topPanel.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 55);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(781, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.fillPanel);
            this.panel1.Controls.Add(this.splitter2);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 58);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(781, 350);
            this.panel1.TabIndex = 2;
            // 
            // fillPanel
            // 
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(781, 299);
            this.fillPanel.TabIndex = 2;
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter2.Location = new System.Drawing.Point(0, 299);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(781, 3);
            this.splitter2.TabIndex = 1;
            this.splitter2.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnOK);
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 302);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(781, 48);
            this.panel2.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(613, 13);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(694, 13);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select Documents";
            // 
            // PostApprovalDocumentSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(781, 408);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.topPanel);
            this.Name = "PostApprovalDocumentSelectionForm";
            this.ShowIcon = false;
            this.Text = "Add to Post Approval";
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

    }
}

/*
 * Single-page wizard that creates a will for a client or edits an existing will, depending on
 * which constructor is used. The Will property copies values between the WillInfo and the form
 * controls in both directions. OnFinishClick checks the title, then PerformCreate or PerformModify
 * sends the will to the will session, first uploading the chosen document if there is one, and
 * raises a CREATE or UPDATE notification. loadDocumentBtn_Click only records the file path; the
 * upload happens at Finish.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Forms;
using Crownwood.DotNetMagic.Controls;
using CMS.Business.Will;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Ui.Will.TreeNodes;
using CMS.Business.Doc;
using CMS.Business.Security.Shared;
using CMS.Business.Notification;
using CMS.Business.Doc.Transfer;

namespace CMS.Ui.Will.Wizards
{
    /// <summary>
    /// Summary description for WillWizard.
    /// </summary>
    public class WillWizard : WizardDialog
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label15;
        private WizardPage willDetailsPage;
        private TextBox nameText;
        private DateTimePicker probateDate;
        private TextBox storageText;
        private TextBox notesText;
        private TextBox custodianText;
        private DateTimePicker signatureDate;
        private Button loadDocumentBtn;
        private TextBox documentNameText;
        private Label label7;

        /// <summary>
        /// Write-only; the menu commands pass their sink in here before calling Show.
        /// </summary>
        public Ui.Notification.EventSinkResponse Response
        {
            set
            {
                response = value;
            }
        }

        public CMS.Business.Will.WillInfo Will
        {
            get
            {
                // Each read copies the current control values into willInfo and returns that same
                // object, so every call picks up the latest edits. Text is trimmed, so a title of
                // spaces becomes empty.
                willInfo.Name = nameText.Text.Trim();
                // Only the date part is kept; a picker always holds a value, so both dates are
                // always written, even if the user never touched them.
                willInfo.SignatureDate = signatureDate.Value.Date;
                willInfo.Custodian = custodianText.Text.Trim();
                willInfo.ProbateDate = probateDate.Value.Date;
                willInfo.Storage = storageText.Text.Trim();
                willInfo.Notes = notesText.Text.Trim();
                return willInfo;
            }
            set
            {
                willInfo = value;
                nameText.Text = value.Name;
                // Both dates must fall on or after the pickers' MinDate of 1 January 1900,
                // otherwise setting Value throws ArgumentOutOfRangeException.
                signatureDate.Value = value.SignatureDate.Date;
                custodianText.Text = value.Custodian;
                probateDate.Value = value.ProbateDate.Date;
                storageText.Text = value.Storage;
                notesText.Text = value.Notes;
                this.documentNameText.Text = value.DocumentName;
                
            }
        }

        /// <summary>
        /// Client the new will is attached to; it is set only by the create constructor.
        /// </summary>
        private IClientInfoDescriptor clientDes = null;
        private Ui.Notification.EventSinkResponse response = null;
        private WillInfo willInfo = null;
        /// <summary>
        /// Full path of the document chosen in the dialog; null means no upload at Finish.
        /// </summary>
        private string importWillFilename = null;
        /// <summary>
        /// Chooses between PerformModify and PerformCreate at Finish.
        /// </summary>
        protected bool modify = false;

        public WillWizard(IClientInfoDescriptor clientDes)
        {
            this.modify = false;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Reorders the tab stops so the six data fields come first, in the order 0 to 5.
            CustomInitializeComponent();
            this.clientDes = clientDes;
            willInfo = new WillInfo();
        }

        public WillWizard(WillInfo will)
        {
            this.modify = true;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            CustomInitializeComponent();
            // Filling the controls through the property also shows the will's existing document
            // name.
            this.Will = will;
        }

        /// <summary>
        /// Custom initialisation
        /// </summary>
        private void CustomInitializeComponent()
        {
            nameText.TabIndex = 0;
            signatureDate.TabIndex = 1;
            custodianText.TabIndex = 2;
            probateDate.TabIndex = 3;
            storageText.TabIndex = 4;
            notesText.TabIndex = 5;
        }

       
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.willDetailsPage = new WizardPage();
            this.loadDocumentBtn = new Button();
            this.documentNameText = new TextBox();
            this.label7 = new Label();
            this.signatureDate = new System.Windows.Forms.DateTimePicker();
            this.label15 = new System.Windows.Forms.Label();
            this.nameText = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.probateDate = new System.Windows.Forms.DateTimePicker();
            this.label10 = new System.Windows.Forms.Label();
            this.storageText = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.notesText = new System.Windows.Forms.TextBox();
            this.custodianText = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.willDetailsPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizardControl.HeaderPanel
            // 
            this.wizardControl.HeaderPanel.BackColor = System.Drawing.SystemColors.Window;
            this.wizardControl.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.wizardControl.HeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.wizardControl.HeaderPanel.Name = "_panelTop";
            this.wizardControl.HeaderPanel.Size = new System.Drawing.Size(421, 79);
            this.wizardControl.HeaderPanel.TabIndex = 1;
            this.wizardControl.SelectedIndex = 0;
            this.wizardControl.Size = new System.Drawing.Size(421, 515);
            this.wizardControl.Title = "New Will Wizard";
            // 
            // wizardControl.TrailerPanel
            // 
            this.wizardControl.TrailerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.wizardControl.TrailerPanel.Location = new System.Drawing.Point(0, 467);
            this.wizardControl.TrailerPanel.Name = "_panelBottom";
            this.wizardControl.TrailerPanel.Size = new System.Drawing.Size(421, 48);
            this.wizardControl.TrailerPanel.TabIndex = 2;
            this.wizardControl.WizardPages.AddRange(new WizardPage[] {
                                                              this.willDetailsPage});
            // 
            // willDetailsPage
            // 
            this.willDetailsPage.CaptionTitle = "Will Wizard";
            this.willDetailsPage.Controls.Add(this.loadDocumentBtn);
            this.willDetailsPage.Controls.Add(this.documentNameText);
            this.willDetailsPage.Controls.Add(this.label7);
            this.willDetailsPage.Controls.Add(this.signatureDate);
            this.willDetailsPage.Controls.Add(this.label15);
            this.willDetailsPage.Controls.Add(this.nameText);
            this.willDetailsPage.Controls.Add(this.label12);
            this.willDetailsPage.Controls.Add(this.probateDate);
            this.willDetailsPage.Controls.Add(this.label10);
            this.willDetailsPage.Controls.Add(this.storageText);
            this.willDetailsPage.Controls.Add(this.label13);
            this.willDetailsPage.Controls.Add(this.notesText);
            this.willDetailsPage.Controls.Add(this.custodianText);
            this.willDetailsPage.Controls.Add(this.label2);
            this.willDetailsPage.Controls.Add(this.label1);
            this.willDetailsPage.FullPage = false;
            this.willDetailsPage.InactiveBackColor = System.Drawing.Color.Empty;
            this.willDetailsPage.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.willDetailsPage.InactiveTextColor = System.Drawing.Color.Empty;
            this.willDetailsPage.Location = new System.Drawing.Point(0, 0);
            this.willDetailsPage.Name = "willDetailsPage";
            this.willDetailsPage.SelectBackColor = System.Drawing.Color.Empty;
            this.willDetailsPage.SelectTextBackColor = System.Drawing.Color.Empty;
            this.willDetailsPage.SelectTextColor = System.Drawing.Color.Empty;
            this.willDetailsPage.Size = new System.Drawing.Size(421, 388);
            this.willDetailsPage.SubTitle = "This wizard allows you to enter all the information relevant to a Will. If all th" +
                "e information is not available it may be entered at a later date.";
            this.willDetailsPage.TabIndex = 0;
            this.willDetailsPage.Title = "Will Wizard";
            this.willDetailsPage.ToolTip = "Page";
            // 
            // loadDocumentBtn
            // 
            this.loadDocumentBtn.Location = new System.Drawing.Point(349, 223);
            this.loadDocumentBtn.Name = "loadDocumentBtn";
            this.loadDocumentBtn.Size = new System.Drawing.Size(30, 21);
            this.loadDocumentBtn.TabIndex = 6;
            this.loadDocumentBtn.Text = "...";
            loadDocumentBtn.Click += new EventHandler(loadDocumentBtn_Click);
            // 
            // documentNameText
            // 
            this.documentNameText.Location = new System.Drawing.Point(147, 223);
            this.documentNameText.Name = "documentNameText";
            this.documentNameText.ReadOnly = true;
            this.documentNameText.Size = new System.Drawing.Size(195, 23);
            this.documentNameText.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(49, 217);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(89, 29);
            this.label7.TabIndex = 30;
            this.label7.Text = "Document";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // signatureDate
            // 
            this.signatureDate.AllowDrop = true;
            this.signatureDate.CustomFormat = "";
            this.signatureDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.signatureDate.Location = new System.Drawing.Point(147, 41);
            this.signatureDate.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.signatureDate.Name = "signatureDate";
            this.signatureDate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.signatureDate.Size = new System.Drawing.Size(100, 23);
            this.signatureDate.TabIndex = 1;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(64, 105);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(74, 34);
            this.label15.TabIndex = 18;
            this.label15.Text = "Probate date";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nameText
            // 
            this.nameText.Location = new System.Drawing.Point(147, 8);
            this.nameText.Name = "nameText";
            this.nameText.Size = new System.Drawing.Size(161, 23);
            this.nameText.TabIndex = 0;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(51, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(87, 37);
            this.label12.TabIndex = 14;
            this.label12.Text = "Title/Reference";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // probateDate
            // 
            this.probateDate.AllowDrop = true;
            this.probateDate.CustomFormat = "";
            this.probateDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.probateDate.Location = new System.Drawing.Point(147, 109);
            this.probateDate.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.probateDate.Name = "probateDate";
            this.probateDate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.probateDate.Size = new System.Drawing.Size(100, 23);
            this.probateDate.TabIndex = 3;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(41, 152);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(97, 40);
            this.label10.TabIndex = 13;
            this.label10.Text = "Storage location";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // storageText
            // 
            this.storageText.Location = new System.Drawing.Point(147, 152);
            this.storageText.Multiline = true;
            this.storageText.Name = "storageText";
            this.storageText.Size = new System.Drawing.Size(215, 58);
            this.storageText.TabIndex = 4;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(90, 257);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(48, 33);
            this.label13.TabIndex = 12;
            this.label13.Text = "Notes";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // notesText
            // 
            this.notesText.Location = new System.Drawing.Point(147, 257);
            this.notesText.Multiline = true;
            this.notesText.Name = "notesText";
            this.notesText.Size = new System.Drawing.Size(240, 114);
            this.notesText.TabIndex = 7;
            // 
            // custodianText
            // 
            this.custodianText.Location = new System.Drawing.Point(147, 71);
            this.custodianText.Name = "custodianText";
            this.custodianText.Size = new System.Drawing.Size(228, 23);
            this.custodianText.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(56, 71);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 34);
            this.label2.TabIndex = 1;
            this.label2.Text = "Custodian";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(53, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 34);
            this.label1.TabIndex = 0;
            this.label1.Text = "Signature date";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // WillWizard
            // 
            this.AcceptButton = this.wizardControl.FinishButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.wizardControl.CancelButton;
            this.ClientSize = new System.Drawing.Size(421, 515);
            this.Name = "WillWizard";
            this.Text = "CMS";
            this.willDetailsPage.ResumeLayout(false);
            this.willDetailsPage.PerformLayout();
            this.ResumeLayout(false);

        }

        protected override void OnFinishClick(object sender, EventArgs e)
        {
            if (Will != null)
            {
                // An empty trimmed title stops Finish and leaves the wizard open for correction.
                if (Will.Name == string.Empty)
                {
                    MessageBox.Show("Please enter a Will Title/Reference.", "CMS - Will", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            if (modify)
            {
                PerformModify();
            }
            else
            {
                PerformCreate();
            }

            // Close runs after either path returns, including after a failure message has been
            // shown.
            Close();
        }

        protected void PerformCreate()
        {
            Cursor.Current = Cursors.WaitCursor;

            WillMgmtSession session = WillMgmtSessionSingleton.Session;
            // The local variable hides the field, but the Will getter returns the field's object,
            // so both refer to the same instance until CreateWill runs.
            WillInfo willInfo = Will;
            willInfo.ClientID = clientDes.ID;

            bool result = false;
            if(importWillFilename!=null)
            {

                FileTransferClient ftc = new FileTransferClient();
                // The upload runs before CreateWill, and its context is passed to the create
                // overload together with the displayed file name.
                IFileTransferContext utx = ftc.Upload(importWillFilename, null);
                willInfo.DocumentName = this.documentNameText.Text.Trim();
                // CreateWill takes the will by ref, so the notification below sends whatever
                // object the session leaves in willInfo.
                result = session.CreateWill(ref willInfo, utx, Ui.Util.Authentication.Instance.LoggedOnUser);
                
            }
            else
            {
               // With no document chosen, the will is created without a file.
               result = session.CreateWill(ref willInfo, Ui.Util.Authentication.Instance.LoggedOnUser);
            }

            if (!result)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to create the Will.",
                    "CMS - Create Will Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            NotificationClass notifyClass = NotificationClass.WILL;
            NotificationType notifyType = NotificationType.CREATE;
            object obj = willInfo;
            Ui.Notification.LocalObjectEventArgs eventArgs =
                new Ui.Notification.LocalObjectEventArgs(notifyClass, notifyType, obj);
            // The notification goes through the shared EventSinkResponse instance, not the sink
            // set through Response.
            Ui.Notification.EventSinkResponse.Instance.Respond(eventArgs);
            Cursor.Current = Cursors.Default;
        }

        protected void PerformModify()
        {
            Cursor.Current = Cursors.WaitCursor;

            WillMgmtSession session = WillMgmtSessionSingleton.Session;
            WillInfo willInfo = Will;

            bool result = false;
            if (importWillFilename != null)
            {
                FileTransferClient ftc = new FileTransferClient();
                IFileTransferContext utx = ftc.Upload(importWillFilename, null);
                // The document name stored is the short name shown in the text box, not the full
                // path that was uploaded.
                this.willInfo.DocumentName = this.documentNameText.Text.Trim();
                result = session.UpdateWill(this.willInfo, utx, Ui.Util.Authentication.Instance.LoggedOnUser);
            }
            else
            {
              result = session.UpdateWill(this.willInfo, Ui.Util.Authentication.Instance.LoggedOnUser);
            }

            if (!result)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to modify the Will.",
                    "CMS - Modify Will Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            NotificationClass notifyClass = NotificationClass.WILL;
            NotificationType notifyType = NotificationType.UPDATE;
            object obj = willInfo;
            Ui.Notification.LocalObjectEventArgs eventArgs =
                new Ui.Notification.LocalObjectEventArgs(notifyClass, notifyType, obj);
            Ui.Notification.EventSinkResponse.Instance.Respond(eventArgs);
            Cursor.Current = Cursors.Default;
        }

        private void loadDocumentBtn_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = "CMS - Will Wizard - Import Will";
                ofd.Multiselect = false;
                ofd.InitialDirectory = Ui.Archive.Util.ImportExistingLocation.Location;
                ofd.CheckFileExists = true;
                ofd.CheckPathExists = true;

                StringBuilder sb = new StringBuilder();

                sb.Append("Microsoft word files (*.doc)|*.doc");
                sb.Append("|Adobe Acrobat Document (*.pdf)|*.pdf");
                sb.Append("|Microsoft word template files (*.dot)|*.dot");
                sb.Append("|Rich text files (*.rtf)|*.rtf");
                sb.Append("|Text files (*.txt)|*.txt");
                sb.Append("|Tif files (*.tif)|*.tif");
                sb.Append("|Jpg files (*.jpg)|*.jpg");
                sb.Append("|Bitmap files (*.bmp)|*.bmp");
                sb.Append("|All files (*.*)|*.*");

                ofd.Filter = sb.ToString();

                // Cancelling keeps any file chosen earlier.
                if (ofd.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                if (ofd.FileNames.Length == 0)
                {
                    return;
                }

                this.importWillFilename = ofd.FileName;
                int indx = importWillFilename.LastIndexOf("\\");
                // Keeps only the text after the last backslash. For example, C:\Docs\will.pdf
                // gives indx 7 and the substring from 8 with length 16 − 8 = 8, which is will.pdf.
                // With no backslash, indx is −1 and the whole string is kept.
                this.documentNameText.Text = importWillFilename.Substring(indx + 1, importWillFilename.Length - (indx + 1));
            }
        }
    }
}

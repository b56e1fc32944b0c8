/*
 * Modal dialog that asks which user a scan should be e-mailed to. OK returns the user selected in
 * the combo box, None returns OK with a null User, and Cancel returns Cancel. The combo box is
 * built in code after the designer setup. Pressing Enter clicks OK only while focus is outside the
 * combo box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Mail;

using CMS.Business.Domain;
using CMS.Business.User;

namespace CMS.Ui.Scanning.Util
{
    public class ScanEmailUserSelectionForm : Form
    {
        private Label userLabel;

        private Forms.UserComboBox userComboBox;
        private Button okButton;
        private Button cancelButton;

        private Button btnNone;

        private bool noneChosen;

        private System.ComponentModel.Container components = null;

        public ScanEmailUserSelectionForm()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// Null after None is chosen; otherwise whatever the combo box has selected.
        /// </summary>
        public IUserInfo User
        {
            get { return noneChosen ? null : userComboBox.SelectedUser; }
        }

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

        #region Initialize

        private void InitializeComponent()
        {
            this.userLabel = new Label();

            this.okButton = new Button();
            this.cancelButton = new Button();
            this.btnNone = new Button();
            this.SuspendLayout();
            this.userLabel.Location = new Point(8, 8);
            this.userLabel.Name = "userLabel";
            this.userLabel.Size = new Size(40, 21);
            this.userLabel.TabIndex = 0;
            this.userLabel.Text = "User";
            this.userLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.FlatStyle = FlatStyle.System;
            this.okButton.Location = new Point(65, 57);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 21);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "&OK";
            this.okButton.Click += new EventHandler(okButton_Click);
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.FlatStyle = FlatStyle.System;
            this.cancelButton.Location = new Point(231, 57);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 21);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new EventHandler(cancelButton_Click);

            this.btnNone.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnNone.FlatStyle = FlatStyle.System;
            this.btnNone.Location = new Point(150, 57);
            this.btnNone.Name = "btnNone";
            this.btnNone.Size = new Size(75, 21);
            this.btnNone.TabIndex = 4;
            this.btnNone.Text = "None";

            this.AcceptButton = this.okButton;
            this.AutoScaleBaseSize = new Size(5, 13);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(314, 90);
            this.Controls.Add(this.btnNone);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.userLabel);
            this.Icon = Forms.Properties.Resources.App;
            this.Name = "ScanEmailUserSelectionForm";
            this.Text = "Email Scan";
            Load += new EventHandler(ScanEmailUserSelectionForm_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Must follow InitializeComponent because it creates the combo box and wires the None
        /// button, which InitializeComponent does not.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.Text = DomainManager.Instance.Domain + " - Email Scan";
            this.userComboBox = new Forms.UserComboBox(false);
            this.Controls.Add(this.userComboBox);
            this.userComboBox.Location = new Point(56, 8);
            this.userComboBox.Name = "userComboBox";
            this.userComboBox.Size = new Size(250, 21);
            this.userComboBox.InitializeData(false);
            this.userComboBox.TabIndex = 1;
            this.userComboBox.Enter += new EventHandler(OnUserComboBoxEnter);
            this.userComboBox.Leave += new EventHandler(OnUserComboBoxLeave);

            this.btnNone.Click += new EventHandler(OnNoneClick);
        }

        private void OnNoneClick(object sender, EventArgs e)
        {
            noneChosen = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
       
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Puts focus in the combo box's text entry when the dialog opens.
            userComboBox.SelectTextBox();
        }

        /// <summary>
        /// Clearing AcceptButton while the combo box has focus stops Enter from clicking OK; Leave
        /// restores it.
        /// </summary>
        private void OnUserComboBoxEnter(object sender, EventArgs e)
        {
            AcceptButton = null;
        }

        private void OnUserComboBoxLeave(object sender, EventArgs e)
        {
            AcceptButton = okButton;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Resets the flag so a User chosen after an earlier None is not hidden.
            noneChosen = false;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void ScanEmailUserSelectionForm_Load(object sender, EventArgs e)
        {

        }
    }
}

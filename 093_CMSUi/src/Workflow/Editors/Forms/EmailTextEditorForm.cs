/*
 * Modal dialog that collects a contact name and an email address. Callers read the trimmed
 * EmailName and Email properties after ShowDialog returns OK. The Add button checks both fields
 * before closing. The Cancel button closes with Cancel through its designer-set DialogResult.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Domain;

using CMS.Ui.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{
    public class EmailTextEditorForm : CMSForm
    {
        #region data

        private System.Windows.Forms.Panel fixBottomPanel;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label valueLabel;
        private System.Windows.Forms.TextBox valueText;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label Namelabel;
        #endregion

        #region interface properties

        public string Email
        {
            // The getter trims but the setter stores the value as given, so a value read back can
            // differ from the one assigned.
            get { return valueText.Text.Trim(); }
            set { valueText.Text = value; }
        }

        public string EmailName
        {
            get { return nameTextBox.Text.Trim(); }
            set { nameTextBox.Text = value; }
        }

        #endregion

        #region overhead

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public EmailTextEditorForm()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it reads the designer-set Text and
            // changes valueLabel.
            CustomInitializeComponent();
        }

        private void CustomInitializeComponent()
        {
            //set the Form Title
            Text = string.Format(Text, DomainManager.Instance.Domain);
            valueLabel.AutoSize = true;
        }

        #endregion

        #region private operations

        private void acceptButton_Click(object sender, System.EventArgs e)
        {
            // Both fields are required after trimming. On failure, DialogResult stays unset and
            // the dialog remains open.
            if (valueText.Text.Trim() == string.Empty || nameTextBox.Text.Trim() == string.Empty)
            {
                MessageBox.Show("Values must be entered before attempting to continue.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (!valueText.Text.Trim().Contains("@") || !valueText.Text.Trim().Contains("."))
            {
                MessageBox.Show("The email format is not correct.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // DialogResult is set to OK before Close so that ShowDialog returns OK to the caller.
            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion

        #region Component Designer generated code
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
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            fixBottomPanel = new System.Windows.Forms.Panel();
            acceptButton = new System.Windows.Forms.Button();
            cancelButton = new System.Windows.Forms.Button();
            valueLabel = new System.Windows.Forms.Label();
            valueText = new System.Windows.Forms.TextBox();
            nameTextBox = new System.Windows.Forms.TextBox();
            Namelabel = new System.Windows.Forms.Label();
            fixBottomPanel.SuspendLayout();
            SuspendLayout();
            //
            // fixBottomPanel
            //
            fixBottomPanel.Controls.Add(acceptButton);
            fixBottomPanel.Controls.Add(cancelButton);
            fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            fixBottomPanel.Location = new System.Drawing.Point(0, 172);
            fixBottomPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            fixBottomPanel.Name = "fixBottomPanel";
            fixBottomPanel.Size = new System.Drawing.Size(508, 53);
            fixBottomPanel.TabIndex = 3;
            //
            // acceptButton
            //
            acceptButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            acceptButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            acceptButton.Location = new System.Drawing.Point(284, 0);
            acceptButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            acceptButton.Name = "acceptButton";
            acceptButton.Size = new System.Drawing.Size(100, 26);
            acceptButton.TabIndex = 3;
            acceptButton.Text = "&Add";
            acceptButton.Click += new System.EventHandler(acceptButton_Click);
            //
            // cancelButton
            //
            cancelButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cancelButton.Location = new System.Drawing.Point(392, 0);
            cancelButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(100, 26);
            cancelButton.TabIndex = 4;
            cancelButton.Text = "&Cancel";
            //
            // valueLabel
            //
            valueLabel.Location = new System.Drawing.Point(16, 66);
            valueLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            valueLabel.Name = "valueLabel";
            valueLabel.Size = new System.Drawing.Size(85, 28);
            valueLabel.TabIndex = 4;
            valueLabel.Text = "Email:";
            valueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // valueText
            //
            valueText.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            valueText.Location = new System.Drawing.Point(109, 70);
            valueText.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            valueText.Name = "valueText";
            valueText.Size = new System.Drawing.Size(381, 22);
            valueText.TabIndex = 2;
            //
            // nameTextBox
            //
            nameTextBox.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            nameTextBox.Location = new System.Drawing.Point(109, 25);
            nameTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            nameTextBox.Name = "nameTextBox";
            nameTextBox.Size = new System.Drawing.Size(381, 22);
            nameTextBox.TabIndex = 1;
            //
            // Namelabel
            //
            Namelabel.Location = new System.Drawing.Point(16, 21);
            Namelabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Namelabel.Name = "Namelabel";
            Namelabel.Size = new System.Drawing.Size(85, 28);
            Namelabel.TabIndex = 6;
            Namelabel.Text = "Name:";
            Namelabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // EmailTextEditorForm
            //
            AcceptButton = acceptButton;
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(508, 225);
            Controls.Add(fixBottomPanel);
            Controls.Add(nameTextBox);
            Controls.Add(Namelabel);
            Controls.Add(valueText);
            Controls.Add(valueLabel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "EmailTextEditorForm";
            Text = "Add new email";
            fixBottomPanel.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}

/*
 * Shows a small fixed dialog where the user picks a date range and an output format, either "Pdf"
 * or "Excel", for a case digest print preview. The constructor builds the controls, then wires
 * handlers that keep the From date no later than the To date by calendar day. Finish and Cancel
 * set DialogResult and close the dialog. Callers then read From, To and Format, where the two
 * dates pass through StartOfDay and EndOfDay.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using CMS.Business.Domain;
using CMS.Business.Util;

using CMS.Ui.Forms.Properties;

#endregion

namespace CMS.Ui.Case.Digest.Forms
{
    public class CaseDigestPrintPreviewDialog : Form
    {
        /// <summary>
        /// This is the first item added to the format list, and index 0 is selected at startup, so
        /// it is the initial value of Format.
        /// </summary>
        public const string DEFAULT_FORMAT = "Pdf";

        #region Class Members

        private Label label2;
        private Label label1;
        private DateTimePicker fromDate;
        private DateTimePicker toDate;
        private Panel fixBottomPanel;
        private Button cancelButton;
        private Button acceptButton;
        private ComboBox saveAsComboBox;
        private Label saveAsLabel;
        private System.ComponentModel.Container components = null;

        #endregion

        #region Constructors

        public CaseDigestPrintPreviewDialog()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // This must run after InitializeComponent, because it fills the "{0}" in the
            // designer-set title with the domain and subscribes to pickers that only exist once
            // InitializeComponent has created them.
            CustomInitializeComponent();
        }


        #endregion

        #region Protected Methods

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


        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CaseDigestPrintPreviewDialog));
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.fromDate = new System.Windows.Forms.DateTimePicker();
            this.toDate = new System.Windows.Forms.DateTimePicker();
            this.fixBottomPanel = new System.Windows.Forms.Panel();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.saveAsComboBox = new System.Windows.Forms.ComboBox();
            this.saveAsLabel = new System.Windows.Forms.Label();
            this.fixBottomPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // label2
            //
            this.label2.Location = new System.Drawing.Point(12, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 20);
            this.label2.TabIndex = 7;
            this.label2.Text = "From";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label1
            //
            this.label1.Location = new System.Drawing.Point(12, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 20);
            this.label1.TabIndex = 8;
            this.label1.Text = "To";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // fromDate
            //
            this.fromDate.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fromDate.Location = new System.Drawing.Point(75, 12);
            this.fromDate.Name = "fromDate";
            this.fromDate.Size = new System.Drawing.Size(173, 20);
            this.fromDate.TabIndex = 0;
            this.fromDate.Format = DateTimePickerFormat.Custom;
            this.fromDate.CustomFormat = "dd/MM/yyyy hh:mm tt";
            //
            // toDate
            //
            this.toDate.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.toDate.Location = new System.Drawing.Point(75, 38);
            this.toDate.Name = "toDate";
            this.toDate.Size = new System.Drawing.Size(173, 20);
            this.toDate.TabIndex = 1;
            this.toDate.Format = DateTimePickerFormat.Custom;
            this.toDate.CustomFormat = "dd/MM/yyyy hh:mm tt";
            //
            // fixBottomPanel
            //
            this.fixBottomPanel.Controls.Add(this.acceptButton);
            this.fixBottomPanel.Controls.Add(this.cancelButton);
            this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fixBottomPanel.Location = new System.Drawing.Point(0, 97);
            this.fixBottomPanel.Name = "fixBottomPanel";
            this.fixBottomPanel.Size = new System.Drawing.Size(254, 48);
            this.fixBottomPanel.TabIndex = 9;
            //
            // acceptButton
            //
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.acceptButton.Location = new System.Drawing.Point(88, 8);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 21);
            this.acceptButton.TabIndex = 1;
            this.acceptButton.Text = "&Finish";
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            //
            // cancelButton
            //
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(171, 8);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 21);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // saveAsComboBox
            // 
            this.saveAsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.saveAsComboBox.FormattingEnabled = true;
            this.saveAsComboBox.Items.AddRange(new object[] {
            DEFAULT_FORMAT,
            "Excel"});
            this.saveAsComboBox.Location = new System.Drawing.Point(75, 64);
            this.saveAsComboBox.Name = "saveAsComboBox";
            this.saveAsComboBox.Size = new System.Drawing.Size(121, 21);
            this.saveAsComboBox.TabIndex = 10;
            // 
            // saveAsLabel
            // 
            this.saveAsLabel.Location = new System.Drawing.Point(12, 64);
            this.saveAsLabel.Name = "saveAsLabel";
            this.saveAsLabel.Size = new System.Drawing.Size(57, 23);
            this.saveAsLabel.TabIndex = 11;
            this.saveAsLabel.Text = "Save As";
            this.saveAsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // CaseDigestPrintPreviewDialog
            //
            this.AcceptButton = this.acceptButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(254, 145);
            this.Controls.Add(this.saveAsLabel);
            this.Controls.Add(this.saveAsComboBox);
            this.Controls.Add(this.fixBottomPanel);
            this.Controls.Add(this.toDate);
            this.Controls.Add(this.fromDate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = Resources.App;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1000, 1000);
            this.MinimizeBox = false;
            this.Name = "CaseDigestPrintPreviewDialog";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "{0} - Print Preview";
            this.fixBottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion

        #region Private Methods

        /// <summary>
        /// Custom initialization
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.Text = string.Format(this.Text, new object[] { DomainManager.Instance.Domain });

            this.fromDate.ValueChanged += new EventHandler(this.OnFromDateChanged);
            this.toDate.ValueChanged += new EventHandler(this.OnToDateChanged);
            saveAsComboBox.SelectedIndex = 0;
        }


        #endregion

        #region Event Handling

        protected void OnFromDateChanged(object sender, EventArgs e)
        {
            // Only the date parts are compared, so times on the same day are never corrected. For
            // example, if From is moved to the 5th while To is the 3rd, To becomes the 5th at
            // midnight.
            if (this.toDate.Value.Date.Ticks < this.fromDate.Value.Date.Ticks)
            {
                // This assignment raises OnToDateChanged, which finds the two dates equal by day
                // and changes nothing, so the handlers do not loop.
                this.toDate.Value = this.fromDate.Value.Date;
            }
        }

        protected void OnToDateChanged(object sender, EventArgs e)
        {
            if (this.fromDate.Value.Date.Ticks > this.toDate.Value.Date.Ticks)
            {
                // This is the mirror of OnFromDateChanged. Moving To to the 2nd while From is the
                // 4th pulls From back to the 2nd at midnight.
                this.fromDate.Value = this.toDate.Value.Date;
            }
        }

        private void acceptButton_Click(object sender, EventArgs e)
        {
            // The cancel button already carries DialogResult.Cancel from the designer. This button
            // does not, so the result is set explicitly before closing.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion

        #region Instance Properties

        public bool FromEnabled
        {
            get { return this.fromDate.Enabled; }
            set { this.fromDate.Enabled = value; }
        }

        public bool ToEnabled
        {
            get { return this.toDate.Enabled; }
            set { this.toDate.Enabled = value; }
        }

        public DateTime From
        {
            get { return this.fromDate.Value.StartOfDay(); }
            set { this.fromDate.Value = value; }
        }

        public DateTime To
        {
            get { return this.toDate.Value.EndOfDay(); }
            set { this.toDate.Value = value; }
        }

        public string Format
        {
            // SelectedItem is non-null after the constructor selects index 0, because the list
            // does not allow free text.
            get { return this.saveAsComboBox.SelectedItem.ToString(); }
            set { this.saveAsComboBox.SelectedItem = value; }
        }

        #endregion
    }
}

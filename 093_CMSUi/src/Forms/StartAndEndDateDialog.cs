/*
 * Modal dialog for picking a date range whose From and To properties return whole-day bounds: From
 * is the start of the chosen "from" day and To the end of the chosen "to" day. Two ValueChanged
 * handlers, attached in CustomInitializeComponent after the designer code has built the pickers,
 * keep the "from" date no later than the "to" date by pulling the other picker along. Finish and
 * Cancel set DialogResult and close.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using CMS.Util;
using CMS.Business.Domain;
using CMS.Business.Util;

namespace CMS.Ui.Forms
{
	/// <summary>
	/// Dialog for choosing a start and end date.
	/// </summary>
	public class StartAndEndDateDialog : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker fromDate;
        private System.Windows.Forms.DateTimePicker toDate;
        private System.Windows.Forms.Panel fixBottomPanel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button acceptButton;

        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        public DateTime From 
        { 
            get
            {
                return DateTimeUtil.StartOfDay(this.fromDate.Value);
            }
            // Assigning raises ValueChanged, so setting From past the current To also moves To;
            // when setting both, each assignment is checked against the other picker's current
            // value.
            set
            {
                this.fromDate.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the (finish) end date.
        /// </summary>
        public DateTime To
        {
            get
            {
                return DateTimeUtil.EndOfDay(this.toDate.Value);
            }
            set
            {
                this.toDate.Value = value;
            }
        }

        private System.ComponentModel.Container components = null;

		public StartAndEndDateDialog()
		{
			InitializeComponent();

            CustomInitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartAndEndDateDialog));
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.fromDate = new System.Windows.Forms.DateTimePicker();
            this.toDate = new System.Windows.Forms.DateTimePicker();
            this.fixBottomPanel = new System.Windows.Forms.Panel();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.fixBottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 20);
            this.label2.TabIndex = 7;
            this.label2.Text = "From";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 20);
            this.label1.TabIndex = 8;
            this.label1.Text = "To";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // fromDate
            // 
            this.fromDate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.fromDate.Location = new System.Drawing.Point(56, 8);
            this.fromDate.Name = "fromDate";
            this.fromDate.Size = new System.Drawing.Size(150, 20);
            this.fromDate.TabIndex = 0;
            // 
            // toDate
            // 
            this.toDate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.toDate.Location = new System.Drawing.Point(56, 37);
            this.toDate.Name = "toDate";
            this.toDate.Size = new System.Drawing.Size(150, 20);
            this.toDate.TabIndex = 1;
            // 
            // fixBottomPanel
            // 
            this.fixBottomPanel.Controls.Add(this.acceptButton);
            this.fixBottomPanel.Controls.Add(this.cancelButton);
            this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fixBottomPanel.Location = new System.Drawing.Point(0, 69);
            this.fixBottomPanel.Name = "fixBottomPanel";
            this.fixBottomPanel.Size = new System.Drawing.Size(214, 48);
            this.fixBottomPanel.TabIndex = 9;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.FlatStyle = FlatStyle.System;
            this.acceptButton.Location = new System.Drawing.Point(48, 8);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 21);
            this.acceptButton.TabIndex = 1;
            this.acceptButton.Text = "&Finish";
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(131, 8);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 21);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // StartAndEndDateDialog
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(214, 117);
            this.Controls.Add(this.fixBottomPanel);
            this.Controls.Add(this.toDate);
            this.Controls.Add(this.fromDate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::CMS.Ui.Forms.Properties.Resources.App;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1000, 1000);
            this.MinimizeBox = false;
            this.Name = "StartAndEndDateDialog";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CMS - Start and End Date";
            this.fixBottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);
		}

        /// <summary>
        /// Replaces the designer title with the current domain name.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.Text = DomainManager.Instance.Domain;

            // scan for value changes
            fromDate.ValueChanged += new System.EventHandler(this.OnFromDateChanged);
            toDate.ValueChanged += new System.EventHandler(this.OnToDateChanged);
        }


        /// <summary>
        /// Handles the form validation when a date is changed.  Detects if the inputted "from"
        /// date is actually greater than the "to" date - invalid - if so, moves the "to" date
        /// up to the "from" date.
        /// </summary>
        /// <param name="sender">The control originating the event.</param>
        /// <param name="e">System event arguments.</param>
        protected void OnFromDateChanged(object sender, EventArgs e)
        {
            // Only the date parts are compared. E.g. from set to the 10th with to on the 8th: to
            // becomes the 10th at midnight; that raises OnToDateChanged, but the dates are now
            // equal so nothing changes further.
            if (toDate.Value.Date.Ticks < fromDate.Value.Date.Ticks)
            {
                toDate.Value = fromDate.Value.Date;
            }
        }


        /// <summary>
        /// Sets the valid date range to prevent a "to" date that is less than the
        /// the "from" date.
        /// </summary>
        /// <param name="sender">The control originating the event.</param>
        /// <param name="e">System event arguments.</param>
        protected void OnToDateChanged(object sender, EventArgs e)
        {
            // If the to date drops below the from date's day, from is pulled down to that day's
            // midnight.
            if (fromDate.Value.Date.Ticks > toDate.Value.Date.Ticks)
            {
                fromDate.Value = toDate.Value.Date;
            }
        }


		// event handler methods

		private void acceptButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}

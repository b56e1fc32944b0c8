namespace CMS.Ui.Reports
{
    partial class ClientInactivityReportForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this._dtInactivity = new System.Windows.Forms.DateTimePicker();
            this._lblInactivityDate = new System.Windows.Forms.Label();
            this._lblClientReference = new System.Windows.Forms.Label();
            this._txtClientReference = new System.Windows.Forms.TextBox();
            this._chkIncludeClosedCases = new System.Windows.Forms.CheckBox();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _dtInactivity
            // 
            this._dtInactivity.Location = new System.Drawing.Point(132, 6);
            this._dtInactivity.Name = "_dtInactivity";
            this._dtInactivity.Size = new System.Drawing.Size(200, 20);
            this._dtInactivity.TabIndex = 0;
            // 
            // _lblInactivityDate
            // 
            this._lblInactivityDate.AutoSize = true;
            this._lblInactivityDate.Location = new System.Drawing.Point(12, 12);
            this._lblInactivityDate.Name = "_lblInactivityDate";
            this._lblInactivityDate.Size = new System.Drawing.Size(89, 13);
            this._lblInactivityDate.TabIndex = 1;
            this._lblInactivityDate.Text = "Last activity Date";
            // 
            // _lblClientReference
            // 
            this._lblClientReference.AutoSize = true;
            this._lblClientReference.Location = new System.Drawing.Point(12, 40);
            this._lblClientReference.Name = "_lblClientReference";
            this._lblClientReference.Size = new System.Drawing.Size(86, 13);
            this._lblClientReference.TabIndex = 2;
            this._lblClientReference.Text = "Client Reference";
            // 
            // _txtClientReference
            // 
            this._txtClientReference.Location = new System.Drawing.Point(132, 33);
            this._txtClientReference.Name = "_txtClientReference";
            this._txtClientReference.Size = new System.Drawing.Size(200, 20);
            this._txtClientReference.TabIndex = 3;
            // 
            // _chkIncludeClosedCases
            // 
            this._chkIncludeClosedCases.AutoSize = true;
            this._chkIncludeClosedCases.Location = new System.Drawing.Point(132, 59);
            this._chkIncludeClosedCases.Name = "_chkIncludeClosedCases";
            this._chkIncludeClosedCases.Size = new System.Drawing.Size(128, 17);
            this._chkIncludeClosedCases.TabIndex = 5;
            this._chkIncludeClosedCases.Text = "Include Closed Cases";
            this._chkIncludeClosedCases.UseVisualStyleBackColor = true;
            // 
            // _btnOK
            // 
            this._btnOK.Location = new System.Drawing.Point(176, 94);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 6;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            // 
            // _btnCancel
            // 
            this._btnCancel.Location = new System.Drawing.Point(257, 94);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 7;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // ClientInactivityReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(343, 129);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._chkIncludeClosedCases);
            this.Controls.Add(this._txtClientReference);
            this.Controls.Add(this._lblClientReference);
            this.Controls.Add(this._lblInactivityDate);
            this.Controls.Add(this._dtInactivity);
            this.Name = "ClientInactivityReportForm";
            this.Text = "Client Inactivty Report";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DateTimePicker _dtInactivity;
        private System.Windows.Forms.Label _lblInactivityDate;
        private System.Windows.Forms.Label _lblClientReference;
        private System.Windows.Forms.TextBox _txtClientReference;
        private System.Windows.Forms.CheckBox _chkIncludeClosedCases;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button _btnCancel;
    }
}

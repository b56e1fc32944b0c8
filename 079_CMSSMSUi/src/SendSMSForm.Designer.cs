namespace CMS.SMS.Ui
{
    partial class SendSMSForm
    {
        private System.Windows.Forms.Label _lblRecipients;
        private System.Windows.Forms.TextBox _txtMessage;
        private System.Windows.Forms.Label _lblMessage;
        private System.Windows.Forms.Button _btnClose;
        private System.Windows.Forms.Button _btnSend;
        private System.Windows.Forms.Panel _pnlRecipients;
        private System.Windows.Forms.Label _lblRemainingCredits;
        private System.Windows.Forms.Label _lblRemainingCreditsCount;
        private System.Windows.Forms.Label _lblRemainingCharacters;
        private System.Windows.Forms.Button _btnAddRecipient;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendSMSForm));
            this._lblRecipients = new System.Windows.Forms.Label();
            this._txtMessage = new System.Windows.Forms.TextBox();
            this._lblMessage = new System.Windows.Forms.Label();
            this._btnClose = new System.Windows.Forms.Button();
            this._btnSend = new System.Windows.Forms.Button();
            this._pnlRecipients = new System.Windows.Forms.Panel();
            this._lblRemainingCredits = new System.Windows.Forms.Label();
            this._lblRemainingCreditsCount = new System.Windows.Forms.Label();
            this._lblRemainingCharacters = new System.Windows.Forms.Label();
            this._btnAddRecipient = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _lblRecipients
            // 
            this._lblRecipients.AutoSize = true;
            this._lblRecipients.Location = new System.Drawing.Point(12, 18);
            this._lblRecipients.Name = "_lblRecipients";
            this._lblRecipients.Size = new System.Drawing.Size(57, 13);
            this._lblRecipients.TabIndex = 1;
            this._lblRecipients.Text = "Recipients";
            // 
            // _txtMessage
            // 
            this._txtMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._txtMessage.Location = new System.Drawing.Point(113, 218);
            this._txtMessage.Multiline = true;
            this._txtMessage.Name = "_txtMessage";
            this._txtMessage.Size = new System.Drawing.Size(496, 82);
            this._txtMessage.TabIndex = 2;
            // 
            // _lblMessage
            // 
            this._lblMessage.AutoSize = true;
            this._lblMessage.Location = new System.Drawing.Point(12, 218);
            this._lblMessage.Name = "_lblMessage";
            this._lblMessage.Size = new System.Drawing.Size(50, 13);
            this._lblMessage.TabIndex = 3;
            this._lblMessage.Text = "Message";
            // 
            // _btnClose
            // 
            this._btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnClose.Location = new System.Drawing.Point(534, 344);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(75, 23);
            this._btnClose.TabIndex = 4;
            this._btnClose.Text = "Close";
            this._btnClose.UseVisualStyleBackColor = true;
            // 
            // _btnSend
            // 
            this._btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnSend.Location = new System.Drawing.Point(443, 344);
            this._btnSend.Name = "_btnSend";
            this._btnSend.Size = new System.Drawing.Size(75, 23);
            this._btnSend.TabIndex = 5;
            this._btnSend.Text = "Send";
            this._btnSend.UseVisualStyleBackColor = true;
            // 
            // _pnlRecipients
            // 
            this._pnlRecipients.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._pnlRecipients.Location = new System.Drawing.Point(113, 18);
            this._pnlRecipients.Name = "_pnlRecipients";
            this._pnlRecipients.Size = new System.Drawing.Size(496, 194);
            this._pnlRecipients.TabIndex = 0;
            // 
            // _lblRemainingCredits
            // 
            this._lblRemainingCredits.AutoSize = true;
            this._lblRemainingCredits.Location = new System.Drawing.Point(12, 319);
            this._lblRemainingCredits.Name = "_lblRemainingCredits";
            this._lblRemainingCredits.Size = new System.Drawing.Size(92, 13);
            this._lblRemainingCredits.TabIndex = 6;
            this._lblRemainingCredits.Text = "Remaining Credits";
            // 
            // _lblRemainingCreditsCount
            // 
            this._lblRemainingCreditsCount.AutoSize = true;
            this._lblRemainingCreditsCount.Location = new System.Drawing.Point(110, 319);
            this._lblRemainingCreditsCount.Name = "_lblRemainingCreditsCount";
            this._lblRemainingCreditsCount.Size = new System.Drawing.Size(98, 13);
            this._lblRemainingCreditsCount.TabIndex = 7;
            this._lblRemainingCreditsCount.Text = "[Remaining Credits]";
            // 
            // _lblRemainingCharacters
            // 
            this._lblRemainingCharacters.AutoSize = true;
            this._lblRemainingCharacters.Location = new System.Drawing.Point(12, 242);
            this._lblRemainingCharacters.Name = "_lblRemainingCharacters";
            this._lblRemainingCharacters.Size = new System.Drawing.Size(42, 13);
            this._lblRemainingCharacters.TabIndex = 8;
            this._lblRemainingCharacters.Text = "[0/140]";
            // 
            // _btnAddRecipient
            // 
            this._btnAddRecipient.Location = new System.Drawing.Point(15, 47);
            this._btnAddRecipient.Name = "_btnAddRecipient";
            this._btnAddRecipient.Size = new System.Drawing.Size(75, 23);
            this._btnAddRecipient.TabIndex = 9;
            this._btnAddRecipient.Text = "Add..";
            this._btnAddRecipient.UseVisualStyleBackColor = true;
            // 
            // SendSMSForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(618, 383);
            this.Controls.Add(this._btnAddRecipient);
            this.Controls.Add(this._lblRemainingCharacters);
            this.Controls.Add(this._lblRemainingCreditsCount);
            this.Controls.Add(this._lblRemainingCredits);
            this.Controls.Add(this._btnSend);
            this.Controls.Add(this._btnClose);
            this.Controls.Add(this._lblMessage);
            this.Controls.Add(this._txtMessage);
            this.Controls.Add(this._lblRecipients);
            this.Controls.Add(this._pnlRecipients);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SendSMSForm";
            this.Text = "SendSMSForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

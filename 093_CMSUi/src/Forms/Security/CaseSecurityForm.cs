/*
 * Dialog that loads, shows and checks the permissions of the item described by InfoDes. OnLoad
 * fetches the stored lists through the business adapter, adjusts an empty whitelist, and passes
 * the lists to the hosted CaseSecurityControl. Save refuses a setting that denies Everyone while
 * allowing no one; otherwise it closes with OK. The caller then reads Whitelisted and Blacklisted,
 * which are rebuilt from the rows on each access.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Util;

namespace CMS.Ui.Forms.Security
{
    public class CaseSecurityForm : CMSForm
    {
        #region Members

        private CMS.Business.DataDriven.IDDInfoDescriptor infoDes = null;
        private CaseSecurityControl control = null;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Panel fillPanel;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Properties

        public List<int> Blacklisted
        {
            get
            {
                return this.control.Blacklisted;
            }
        }

        public List<int> Whitelisted
        {
            get
            {
                return this.control.Whitelisted;
            }
        }

        /// <summary>
        /// Must be set before the form is shown, since OnLoad passes it to GetPermissions.
        /// </summary>
        public CMS.Business.DataDriven.IDDInfoDescriptor InfoDes
        {
            get
            {
                return this.infoDes;
            }

            set
            {
                this.infoDes = value;
            }
        }
        #endregion

        #region Constructor
        #endregion

        #region Initilisation 

        public CaseSecurityForm()
        {
            this.InitializeComponent();
            this.Text = string.Format("{0} - Edit Security", CMS.Business.Domain.DomainManager.Instance.Domain);
            this.control = new CaseSecurityControl();
            this.control.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Controls.Add(control);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            CMS.Security.CasePermissions sp = null;
            // If the fetch fails, the control keeps its default single empty Allow row and the
            // form stays open.
            if (!CMS.Ui.Util.BusinessAdapter.Instance.Security.GetPermissions(this.infoDes, out sp))
            {
                return;
            }
            // Applies only when neither list contains Everyone (INVALID_ID). An empty or null
            // whitelist then gets Everyone added, so the dialog shows an Everyone/Allow row.
            // Example: whitelist null and blacklist [7] give the rows Everyone/Allow and 7/Deny.
            if ((sp.Whitelisted == null || !sp.Whitelisted.Contains(InfoBase.INVALID_ID)) &&
                (sp.Blacklisted == null || !sp.Blacklisted.Contains(InfoBase.INVALID_ID)))
            {
                if (sp.Whitelisted == null)
                {
                    sp.Whitelisted = new List<int>();
                }

                if (sp.Whitelisted.Count == 0)
                {
                    sp.Whitelisted.Add(InfoBase.INVALID_ID);
                }
            }

            this.control.SetPermissions(sp.Whitelisted, sp.Blacklisted);
        }
        #endregion

        #region Event Handlers

        private void OnAcceptClicked(object sender, EventArgs e)
        {
            // Blocks saving when nobody is allowed and Everyone is denied. Example: a single
            // Everyone/Deny row is rejected, but adding user 5/Allow lets it pass. Each property
            // access rebuilds its list from the rows.
            if ((this.Whitelisted == null || this.Whitelisted.Count == 0) &&
                (this.Blacklisted != null && this.Blacklisted.Contains(CMS.Business.Util.InfoBase.INVALID_ID)))
            {
                MessageBox.Show(string.Format("Setting these permissions will result in the {0} being unauthorised for all users, please amend before attempting to continue.", CMS.Business.Domain.DomainManager.Instance.CaseSingular), 
                    CMS.Business.Domain.DomainManager.Instance.Domain, 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Asterisk);
                
                return;
            }

            // DialogResult is set before Close so ShowDialog returns OK to the caller.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        #region Protected Methods
        #endregion

        #endregion

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Private Methods

        private void InitializeComponent()
        {
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.acceptButton);
            this.bottomPanel.Controls.Add(this.cancelButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 343);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(474, 39);
            this.bottomPanel.TabIndex = 0;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.acceptButton.Location = new System.Drawing.Point(315, 4);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 1;
            this.acceptButton.Text = "Save";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.OnAcceptClicked);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(396, 4);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            // 
            // fillPanel
            // 
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(474, 343);
            this.fillPanel.TabIndex = 1;
            // 
            // CaseSecurityForm
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(474, 382);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.bottomPanel);
            this.Name = "CaseSecurityForm";
            this.Text = "CaseSecurityForm";
            this.bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion 
    }
}

/*
 * Edits a case's user permissions by hosting a CaseSecurityItemsControl inside a captioned group
 * box. It converts between the rows and two lists of user ids. SetPermissions rebuilds the rows
 * from the lists: Allow rows from the whitelist, then Deny rows from the blacklist. Blacklisted
 * and Whitelisted rebuild the lists from the current rows on every access. An Everyone row appears
 * in these lists as InfoBase.INVALID_ID.
 */
using System;
using System.Collections.Generic;

namespace CMS.Ui.Forms.Security
{
    /// <summary>
    /// Security Control
    /// </summary>
    public class CaseSecurityControl : System.Windows.Forms.UserControl
    {
        #region Members

        /// <summary>
        /// Created in the constructor after InitializeComponent, so it exists before any property
        /// or SetPermissions call.
        /// </summary>
        private CaseSecurityItemsControl securityItemControl = null;
        private DevExpress.XtraEditors.GroupControl securityGroup;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Properties

        /// <summary>
        /// Collects Deny rows that have a user or Everyone; rows with nothing picked are skipped. A
        /// new list is built on each get, so changing it does not touch the rows.
        /// </summary>
        public List<System.Int32> Blacklisted
        {
            get
            {
                List<int> blacklisted = new List<int>();
                foreach (CaseSecurityItemControl itemControl in this.securityItemControl.Items)
                {
                    if (itemControl.Deny == true)
                    {
                        if (itemControl.UserId == null)
                        {
                            continue;
                        }
                        blacklisted.Add((int)itemControl.UserId);
                    }
                }
                return blacklisted;
            }
        }

        /// <summary>
        /// Collects Allow rows that have a user or Everyone. Example: rows Everyone/Allow, user
        /// 5/Deny and an empty Allow row give [INVALID_ID].
        /// </summary>
        public List<System.Int32> Whitelisted
        {
            get
            {
                List<int> whitelisted = new List<int>();
                foreach (CaseSecurityItemControl itemControl in this.securityItemControl.Items)
                {
                    if (itemControl.Allow && itemControl.HasUser)
                    {
                        if (itemControl.UserId == null)
                        {
                            continue;
                        }
                        whitelisted.Add((int)itemControl.UserId);
                    }
                }
                return whitelisted;
            }
        }

        #endregion

        #region Constructor
        #endregion

        #region Initilisation 

        public CaseSecurityControl()
        {
            this.InitializeComponent();
            this.securityItemControl = new CaseSecurityItemsControl();
            this.securityItemControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.securityGroup.Controls.Add(this.securityItemControl);
            // InitializeComponent has set the caption to "{0} Permission", so this fills in the
            // domain's singular case term.
            this.securityGroup.Text = string.Format(this.securityGroup.Text, CMS.Business.Domain.DomainManager.Instance.CaseSingular);
        }

        #endregion

        #region Event Handlers

        #endregion 

        #region Protected Methods

        /// <summary>
        /// Clear first removes every row, including the default row the items control adds when
        /// built, so the result holds one row per id given. An id present in both lists gets two
        /// rows, and null lists add nothing.
        /// </summary>
        public void SetPermissions(List<int> whitelisted, List<int> blacklisted)
        {
            this.securityItemControl.Clear();
            if (whitelisted != null)
            {
                foreach (int userId in whitelisted)
                {
                    CaseSecurityItemControl itemControl = new CaseSecurityItemControl();
                    // Assigning InfoBase.INVALID_ID here turns the row into a read-only Everyone
                    // row instead of a user pick.
                    itemControl.UserId = userId;
                    itemControl.Allow = true;

                    this.securityItemControl.Add(itemControl);
                }
            }

            if (blacklisted != null)
            {
                foreach (int userId in blacklisted)
                {
                    CaseSecurityItemControl itemControl = new CaseSecurityItemControl();
                    itemControl.UserId = userId;
                    itemControl.Deny = true;

                    this.securityItemControl.Add(itemControl);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Protected Methods
        #endregion

        #region Private Methods

        private void InitializeComponent()
        {
            this.securityGroup = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.securityGroup)).BeginInit();
            this.SuspendLayout();
            // 
            // securityGroup
            // 
            this.securityGroup.Location = new System.Drawing.Point(6, 6);
            this.securityGroup.Name = "securityGroup";
            this.securityGroup.Padding = new System.Windows.Forms.Padding(3);
            this.securityGroup.Size = new System.Drawing.Size(708, 88);
            this.securityGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.securityGroup.TabIndex = 8;
            this.securityGroup.Text = "{0} Permission";
            // 
            // CaseSecurityControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.securityGroup);
            this.Name = "CaseSecurityControl";
            this.Size = new System.Drawing.Size(720, 194);
            ((System.ComponentModel.ISupportInitialize)(this.securityGroup)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion 
    }
}

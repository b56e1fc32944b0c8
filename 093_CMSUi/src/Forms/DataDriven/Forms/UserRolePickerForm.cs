/*
 * A dialog that lists every user role as a checkable item and returns the names of the checked
 * roles. The constructor builds the controls, loads all roles unchecked and sets the selection
 * mode. In single-select mode it also attaches an ItemCheck handler that unchecks the previously
 * checked item. Only after that does it apply the incoming role names through Value, so the items
 * already exist to be matched. Save and Cancel close the dialog with OK and Cancel results.
 */
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.User;
using DevExpress.XtraEditors.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace CMS.Ui.Forms.DataDriven.Forms
{
    public class UserRolePickerForm : Form
    {
        private Panel bottomPanel;
        private Button acceptButton;
        private Button cancelButton;
        private Panel fillPanel;
        private DevExpress.XtraEditors.CheckedListBoxControl userRoleListCheckBoxControl;

        /// <summary>
        /// The getter returns the display text of each checked item, in the order the control
        /// reports them.
        /// </summary>
        public List<string> Value
        {
            get
            {
                List<string> returnValue = new List<string>();
           
                foreach (CheckedListBoxItem item in userRoleListCheckBoxControl.CheckedItems)
                {
                    returnValue.Add(item.ToString());
                }

                return returnValue;
            }

            set
            {
                // Only checks items and never unchecks them. Names are matched ignoring case, and
                // names with no matching item are skipped.
                foreach (string val in value)
                {

                    foreach (CheckedListBoxItem item in userRoleListCheckBoxControl.Items)
                    {
                        if (String.Compare(item.ToString(), val, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            item.CheckState = CheckState.Checked;
                            // Stops at the first matching item, so a duplicate role name checks
                            // only its first occurrence.
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Index of the item most recently checked in single-select mode; -1 means nothing has been
        /// checked yet.
        /// </summary>
        private int lastCheckedIndex = -1;
        private IContainer components = null;
        
        public UserRolePickerForm( List<string> rolesList, bool allowMultiSelect)
        {
            InitializeComponent();
            // Assigned after InitializeComponent, so it replaces the caption set there.
            Text = "User Role Picker";

            // Get all roles and add them to the list control
            CMS.Business.Util.IIterator iterator = CMS.Ui.User.UserSessionProxy.Instance.GetAllUserRoles();
            // Drains the iterator into a typed array so it can be walked as a list of
            // UserRoleInfo.
            var userRoleInfo = new List<UserRoleInfo>((UserRoleInfo[])IteratorUtil.GetAllAndRelease(iterator).ToArray(typeof(UserRoleInfo)));                                                 
            
            foreach(var role in userRoleInfo)
            {
                // Each role is added by name, unchecked, so the checked-item text that Value
                // returns is the role name.
                userRoleListCheckBoxControl.Items.Add(role.Name, false);
            }
            userRoleListCheckBoxControl.SelectionMode = allowMultiSelect ? SelectionMode.MultiExtended : SelectionMode.One;

            if (!allowMultiSelect)
            {
                // Single pick: only one item may be checked at a time
                userRoleListCheckBoxControl.ItemCheck += (sender, args) =>
                {
                    // Checking the same item again changes nothing, and the stored index stays as
                    // it is.
                    if (args.Index == lastCheckedIndex)
                    {
                        return;
                    }
                    // Clears the previous item so that at most one stays checked.
                    if (lastCheckedIndex != -1)
                        userRoleListCheckBoxControl.SetItemCheckState(lastCheckedIndex,
                            CheckState.Unchecked); // Uncheck the previous item 
                    lastCheckedIndex = args.Index; // Update the last checked index
                };                
            }

            

            // Runs last, because the roles must already be in the list before names can be matched
            // against them.
            Value = rolesList;
        }

        /// <summary>
        /// Disposes the component container when one exists, then lets the base form release its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Lays out a fill panel holding the checked list above a bottom-docked panel with Save and
        /// Cancel. Those buttons are also registered as the form's accept and cancel buttons, so
        /// Enter and Esc close the dialog with OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.userRoleListCheckBoxControl = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.bottomPanel.SuspendLayout();
            this.fillPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.userRoleListCheckBoxControl)).BeginInit();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.acceptButton);
            this.bottomPanel.Controls.Add(this.cancelButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 314);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(402, 47);
            this.bottomPanel.TabIndex = 0;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.acceptButton.Location = new System.Drawing.Point(234, 12);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 1;
            this.acceptButton.Text = "Save";
            this.acceptButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(315, 12);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // fillPanel
            // 
            this.fillPanel.Controls.Add(this.userRoleListCheckBoxControl);
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(402, 314);
            this.fillPanel.TabIndex = 0;
            // 
            // userRoleListCheckBoxControl
            // 
            this.userRoleListCheckBoxControl.Location = new System.Drawing.Point(3, 3);
            this.userRoleListCheckBoxControl.Name = "userRoleListCheckBoxControl";
            this.userRoleListCheckBoxControl.Size = new System.Drawing.Size(396, 305);
            this.userRoleListCheckBoxControl.TabIndex = 0;
            // 
            // UserRolePickerForm
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(402, 361);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.bottomPanel);
            this.Name = "UserRolePickerForm";
            this.Text = "Form Designer - Colour Picker";
            this.bottomPanel.ResumeLayout(false);
            this.fillPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.userRoleListCheckBoxControl)).EndInit();
            this.ResumeLayout(false);

        }
    }
}

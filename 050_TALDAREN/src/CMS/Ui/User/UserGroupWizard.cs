/*
 * A modal dialog for creating or editing a user group's name and its member users. Callers must
 * set UserGroup before showing it. The setter fills the name box and resolves each stored user ID
 * into the multi-select user combo. OK writes the name and selected user IDs back into that same
 * object. It then creates or updates the group, depending on whether ID is -1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CMS.Ui.Controls.Dialog;
using CMS.Business.User;
using CMS.Ui.Util;
using CMS.Ui.Forms;

namespace CMS.Ui.User
{
    public class UserGroupWizard : CMSTitleForm
    {
        private Label label1;
        private Panel panel1;
        private Label label2;
        private TextBox textBox1;
        private UserComboBox userComboBox = null;
        private IUserGroupInfo userGroup = null;
        private System.ComponentModel.IContainer components = null;

        public UserGroupWizard()
        {
            InitializeComponent();
            // The user combo is built in code and docked into panel1, which the designer sized as
            // its placeholder.
            userComboBox = new UserComboBox(false);
            userComboBox.MultiSelect = true;
            userComboBox.Dock = DockStyle.Fill;
            panel1.Controls.Add(userComboBox);
            // The shared button control's third button is reused as Cancel and the second as OK.
            Button button = buttonControl.GetButton3();
            button.Text = "Cancel";
            button.Visible = true;
            button.Click+=new EventHandler(OnCancelClick);

            Button buttonOK = buttonControl.GetButton2();
            buttonOK.Visible = true;
            buttonOK.Text = "OK";
            buttonOK.Click +=new EventHandler(OnOKClick);
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            // Setting DialogResult on a modally shown form closes it with that result.
            this.DialogResult = DialogResult.Cancel ;
        }

        private void OnOKClick(object sender, EventArgs e)
        {
            // UserGroup must have been set before OK is clicked, since this writes into that
            // object.
            userGroup.Name = textBox1.Text;
            // Only the IDs of the selected users are stored; the whole member list is replaced,
            // not merged.
            userGroup.UserIds = userComboBox.SelectedUsers.Select(x=> x.ID).ToList();
            // An ID of -1 marks a group not yet stored, so it is created; any other ID is updated.
            if(userGroup.ID==-1)
            {
                BusinessAdapter.Instance.User.CreateUserGroup(userGroup);
            }
            else
            {
                BusinessAdapter.Instance.User.UpdateUserGroup(userGroup);
            }
            this.DialogResult = DialogResult.OK;
        }

        public IUserGroupInfo UserGroup
        {
            get 
            {
                return userGroup;
            }
            set 
            { 
                userGroup = value;
                textBox1.Text = value.Name;
                List<IUserInfo> users = new List<IUserInfo>();
                foreach(int userId in value.UserIds)
                {
                    // Each member ID costs one lookup call to resolve it for the combo.
                    users.Add(BusinessAdapter.Instance.User.GetUserByID(userId));
                }
                userComboBox.SelectedUsers = users;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dialogPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // titlePanel
            // 
            this.titlePanel.Description = "Create or update a User Group";
            this.titlePanel.Size = new System.Drawing.Size(346, 72);
            this.titlePanel.Title = "User Group";
            // 
            // buttonControl
            // 
            this.buttonControl.Location = new System.Drawing.Point(0, 186);
            this.buttonControl.Size = new System.Drawing.Size(346, 55);
            // 
            // dialogPanel
            // 
            this.dialogPanel.Controls.Add(this.panel1);
            this.dialogPanel.Controls.Add(this.label2);
            this.dialogPanel.Controls.Add(this.textBox1);
            this.dialogPanel.Controls.Add(this.label1);
            this.dialogPanel.Size = new System.Drawing.Size(346, 114);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(62, 20);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(200, 20);
            this.textBox1.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Users";
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(62, 54);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 23);
            this.panel1.TabIndex = 3;
            // 
            // UserGroupWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(346, 241);
            this.Name = "UserGroupWizard";
            this.Text = "User Group";
            this.dialogPanel.ResumeLayout(false);
            this.dialogPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}

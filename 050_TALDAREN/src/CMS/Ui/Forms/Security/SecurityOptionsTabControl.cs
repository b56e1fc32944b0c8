/*
 * Edits the default whitelist options through a check box for automatic granting to all Client and
 * Matter users and a list of users or groups. Each list row keeps its ISecurityEntity in Tag, so
 * the list view is where this control holds the entities. The owner fills the list through
 * DefaultWhitelist and reads it back from the same property. Add opens a modal selection dialog
 * and appends what was chosen, and Remove deletes the selected rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.User;
using CMS.Ui.Desktop;
using CMS.Ui.Controls.Dialog;
using CMS.Ui.Images;
using CMS.Ui.Util;

namespace CMS.Ui.Forms.Security
{
    public class SecurityOptionsTabControl : System.Windows.Forms.UserControl
    {
        private GroupBox groupBoxWhitelisting;
        private CheckBox checkBoxEnableAttrributeWhitelisting;
        private Label labelDefaultUserList;
        private Panel panel1;
        private Button buttonRemoveWhitelistUser;
        private Button buttonAddWhitelistUser;
        private ListView listViewWhitelist;
        private IContainer components = null;


        /// <summary>
        /// The single Name column takes the list's width at construction, 600 pixels from the
        /// designer, and keeps that width when the control is later resized.
        /// </summary>
        public SecurityOptionsTabControl()
        {
            InitializeComponent();

            //initialize the default security list 
            listViewWhitelist.FullRowSelect = true;
            listViewWhitelist.View = System.Windows.Forms.View.Details;
            listViewWhitelist.SmallImageList = listViewWhitelist.LargeImageList = CMSImageList.Instance.Icons;
            ColumnHeader ch = new ColumnHeader();
            ch.Text = "Name";
            ch.Width = listViewWhitelist.Width;
            listViewWhitelist.Columns.Add(ch);

            buttonAddWhitelistUser.Click += new EventHandler(OnAddWhitelistUser);
            buttonRemoveWhitelistUser.Click += new EventHandler(OnRemoveWhitelistUser);
        }

        public bool WhitelistUserAttributes
        {
            get
            {
                return checkBoxEnableAttrributeWhitelisting.Checked;
            }
            set
            {
                checkBoxEnableAttrributeWhitelisting.Checked = value;
            }
        }


        /// <summary>
        /// The getter builds a fresh list from each row's Tag in display order. The setter appends
        /// to the rows already shown rather than replacing them, and does not check for duplicates.
        /// </summary>
        public List<ISecurityEntity> DefaultWhitelist
        {
            get
            {
                List<ISecurityEntity> secEntityList = new List<ISecurityEntity>();
                foreach (ListViewItem lvi in listViewWhitelist.Items)
                {
                    secEntityList.Add(lvi.Tag as ISecurityEntity);
                }
                return secEntityList;
            }
            set
            {
                foreach (ISecurityEntity secEnt in value)
                {
                    AddWhitelistItem(secEnt);
                }
            }
        }

        /// <summary>
        /// The entity's Name becomes the row text and the entity itself goes into Tag so
        /// DefaultWhitelist can return it.
        /// </summary>
        private void AddWhitelistItem(ISecurityEntity securityEntity)
        {
            ListViewItem lvi = new ListViewItem();
            lvi.ImageIndex = CMSImageList.Instance.User;
            lvi.Text = securityEntity.Name;
            lvi.Tag = securityEntity;
            listViewWhitelist.Items.Add(lvi);
        }

        private void OnRemoveWhitelistUser(object sender, EventArgs e)
        {
            // Removes the first selected row until none remain; each removal shrinks
            // SelectedItems, and enumerating it while removing would throw.
            while (listViewWhitelist.SelectedItems.Count > 0)
            {
                listViewWhitelist.Items.Remove(listViewWhitelist.SelectedItems[0]);
            }
        }

        /// <summary>
        /// Builds a title form hosting a UserGroupSelectionControl, with button 3 as Cancel and
        /// button 2 as OK. Only an OK result adds the selected entities, each as a new row even if
        /// it is already listed.
        /// </summary>
        private void OnAddWhitelistUser(object sender, EventArgs e)
        {
            UserGroupSelectionControl controller = new UserGroupSelectionControl();
        
            CMSTitleForm frm = new CMSTitleForm();

            //initialize button texts
            Button button = frm.ButtonControl.GetButton3();
            button.Text = "Cancel";
            button.Click += OnAddUserCancelClick;
            button = frm.ButtonControl.GetButton2();
            button.Text = "OK";
            button.Click += OnAddUserOKClick;
            frm.ButtonControl.GetButton3().Visible = frm.ButtonControl.GetButton2().Visible = true;

            frm.TitleControl.Title = frm.Text = "Add Users or Groups";
            frm.TitleControl.Description = "Select the users or groups that you wish to add to all Client and Matter whitelists";
                       
            frm.ContentPanel.Controls.Add(controller);
            frm.Size = new Size(700, 750);

            controller.Dock = DockStyle.Fill;


            frm.FormBorderStyle = FormBorderStyle.Sizable;

            // update all user/group selections with OK button        
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                foreach (ISecurityEntity secEnt in controller.SecurityEntities)
                {
                    AddWhitelistItem(secEnt);
                }

            }
        }

        private void OnAddUserOKClick(object sender, EventArgs e)
        {
            // The form is found from the clicked button; setting DialogResult ends the modal loop
            // so ShowDialog in OnAddWhitelistUser returns OK.
            Form frm = (Control.FromHandle(((Button)sender).Handle)).FindForm();
            frm.DialogResult = DialogResult.OK;
            frm.Close();
        }

        private void OnAddUserCancelClick(object sender, EventArgs e)
        {
            // ShowDialog then returns Cancel, so nothing is added.
            Form frm = (Control.FromHandle(((Button)sender).Handle)).FindForm();
            frm.DialogResult = DialogResult.Cancel;
            frm.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBoxWhitelisting = new System.Windows.Forms.GroupBox();
            this.buttonRemoveWhitelistUser = new System.Windows.Forms.Button();
            this.buttonAddWhitelistUser = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.listViewWhitelist = new System.Windows.Forms.ListView();
            this.labelDefaultUserList = new System.Windows.Forms.Label();
            this.checkBoxEnableAttrributeWhitelisting = new System.Windows.Forms.CheckBox();
            this.groupBoxWhitelisting.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxWhitelisting
            // 
            this.groupBoxWhitelisting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxWhitelisting.Controls.Add(this.buttonRemoveWhitelistUser);
            this.groupBoxWhitelisting.Controls.Add(this.buttonAddWhitelistUser);
            this.groupBoxWhitelisting.Controls.Add(this.panel1);
            this.groupBoxWhitelisting.Controls.Add(this.labelDefaultUserList);
            this.groupBoxWhitelisting.Controls.Add(this.checkBoxEnableAttrributeWhitelisting);
            this.groupBoxWhitelisting.Location = new System.Drawing.Point(4, 3);
            this.groupBoxWhitelisting.Name = "groupBoxWhitelisting";
            this.groupBoxWhitelisting.Size = new System.Drawing.Size(640, 306);
            this.groupBoxWhitelisting.TabIndex = 0;
            this.groupBoxWhitelisting.TabStop = false;
            this.groupBoxWhitelisting.Text = "Whitelisting";
            // 
            // buttonRemoveWhitelistUser
            // 
            this.buttonRemoveWhitelistUser.Location = new System.Drawing.Point(545, 262);
            this.buttonRemoveWhitelistUser.Name = "buttonRemoveWhitelistUser";
            this.buttonRemoveWhitelistUser.Size = new System.Drawing.Size(75, 23);
            this.buttonRemoveWhitelistUser.TabIndex = 4;
            this.buttonRemoveWhitelistUser.Text = "Remove";
            this.buttonRemoveWhitelistUser.UseVisualStyleBackColor = true;
            // 
            // buttonAddWhitelistUser
            // 
            this.buttonAddWhitelistUser.Location = new System.Drawing.Point(464, 262);
            this.buttonAddWhitelistUser.Name = "buttonAddWhitelistUser";
            this.buttonAddWhitelistUser.Size = new System.Drawing.Size(75, 23);
            this.buttonAddWhitelistUser.TabIndex = 3;
            this.buttonAddWhitelistUser.Text = "Add";
            this.buttonAddWhitelistUser.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.listViewWhitelist);
            this.panel1.Location = new System.Drawing.Point(20, 81);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(600, 175);
            this.panel1.TabIndex = 2;
            // 
            // listViewWhitelist
            // 
            this.listViewWhitelist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewWhitelist.Location = new System.Drawing.Point(0, 0);
            this.listViewWhitelist.Name = "listViewWhitelist";
            this.listViewWhitelist.Size = new System.Drawing.Size(600, 175);
            this.listViewWhitelist.TabIndex = 0;
            this.listViewWhitelist.UseCompatibleStateImageBehavior = false;
            // 
            // labelDefaultUserList
            // 
            this.labelDefaultUserList.AutoSize = true;
            this.labelDefaultUserList.Location = new System.Drawing.Point(17, 64);
            this.labelDefaultUserList.Name = "labelDefaultUserList";
            this.labelDefaultUserList.Size = new System.Drawing.Size(238, 13);
            this.labelDefaultUserList.TabIndex = 1;
            this.labelDefaultUserList.Text = "Grant permission to the following Users or Groups";
            // 
            // checkBoxEnableAttrributeWhitelisting
            // 
            this.checkBoxEnableAttrributeWhitelisting.AutoSize = true;
            this.checkBoxEnableAttrributeWhitelisting.Location = new System.Drawing.Point(20, 28);
            this.checkBoxEnableAttrributeWhitelisting.Name = "checkBoxEnableAttrributeWhitelisting";
            this.checkBoxEnableAttrributeWhitelisting.Size = new System.Drawing.Size(303, 17);
            this.checkBoxEnableAttrributeWhitelisting.TabIndex = 0;
            this.checkBoxEnableAttrributeWhitelisting.Text = "Automatically grant permission to all Client and Matter users";
            this.checkBoxEnableAttrributeWhitelisting.UseVisualStyleBackColor = true;
            // 
            // SecurityOptionsTabControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.groupBoxWhitelisting);
            this.Name = "SecurityOptionsTabControl";
            this.Size = new System.Drawing.Size(647, 408);
            this.groupBoxWhitelisting.ResumeLayout(false);
            this.groupBoxWhitelisting.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}

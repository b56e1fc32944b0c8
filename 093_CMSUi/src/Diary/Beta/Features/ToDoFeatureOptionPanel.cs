using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Ui.Forms;

namespace CMS.Ui.Diary.Beta.Features
{
    public class ToDoFeatureOptionPanel : OutlookBarOptionPanel, IDiaryOptionsView
    {
        /// <summary>
        /// Host panel that fills the control and holds both radio buttons.
        /// </summary>
        private System.Windows.Forms.Panel usersPanel;
        private System.Windows.Forms.RadioButton currentUserRadioButton;
        private System.Windows.Forms.RadioButton allUserRadioButton;
        private System.Windows.Forms.ToolTip toolTip;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ToDoFeatureOptionPanel() :
            base()
        {
            InitializeComponent();

            // Must be done after InitialiseComponent due to scaling issues
            AutoScroll = true;

            toolTip.SetToolTip(currentUserRadioButton, "This will display Follow Ups for the currently selected User only.");
            // Checked by default, making current-user the initial choice; the form panel itself is
            // not told here.
            currentUserRadioButton.Checked = true;
            // Tag carries the filter value so the single handler below needs no per-button
            // branching.
            currentUserRadioButton.Tag = ToDoUsers.CurrentUser;
            currentUserRadioButton.Click += new System.EventHandler(OnOptionClicked);

            toolTip.SetToolTip(allUserRadioButton, "This will display Follow Ups for All users.");
            allUserRadioButton.Tag = ToDoUsers.AllUsers;
            allUserRadioButton.Click += new System.EventHandler(OnOptionClicked);
        }

        #region Event Handlers
        private void OnOptionClicked(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            Control control = sender as Control;
            if (control == null)
                return;

            ToDoFeatureFormPanel formPanel = (ToDoFeatureFormPanel)FormPanel;
            formPanel.CurrentUser = (ToDoUsers)control.Tag;

            Cursor.Current = Cursors.Default;
        }
        #endregion

        #region Clean up
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components such as the tooltip are released only on explicit disposal; the
            // base class is disposed in both cases.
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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.usersPanel = new System.Windows.Forms.Panel();
            this.currentUserRadioButton = new System.Windows.Forms.RadioButton();
            this.allUserRadioButton = new System.Windows.Forms.RadioButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.usersPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // usersPanel
            // 
            this.usersPanel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.usersPanel.Controls.Add(this.currentUserRadioButton);
            this.usersPanel.Controls.Add(this.allUserRadioButton);
            this.usersPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usersPanel.Location = new System.Drawing.Point(0, 0);
            this.usersPanel.Name = "usersPanel";
            this.usersPanel.Size = new System.Drawing.Size(120, 177);
            this.usersPanel.TabIndex = 6;
            // 
            // currentUserRadioButton
            // 
            this.currentUserRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
            this.currentUserRadioButton.Location = new System.Drawing.Point(12, 33);
            this.currentUserRadioButton.Name = "currentUserRadioButton";
            this.currentUserRadioButton.Size = new System.Drawing.Size(94, 17);
            this.currentUserRadioButton.TabIndex = 1;
            this.currentUserRadioButton.Text = "Current User";
            this.currentUserRadioButton.UseVisualStyleBackColor = true;
            // 
            // allUserRadioButton
            // 
            this.allUserRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
            this.allUserRadioButton.Location = new System.Drawing.Point(12, 12);
            this.allUserRadioButton.Name = "allUserRadioButton";
            this.allUserRadioButton.Size = new System.Drawing.Size(94, 17);
            this.allUserRadioButton.TabIndex = 0;
            this.allUserRadioButton.Text = "All Users";
            this.allUserRadioButton.UseVisualStyleBackColor = true;
            // 
            // toolTip
            // 
            this.toolTip.AutomaticDelay = 1000;
            // 
            // ToDoFeatureOptionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.usersPanel);
            this.Name = "ToDoFeatureOptionPanel";
            this.Size = new System.Drawing.Size(120, 177);
            this.usersPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

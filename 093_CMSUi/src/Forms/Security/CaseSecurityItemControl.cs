/*
 * One permission row: a user picker on the left, an Allow/Deny radio pair, and a label at the
 * right edge that raises RemovedClicked when clicked. UserId has three states: InfoBase.INVALID_ID
 * means Everyone, null means no user is picked, and any other value is the picked user's ID.
 * Setting UserId to INVALID_ID hides the picker and lays a read-only "Everyone" box over its spot.
 * None of the code here turns a row back into a user pick.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Ui.Forms.Security
{
    /// <summary>
    /// User criteria item control
    /// </summary>
    public class CaseSecurityItemControl : System.Windows.Forms.UserControl
    {
        #region Members

        private int userId = InfoBase.INVALID_ID;
        private UserComboBox userComboBox = null;

        /// <summary>
        /// Once set, UserId and HasUser ignore the combo and report Everyone.
        /// </summary>
        bool everyone = false;

        private System.Windows.Forms.Panel leftPanel;
        private System.Windows.Forms.Panel rightPanel;
        private System.Windows.Forms.Panel fillPanel;
        private System.Windows.Forms.Label optionLabel;
        private System.Windows.Forms.RadioButton denyButton;
        private System.Windows.Forms.RadioButton allowButton;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Properties

        /// <summary>
        /// True exactly when UserId is not null.
        /// </summary>
        public bool HasUser
        {
            get
            {
                return everyone || this.userComboBox.SelectedUser != null;
            }
        }

        public int? UserId
        {
            get
            {
                if (everyone)
                    return InfoBase.INVALID_ID;
                else if (this.userComboBox.SelectedUser == null)
                    return null;
                else
                    return this.userComboBox.SelectedUser.ID;
            }

            set
            {
                // Nullable comparison: a null value does not match here and falls through to the
                // next branch.
                if (value == InfoBase.INVALID_ID)
                {
                    this.userComboBox.Visible = false;
                    everyone = true;

                    // The box goes into the combo's parent with the combo's size, location, dock
                    // and anchors, so it occupies the same spot. The look-and-feel settings are
                    // copied from the app's LookAndFeel. Each such assignment adds one more box.
                    TextEdit textBox = new TextEdit();
                    textBox.Properties.ReadOnly = true;
                    textBox.BackColor = System.Drawing.Color.White;
                    textBox.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
                    textBox.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
                    textBox.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
                    textBox.Size = this.userComboBox.Size;
                    textBox.Location = this.userComboBox.Location;
                    textBox.Dock = this.userComboBox.Dock;
                    textBox.Anchor = this.userComboBox.Anchor;
                    textBox.Text = "Everyone";
                    this.userComboBox.Parent.Controls.Add(textBox);

                }
                else if (value != null)
                {
                    // A null value leaves the current selection alone. The result of GetUserByID
                    // is assigned without a check.
                    this.userComboBox.SelectedUser = UserMgmtSingleton.Session.GetUserByID((int)value);
                }
            }
        }

        public bool Deny
        {
            get
            {
                return this.denyButton.Checked;
            }

            set
            {
                // Both radios are set explicitly, so setting Deny to false selects Allow rather
                // than leaving both cleared.
                this.denyButton.Checked = value;
                this.allowButton.Checked = !value;
            }
        }

        public bool Allow
        {
            get
            {
                return this.allowButton.Checked;
            }

            set
            {
                this.allowButton.Checked = value;
                this.denyButton.Checked = !value;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// The attribute applies to the delegate field behind the event, so attached handlers are
        /// left out of serialization.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler RemovedClicked;

        #endregion

        #region Constructor
        #endregion

        #region Initilisation 

        public CaseSecurityItemControl()
        {
            this.InitializeComponent();

            this.userComboBox = new UserComboBox(false);
            this.userComboBox.InitializeData(false);
            // Six pixels narrower than the panel and placed at x=3, leaving a 3-pixel margin on
            // each side. The anchors keep those margins as the panel resizes.
            this.userComboBox.Size = new System.Drawing.Size(this.leftPanel.Width - 6, 23);
            this.userComboBox.Location = new System.Drawing.Point(3, 1);
            this.userComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top |
                System.Windows.Forms.AnchorStyles.Bottom |
                System.Windows.Forms.AnchorStyles.Left |
                System.Windows.Forms.AnchorStyles.Right;
            this.leftPanel.Controls.Add(this.userComboBox);
        }

        private void InitializeComponent()
        {
            this.leftPanel = new System.Windows.Forms.Panel();
            this.rightPanel = new System.Windows.Forms.Panel();
            this.optionLabel = new System.Windows.Forms.Label();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.denyButton = new System.Windows.Forms.RadioButton();
            this.allowButton = new System.Windows.Forms.RadioButton();
            this.rightPanel.SuspendLayout();
            this.fillPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // leftPanel
            // 
            this.leftPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftPanel.Location = new System.Drawing.Point(0, 0);
            this.leftPanel.Name = "leftPanel";
            this.leftPanel.Size = new System.Drawing.Size(260, 25);
            this.leftPanel.TabIndex = 3;
            // 
            // rightPanel
            // 
            this.rightPanel.Controls.Add(this.optionLabel);
            this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightPanel.Location = new System.Drawing.Point(376, 0);
            this.rightPanel.Name = "rightPanel";
            this.rightPanel.Size = new System.Drawing.Size(27, 25);
            this.rightPanel.TabIndex = 3;
            // 
            // optionLabel
            // 
            this.optionLabel.Image = CMS.Ui.Forms.Properties.Resources.forbidden;
            this.optionLabel.Location = new System.Drawing.Point(3, 3);
            this.optionLabel.Name = "optionLabel";
            this.optionLabel.Size = new System.Drawing.Size(20, 20);
            this.optionLabel.TabIndex = 0;
            this.optionLabel.Click += new System.EventHandler(this.OnOptionClicked);
            // 
            // fillPanel
            // 
            this.fillPanel.Controls.Add(this.denyButton);
            this.fillPanel.Controls.Add(this.allowButton);
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.fillPanel.Location = new System.Drawing.Point(260, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(116, 25);
            this.fillPanel.TabIndex = 2;
            // 
            // denyButton
            // 
            this.denyButton.AutoSize = true;
            this.denyButton.Location = new System.Drawing.Point(56, 4);
            this.denyButton.Name = "denyButton";
            this.denyButton.Size = new System.Drawing.Size(50, 17);
            this.denyButton.TabIndex = 1;
            this.denyButton.TabStop = true;
            this.denyButton.Text = "Deny";
            this.denyButton.UseVisualStyleBackColor = true;
            this.denyButton.CheckedChanged += new System.EventHandler(this.OnPermissionChanged);
            // 
            // allowButton
            // 
            this.allowButton.AutoSize = true;
            this.allowButton.Location = new System.Drawing.Point(0, 4);
            this.allowButton.Name = "allowButton";
            this.allowButton.Size = new System.Drawing.Size(50, 17);
            this.allowButton.TabIndex = 0;
            this.allowButton.TabStop = true;
            this.allowButton.Text = "Allow";
            this.allowButton.UseVisualStyleBackColor = true;
            // 
            // CaseSecurityItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.leftPanel);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.rightPanel);
            this.Name = "CaseSecurityItemControl";
            this.Size = new System.Drawing.Size(403, 25);
            this.rightPanel.ResumeLayout(false);
            this.fillPanel.ResumeLayout(false);
            this.fillPanel.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Re-entrancy guard: setting allowButton.Checked changes the radio group, which can raise
        /// denyButton.CheckedChanged again while this handler is still running.
        /// </summary>
        bool changeFired = false;

        /// <summary>
        /// Permission option changed
        /// </summary>
        /// <param name="sender">Object that sent the event</param>
        /// <param name="e">Event arguments</param>
        private void OnPermissionChanged(object sender, EventArgs e)
        {
            if (this.changeFired)
            {
                return;
            }

            this.changeFired = true;

            // Only denyButton's CheckedChanged is wired here, so Allow is always forced to the
            // opposite of Deny.
            this.allowButton.Checked = !this.denyButton.Checked;

            this.changeFired = false;
        }

        private void OnOptionClicked(object sender, EventArgs e)
        {
            // Invoke handler
            if (this.RemovedClicked != null)
            {
                // CaseSecurityItemsControl subscribes to this event and removes the row in
                // response.
                this.RemovedClicked(this, EventArgs.Empty);
            }
        }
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
        #endregion
    }
}

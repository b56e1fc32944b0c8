/*
 * Provides a user picker used as one term of a post search. On load, it fills a read-only combo
 * box from a static cache of active and inactive users, which is filled at most once while it has
 * entries. SearchText turns the selected user into a single "User" equals-ID query parameter.
 * Pressing Enter with a user selected raises SearchTextChanged.
 */
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Forms;
using DevExpress.XtraEditors.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace CMS.Legal.Ireland.Post
{
    public class UserPostSearchTerm : System.Windows.Forms.UserControl, IPostSearchTermText
    {
        private DevExpress.XtraEditors.ComboBoxEdit comboEdit;

        /// <summary>
        /// Raised only from OnKeyPressed, when Enter is pressed and a user is selected.
        /// </summary>
        [field: NonSerialized] public event System.EventHandler SearchTextChanged;

        /// <summary>
        /// Shared by every instance, so users are fetched once and later controls reuse the list
        /// without refreshing it.
        /// </summary>
        private static List<IUserInfo> UserCache = new List<IUserInfo>();

        /// <summary>
        /// True whenever the selection is not a user, including the initial empty EditValue.
        /// </summary>
        public bool IsEmpty
        {
            get { return !(comboEdit.SelectedItem is IUserInfo); }
        }

        /// <summary>
        /// Returning false means the "how" argument of SearchText is ignored.
        /// </summary>
        public bool SupportsHow
        {
            get { return false; }
        }

        private System.ComponentModel.IContainer components = null;

        public UserPostSearchTerm()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Raises the System.Windows.Forms.UserControl.Load event.
        /// </summary>
        /// <param name="e">An System.EventArgs that contains the event data.</param>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // The cache is reloaded only while it is empty, so if both queries return no users,
            // the next load queries again.
            if (UserCache.Count == 0)
            {
                IUserMgmtSession session =
                    (IUserMgmtSession)SessionResolver.Resolve(typeof(IUserMgmtSession), "UserMgmtSession");
                foreach (IUserInfo user in IteratorUtil.GetAllAndRelease(session.GetAllActiveUsers()))
                {
                    UserCache.Add(user);
                }

                foreach (IUserInfo user in IteratorUtil.GetAllAndRelease(session.GetAllInactiveUsers()))
                {
                    UserCache.Add(user);
                }
            }

            // Each control adds its own copy of every cached user to its own combo items.
            foreach (IUserInfo user in UserCache)
            {
                comboEdit.Properties.Items.Add(user);
            }

            comboEdit.Properties.Sorted = true;
        }

        /// <summary>
        /// type and how are not read. The user's ID is read directly, so this throws when nothing
        /// is selected, which IsEmpty reports.
        /// </summary>
        public List<DDQueryParameter> SearchText(string type, string how)
        {
            List<DDQueryParameter> list = new List<DDQueryParameter>();
            IUserInfo user = comboEdit.SelectedItem as IUserInfo;
            // Builds one condition on the "User" field, equal to the selected ID and joined with "
            // AND ".
            list.Add(new DDQueryParameter("User", user.ID, " AND ", " = "));

            return list;
        }

        private void OnKeyPressed(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // '\r' is the Enter key; the event fires only if a user is selected and a handler is
            // attached.
            if (e.KeyChar == '\r' && !IsEmpty && SearchTextChanged != null)
            {
                SearchTextChanged(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.comboEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // comboEdit
            // 
            this.comboEdit.EditValue = "";
            this.comboEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboEdit.Location = new System.Drawing.Point(4, 3);
            this.comboEdit.Name = "comboEdit";
            this.comboEdit.Size = new System.Drawing.Size(92, 20);
            this.comboEdit.TabIndex = 0;
            this.comboEdit.Properties.Sorted = true;
            this.comboEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPressed);
            this.comboEdit.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.comboEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.comboEdit.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;

            // 
            // UserSearchTermText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.comboEdit);
            this.Name = "UserSearchTermText";
            this.Size = new System.Drawing.Size(100, 30);
            ((System.ComponentModel.ISupportInitialize)(this.comboEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}

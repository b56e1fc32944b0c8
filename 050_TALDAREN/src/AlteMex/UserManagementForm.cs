/*
 * Hosts the user management screen as a form with three tabs (user-to-role editing,
 * role-to-feature editing and active users) and acts as the view that a
 * UserManagementViewController drives. The controller is assigned after construction. Its setter
 * hands it on to the role tab, and LoadView then fills the user tab. Both Save and Cancel can run
 * the controller's Save on a thread-pool thread while a modal progress window blocks the UI
 * thread. The worker reports failure through a shared flag that the UI thread reads once the
 * window has closed, and disposing the form shuts the controller down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Desktop;
using CMS.Ui.User;
using CMS.Ui.Util;
using CMS.User.Ui;

namespace AlteMex
{
    public class UserManagementForm : Form, IUserManagementView
    {
        private Panel buttonPanel;
        private Splitter splitter1;
        private Panel mainPanel;
        private Button cancelButton;
        private Button saveButton;

        private TabControl _tabControl = null;
        private UserToRoleEditControl _userToRoleView = null;
        private CMSRoleManagementControl _roleMgmtControl = null;
        private UserManagementViewController _controller = null;
        /// <summary>
        /// Written by AsynchSave on the worker thread and read on the UI thread only after the
        /// progress dialog has closed; it is reset to false at the start of every save.
        /// </summary>
        private bool _saveFailed = false;
        private IContainer components = null;

        #region IUserManagementView members

        public UserManagementViewController Controller
        {
            get { return _controller; }
            // The role tab is built in the constructor while the controller is still null, so this
            // setter is what gives it the real controller; setting the property again replaces it
            // on both.
            set
            {
                _controller = value;
                _roleMgmtControl.Controller = value;
            }
        }

        public IUserToRoleView UserToRoleView
        {
            get { return _userToRoleView; }
        }

        public IRoleToFeatureView RoleToFeatureView
        {
            get { return _roleMgmtControl; }
        }

        public void LoadView()
        {
            _userToRoleView.InitializeData(false);
        }

        public void MarkDirty(bool isDirty)
        {
            saveButton.Enabled = isDirty;
        }

        /// <summary>
        /// Compares case-insensitively against the first tab's caption, so "user management"
        /// reloads the user tab; any other name, such as "Role Management", does nothing.
        /// </summary>
        public void LoadSubView(string subViewName)
        {
            if (string.Compare(subViewName, "User Management", true) == 0)
            {
                _userToRoleView.InitializeData(false);
            }
        }

        #endregion

        #region IUserManagementView events

        [field: NonSerialized]
        public event Action<string> TabSelected;

        #endregion

        public UserManagementForm()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// Raises TabSelected with the caption of the newly selected tab; when SelectedTab is null
        /// nothing is raised.
        /// </summary>
        private void OnTabIndexChanged(object sender, EventArgs e)
        {
            var selectedTab = _tabControl.SelectedTab;
            if (selectedTab != null)
            {
                //fire the tabselected event if anybody is listening
                if (TabSelected != null)
                {
                    TabSelected(selectedTab.Text);
                }
            }
        }

        private void OnSaveClick(object sender, EventArgs e)
        {
            var progressCb = new ProgressWindow();
            try
            {
                // The names are taken before the save is queued, so they reflect the state when
                // Save was pressed.
                List<string> names = Controller.GetDirtyUserNames();
                progressCb.Text = "Saving";
                object[] arg = new object[] { progressCb };
                // The worker is queued before ShowDialog, which blocks here until the window is
                // closed; AsynchSave calls End on it in its finally block.
                ThreadPool.QueueUserWorkItem(AsynchSave, arg);
                progressCb.ShowDialog();
                // Shown only after the dialog closes, and only when the save did not throw on the
                // worker thread (which has shown its error).
                if (!_saveFailed)
                    MessageBox.Show(String.Format(CMS.Business.Localisation.Local.Instance.GetText(200213), string.Join(";", names.ToArray())),
                        DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void AsynchSave(object threadState)
        {
            // The state must be an object array whose first item is an IProgressCallback; anything
            // else makes the method return without saving.
            object[] parms = threadState as object[];

            //no parms passed means to exit the thread
            if (parms == null || parms.Length == 0)
                return;

            IProgressCallback progressCb = parms[0] as IProgressCallback;
            if (null == progressCb)
                return;

            try
            {
                _saveFailed = false;
                Controller.Save(progressCb);
            }
            catch (Exception ex)
            {
                _saveFailed = true;
                CMSLogger.Logger.Error(ex);
                // The progress window is passed as owner so the error box is parented to it.
                MessageBox.Show(progressCb as IWin32Window, "An unexpected error occurred while saving", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                progressCb.End();
            }
        }

        private void OnCloseClick(object sender, EventArgs e)
        {
            try
            {
                // With nothing dirty the form closes at once; answering No also closes it without
                // saving.
                if (Controller.IsDirty())
                {
                    if (MessageBox.Show("You have made changes. Do you wish to save?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        List<string> names = Controller.GetDirtyUserNames();
                        var progressCb = new ProgressWindow { Text = "Saving..." };
                        object[] arg = new object[] { progressCb };
                        ThreadPool.QueueUserWorkItem(AsynchSave, arg);
                        progressCb.ShowDialog();
                        // A failed save has shown its error; the form stays open with the changes
                        // not saved.
                        if (_saveFailed)
                            return;
                        // The localised text 200213 is formatted with the dirty names joined by
                        // semicolons, so for users u1 and u2 its argument is "u1;u2".
                        MessageBox.Show(String.Format(CMS.Business.Localisation.Local.Instance.GetText(200213), string.Join(";", names.ToArray())),
                            DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                // Reached after a save or a refusal; a failed save, or an exception before it
                // (logged), leaves the form open.
                Close();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Must run after InitializeComponent, which creates the panel and buttons wired up here.
        /// Save starts disabled and is enabled through MarkDirty. The first tab's caption must stay
        /// "User Management" for LoadSubView to match it.
        /// </summary>
        private void CustomInitializeComponent()
        {
            //set texts
            Text = "User Management";

            cancelButton.Click += OnCloseClick;
            saveButton.Enabled = false;
            saveButton.Click += OnSaveClick;

            _tabControl = new TabControl();
            _tabControl.Dock = DockStyle.Fill;
            _tabControl.SelectedIndexChanged += OnTabIndexChanged;
            mainPanel.Controls.Add(_tabControl);

            //user->role tab
            TabPage tpMaster = new TabPage();
            tpMaster.Text = "User Management";
            _tabControl.TabPages.Add(tpMaster);
            _userToRoleView = new UserToRoleEditControl();
            _userToRoleView.Dock = DockStyle.Fill;
            tpMaster.Controls.Add(_userToRoleView);

            //role->feature tab
            TabPage tp1 = new TabPage();
            tp1.Text = "Role Management";
            _tabControl.TabPages.Add(tp1);
            _roleMgmtControl = new CMSRoleManagementControl(Controller);
            _roleMgmtControl.Dock = DockStyle.Fill;
            tp1.Controls.Add(_roleMgmtControl);

            //add initial active users tab
            TabPage tp2 = new TabPage();
            tp2.Text = "Active Users";
            _tabControl.TabPages.Add(tp2);
            ActiveUserControl asc = new ActiveUserControl();
            asc.Dock = DockStyle.Fill;
            tp2.Controls.Add(asc);
        }

        /// <summary>
        /// Shuts the controller down on every Dispose call, before the components and the base form
        /// are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (Controller != null)
            {
                Controller.Shutdown();
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The main panel is added first and the button panel last, so the button panel docks to
        /// the bottom, the splitter sits above it, and the main panel fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.saveButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.saveButton);
            this.buttonPanel.Controls.Add(this.cancelButton);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.Location = new System.Drawing.Point(0, 288);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(667, 34);
            this.buttonPanel.TabIndex = 0;
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.saveButton.Location = new System.Drawing.Point(487, 6);
            this.saveButton.Name = "saveButtons";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.TabIndex = 1;
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(580, 6);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 285);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(667, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // mainPanel
            // 
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(667, 285);
            this.mainPanel.TabIndex = 2;
            // 
            // UserManagementForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(667, 322);
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.buttonPanel);
            this.Name = "UserManagementForm";
            this.Text = "UserManagementForm";
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

using System;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Options;
using CMS.Ui.Options.Form;
using CMS.Ui.Task.Forms;
using CMS.Ui.Util;

namespace CMS.Ui.Forms.UserList
{
    /// <summary>
    /// Summary description for TaskPrioritySettingsTab.
    /// </summary>
    public class TaskPrioritySettingsTab : AOptionTab
    {

        private TaskPriorityControl _taskPriorityControl;
        private bool _loaded = false;

        /// <summary> Required designer variable. </summary>
        private IContainer components = null;

        /// <summary> Initialises a new instance of the TaskPrioritySettingsTab class. </summary>
        public TaskPrioritySettingsTab()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shown only to administrators. For them, dirty tracking of the priority control is wired
        /// up here.
        /// </summary>
        public override bool Initialise()
        {
            /* Only administrators should see this tab */
            if (!Authentication.Instance.LoggedOnUser.HasRole("Administrator"))
            {
                return false;
            }

            // Runs on every call that passes the check, so repeated Initialise calls attach the
            // handler more than once.
            _taskPriorityControl.DirtyEvent += this.dirtyControl_Click;
            return true;
        }

        public override string GetTabName()
        {
            return "Task Priority";
        }

        public override string GetTabTooltip()
        {
            return GetTabDescription();
        }

        public override string GetTabDescription()
        {
            return "This tab contains options to define and edit Task Priority settings within the system";
        }

        public override OptionsTabType GetOptionsTabType()
        {
            return OptionsTabType.SystemOptionsTab;
        }

        public override bool SaveOptions()
        {
            // Nothing has changed, which counts as a successful save.
            if (!dirty)
            {
                return true;
            }
            try
            {
                /* update the control if needed */
                if (_taskPriorityControl.Dirty)
                {
                    // If this throws, dirty stays set and the method returns false, so a later
                    // save retries.
                    _taskPriorityControl.SaveChanges();
                }

                /* after that's done (assuming it completes okay) set the dirty is to false */
                dirty = false;
                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Asks the user whether to save before the form closes. Answering No keeps the changes
        /// pending.
        /// </summary>
        private void PerformSaveIfRequired()
        {
            /* Show a message if there are outsanding changes before closing form*/
            if (IsDirty())
            {
                if (MessageBox.Show(this, "Would you like to save existing changes?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    SaveOptions();
                }
            }
        }

        /// <summary>
        /// Clears the options form's AcceptButton, assumed three parents up, so Enter does not
        /// trigger it from this tab. Failures are ignored.
        /// </summary>
        private void CustomInitializeComponent()
        {
            try
            {
                (Parent.Parent.Parent as CMSOptionsForm).AcceptButton = null;
            }
            catch (Exception)
            {
                // N.B. Just a precautionary step
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            // Setup runs only on first entry, once Parent is available. _loaded is set even after
            // a failure.
            if (!_loaded)
            {
                try
                {
                    CustomInitializeComponent();
                }
                catch (Exception innerEx)
                {
                    CMSLogger.Logger.Error("Failed to initialise TaskPrioritySettingsTab.", innerEx);
                }

                _loaded = true;
            }
        }

        /// <summary>Handles the AcceptButton click event of the form containing this control.</summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void acceptButton_Click(object sender, EventArgs e)
        {
            /* Only save if currently dirty */
            if (IsDirty())
            {
                // SaveOptions also checks dirty, so this check only avoids the call.
                SaveOptions();
            }
        }

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> Required method for Designer support - do not modify the contents of this method with the code editor. </summary>
        private void InitializeComponent()
        {
            this._taskPriorityControl = new CMS.Ui.Task.Forms.TaskPriorityControl();
            this._taskPriorityControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // _taskPriorityControl
            // 
            this._taskPriorityControl.Dock = DockStyle.Fill;
            this._taskPriorityControl.Location = new System.Drawing.Point(0, 0);
            this._taskPriorityControl.Name = "_taskPriorityControl";
            this._taskPriorityControl.TabIndex = 0;

            this.Controls.Add(this._taskPriorityControl);
            this.Name = "TaskPrioritySettingsTab";
            this.Size = new System.Drawing.Size(660, 309);
            this._taskPriorityControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    } // Class
} // Namespace

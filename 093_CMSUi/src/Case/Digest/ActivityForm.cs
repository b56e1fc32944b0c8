/*
 * Shows an ActivityExplorerControl for one descriptor in an MDI child window, keeping one live
 * form per descriptor ID. GetInstance looks the form up in a static table and builds a new one
 * when none is cached or the cached one was disposed. ShowInstance then attaches it to the desktop
 * MDI parent, maximises it and brings it to the front. The constructor fills the window with the
 * control and sets the title from the descriptor kind; for cases it also sets the case and title
 * used for timesheet tracking.
 */
namespace CMS.Ui.Case.Digest
{
    using System.Windows.Forms;
    using System.ComponentModel;

    using CMS.Ui.Forms;
    using CMS.Business.DataDriven;
    using CMS.Business.Client;
    using CMS.Ui.Desktop;
    using CMS.Ui.Archive;
    using CMS.Ui.Notification;
    using CMS.Business.FollowUp;
    using CMS.Ui.MenuCommands;
    using CMS.Ui.Util;
    using CMS.Ui.Doc;
    using CMS.Business.Notification;
    using CMS.Business.Doc;
    using CMS.Business.Case;
    using CMS.Ui.Timesheet;

	public class ActivityForm : AutoTimesheetForm, ITimeTrackSource
    {
        #region Fields

        /// <summary>
        /// Docked to fill the form, so it takes the whole client area.
        /// </summary>
        private ActivityExplorerControl control = null;

        private System.ComponentModel.IContainer components = null; 

        /// <summary>
        /// Maps descriptor ID to form and is shared by all forms; entries are read and replaced
        /// only in GetInstance.
        /// </summary>
        private static System.Collections.Hashtable FORMS = new System.Collections.Hashtable();

        #endregion Fields

        #region Constructor

        public ActivityForm(IDDInfoDescriptor infoDes)
        {
            InitializeComponent();

            control = new ActivityExplorerControl();
            control.Dock = DockStyle.Fill;
            control.Info = infoDes;
            this.Controls.Add(control);

            // Case descriptors are tested first; the title adds the client name fetched through
            // the case's ClientId, e.g. "Activity - CaseA (ClientB)".
            if (infoDes is ICaseInfoDescriptor)
            {
                ICaseInfoDescriptor caseDes = infoDes as ICaseInfoDescriptor;
                TimesheetCase = caseDes;
                IClientInfoDescriptor clientDes = ClientMgmtSessionSingleton.Session.GetClientDescriptor(caseDes.ClientId);

                Text = TimesheetText = string.Format("Activity - {0} ({1})", caseDes.Name, clientDes.Name);
            }
            else if (infoDes is IClientInfoDescriptor)
            {
                IClientInfoDescriptor clDes = infoDes as IClientInfoDescriptor;
                if (clDes != null)
                {
                    Text = string.Format("Activity - {0}", clDes.Name);
                }
            }
            else
            {
                // Other descriptor kinds get a generic title and no timesheet case.
                Text = "Activity";
            }
        }

        #endregion Constructor

        #region Methods

        public static ActivityForm GetInstance(IDDInfoDescriptor infoDes)
        {
            // A missing key yields null from the Hashtable, so the first request falls through to
            // creating the form; a null descriptor throws on the ID access.
            ActivityForm form = (ActivityForm)FORMS[infoDes.ID];

            if (form == null || form.IsDisposed)
            {
                form = new ActivityForm(infoDes);
                FORMS[infoDes.ID] = form;
            }
            return form;
        }


        public static ActivityForm ShowInstance(IDDInfoDescriptor infoDes)
        {
            ActivityForm form = ActivityForm.GetInstance(infoDes);

            // If the form is already the active child it is returned untouched, keeping its
            // current window state.
            if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild == form)
            {
                return form;
            }

            FormWindowState lastMinimized = FormWindowState.Minimized;
            FormWindowState lastMaximized = FormWindowState.Maximized;

            if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
            {
                lastMinimized = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
                lastMaximized = lastMinimized;
            }
            // Setting MdiParent before Show makes the form open as a child of the desktop, always
            // maximised.
            form.MdiParent = DesktopMdiParent.Instance.MdiParent;
            form.WindowState = FormWindowState.Maximized;
            form.Show();
            form.BringToFront();

            return form;
        }

        #endregion

        #region Disposing Methods

        /// <summary>
		/// Disposes of any used resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose; the base class is
			// disposed in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #endregion Disposing Methods

        #region Windows Form Designer generated code

        /// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
        {
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "Activity Form";

		}

        #endregion        
    }
}

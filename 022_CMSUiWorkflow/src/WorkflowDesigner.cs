/*
 * Lays out a workflow as a horizontal chain of start, arrow, activity and end controls in a
 * scrollable panel, and relays selection and right-click popups to subscribers. AddActivity
 * inserts an activity and a new arrow where the end control stood and moves the end control right.
 * Removal rebuilds the default start, arrow and end layout and appends the remaining activities
 * again. Activity tiles report through SelectedActivity and PopupActivity, and right presses on
 * other children or the panel raise the popup with no activity. BeginUpdate and EndUpdate bracket
 * rebuilds so painting is skipped meanwhile.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace CMS.Ui.Workflow
{
    public class WorkflowDesigner : System.Windows.Forms.ScrollableControl
    {
        #region Public events

        [field: NonSerialized]
        public event EventHandler OnActivitySelected;

        [field: NonSerialized]
        public event MouseEventHandler OnPopup;

        #endregion

        #region Public propties

        private bool updating = false;

        ActivityControl selectedActivity = null;
        public ActivityControl SelectedActivity
        {
            get
            {
                return selectedActivity;
            }
            set
            {
                selectedActivity = value;
                // Raised on every assignment, even when the same tile is assigned again; handlers
                // read SelectedActivity for the new value.
                if (OnActivitySelected != null)
                    OnActivitySelected(this, new EventArgs());
            }
        }

        Point popupCoordinates = Point.Empty;
        public Point PopupCoordinates
        {
            get
            {
                return popupCoordinates;
            }
            set
            {
                popupCoordinates = value;
            }
        }

        ActivityControl popupActivity = null;
        public ActivityControl PopupActivity
        {
            get
            {
                return popupActivity;
            }
            set
            {
                popupActivity = value;
                // The event carries the screen point from PopupCoordinates, reported as one left
                // click whatever button was pressed; a null PopupActivity means the press missed
                // every activity.
                if (OnPopup != null)
                {
                    OnPopup(this, new MouseEventArgs(MouseButtons.Left, 1, popupCoordinates.X, popupCoordinates.Y, 0));
                }
            }
        }

        public ArrayList Activities
        {
            get
            {
                // A new list on each call, in Controls order, so it is a snapshot that does not
                // follow later changes.
                ArrayList list = new ArrayList();

                foreach(Control c in this.Controls)
                {
                    if(c is ActivityControl)
                    {
                        list.Add(c);
                    }
                }

                return list;
            }
        }

        #endregion

        #region Designer components

        private System.ComponentModel.IContainer components = null;
        private StartControl startControl;
        private ArrowControl arrowControl1;
        private EndControl endControl;

        #endregion
        
        #region Public methods

        public WorkflowDesigner()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        public void BeginUpdate()
        {
            this.updating = true;
        }

        public void EndUpdate()
        {
            this.updating = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // While updating, painting is skipped; EndUpdate invalidates so the panel repaints
            // once afterwards.
            if (updating)
                return;
            base.OnPaint(e);
        }

        public void Reinitialize()
        {
            try
            {
                BeginUpdate();

                // Clearing drops every activity and arrow; InitializeComponent then creates new
                // start, arrow and end controls at their default positions.
                this.Controls.Clear();

                InitializeComponent();
            }
            finally
            {
                EndUpdate();
            }
        }

            public void RemoveActivity(ActivityControl activityControl)
        {
            //remove activity and related stuff
            ArrayList list = new ArrayList();
            // The surviving tiles are captured before Reinitialize clears Controls, keeping their
            // order and Duration values.
            foreach (Control c in this.Controls)
            {
                if(c is ActivityControl)
                {
                    if(!c.Equals(activityControl))
                        list.Add(c);
                }
            }

            Reinitialize();

             foreach (ActivityControl ctrl in list)
             {
                // Each tile goes back through AddActivity, which gives it a new arrow labelled
                // with its saved Duration.
                AddActivity(ctrl, ctrl.Duration);
             }
        }

        public void AddActivity(ActivityControl activity, string duration)
        {
            activity.Duration = duration;

            EndControl endControll = null;
            ArrowControl arrowControl = null;
            // InitializeComponent adds the end control first and the first arrow second, and later
            // controls are appended, so the scan stops at index 1 with the original arrow.
            for (int i = 0; i < this.Controls.Count; i++)
            {
                if (this.Controls[i] is EndControl)
                {
                    endControll = this.Controls[i] as EndControl;
                    if (arrowControl != null)
                        break;
                }
                else if (this.Controls[i] is ArrowControl)
                {
                    arrowControl = this.Controls[i] as ArrowControl;
                    if (endControll != null)
                        break;
                }
            }

            //if the EndControl where not found, exit
            if (endControl == null || arrowControl == null)
                return;

            //set the arrow text to nothing
            arrowControl.Text = string.Empty;

            this.Controls.Add(activity);
            // With defaults, the first activity takes the end control's spot at x 97; at 136 wide
            // its arrow goes to x 233, and at 57 wide that arrow pushes the end control to x 290,
            // so the panel width becomes 315.
            activity.Location = endControl.Location;
            activity.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            activity.Designer = this;

            ArrowControl newArrow = new ArrowControl();
            newArrow.Text = duration;

            this.Controls.Add(newArrow);
            // New arrows sit at y 0 and copy the size of the original arrow.
            newArrow.Location = new Point(activity.Location.X + activity.Width, 0);
            newArrow.Size = arrowControl.Size;

            //place the end control at it's new position
            endControll.Location = new Point(newArrow.Location.X + newArrow.Width,0);

            this.Size = new Size(endControll.Location.X + endControll.Width, this.Height);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);

            // Activity tiles handle their own presses, so only the other children get the handler
            // that raises a popup with no activity.
            if (!(e.Control is ActivityControl))
            {
                e.Control.MouseDown += new MouseEventHandler(OnWorkflowMouseDown);
            }
        }

        private void OnWorkflowMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && sender is System.Windows.Forms.Control)
            {
                this.PopupCoordinates = (sender as System.Windows.Forms.Control).PointToScreen(new System.Drawing.Point(e.X, e.Y));
                this.PopupActivity = null;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Presses on empty panel space take the same route.
            OnWorkflowMouseDown(this, e);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkflowDesigner));
            this.startControl = new CMS.Ui.Workflow.StartControl();
            this.arrowControl1 = new CMS.Ui.Workflow.ArrowControl();
            this.endControl = new CMS.Ui.Workflow.EndControl();
            this.SuspendLayout();
            // 
            // startControl
            // 
            this.startControl.BackColor = System.Drawing.SystemColors.Window;
            this.startControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("startControl.BackgroundImage")));
            this.startControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.startControl.Location = new System.Drawing.Point(0, 0);
            this.startControl.Name = "startControl";
            this.startControl.Size = new System.Drawing.Size(40, 150);
            this.startControl.TabIndex = 0;
            // 
            // arrowControl1
            // 
            this.arrowControl1.BackColor = System.Drawing.SystemColors.Window;
            this.arrowControl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("arrowControl1.BackgroundImage")));
            this.arrowControl1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.arrowControl1.Location = new System.Drawing.Point(40, 0);
            this.arrowControl1.Name = "arrowControl1";
            this.arrowControl1.Size = new System.Drawing.Size(57, 150);
            this.arrowControl1.TabIndex = 1;
            // 
            // endControl
            // 
            this.endControl.BackColor = System.Drawing.SystemColors.Window;
            this.endControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("endControl.BackgroundImage")));
            this.endControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.endControl.Location = new System.Drawing.Point(97, 0);
            this.endControl.Name = "endControl";
            this.endControl.Size = new System.Drawing.Size(25, 150);
            this.endControl.TabIndex = 2;
            // 
            // WorkflowDesigner
            // 
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.endControl);
            this.Controls.Add(this.arrowControl1);
            this.Controls.Add(this.startControl);
            this.Name = "WorkflowDesigner";
            this.Size = new System.Drawing.Size(407, 150);
            this.ResumeLayout(false);

        }
		#endregion
    }
}

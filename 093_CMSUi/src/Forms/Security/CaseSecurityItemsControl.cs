/*
 * Keeps a vertical list of permission rows under an AddNewSecurityItemControl and adds one default
 * Allow row when built. Every child is docked Top. Add places each new row in front and then
 * brings the add control in front again, so on screen the rows keep their insertion order from the
 * top and the add control sits below the last row. Rows are removed through their RemovedClicked
 * event, and Clear drops every row while keeping the add control.
 */
using System;
using System.Collections.Generic;

namespace CMS.Ui.Forms.Security
{
    /// <summary>
    /// User criteria items control
    /// </summary>
    public class CaseSecurityItemsControl : System.Windows.Forms.UserControl
    {
        #region Members
        private AddNewSecurityItemControl addItem = null;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Properties

        /// <summary>
        /// Builds a fresh list by scanning Controls in z-order, front first, so the newest row
        /// comes first, not the top one on screen.
        /// </summary>
        public List<CaseSecurityItemControl > Items
        {
            get
            {
                List<CaseSecurityItemControl > items = new List<CaseSecurityItemControl >();

                foreach (System.Windows.Forms.Control control in this.Controls)
                {
                    if (control is CaseSecurityItemControl)
                    {
                        items.Add(control as CaseSecurityItemControl );
                    }
                }

                return items;
            }
        }
        #endregion

        #region Events
        [field: NonSerialized]
        public event EventHandler Search;
        #endregion

        #region Constructor
        #endregion

        #region Initilisation 

        public CaseSecurityItemsControl()
        {
            this.InitializeComponent();
            // The add control is created once and reused by Clear, so its AddClicked subscription
            // stays in place.
            this.addItem = new AddNewSecurityItemControl();
            this.addItem.Dock = System.Windows.Forms.DockStyle.Top;
            this.addItem.AddClicked += new EventHandler(OnAddCriteriaClicked);
            this.Controls.Add(this.addItem);

            // Default single criteria item loaded on init
            this.Add();
        }

        public void Clear()
        {
            // Controls.Clear detaches the rows without disposing them; the add control is then put
            // back as the only child.
            this.Controls.Clear();
            this.Controls.Add(this.addItem);
        }

        public void Add()
        {
            CaseSecurityItemControl cItem = new CaseSecurityItemControl();
            // A new row starts as Allow with no user, so it counts in neither list until a user is
            // picked.
            cItem.Allow = true;
            this.Add(cItem);
        }

        public void Add(CaseSecurityItemControl item)
        {
            item.Dock = System.Windows.Forms.DockStyle.Top;
            // The subscription lets the row's remove label take that row out of this list.
            item.RemovedClicked += new EventHandler(this.OnRemoveCriteriaClicked);
            this.Controls.Add(item);
            // Row to front, then add control to front: the add control docks last, so it sits just
            // below this newest row.
            item.BringToFront();
            this.addItem.BringToFront();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CaseSecurityItemsControl
            // 
            this.AutoScroll = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CaseSecurityItemControl";
            this.Size = new System.Drawing.Size(300, 32);
            this.ResumeLayout(false);
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Search Button Click
        /// </summary>
        /// <param name="sender">Button that sent the event</param>
        /// <param name="e">Event arguments</param>
        private void OnSearch(object sender, EventArgs e)
        {
            // Invoke the search event
            if (this.Search != null)
            {
                this.Search(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Remove (x) Button Click
        /// </summary>
        /// <param name="sender">Button that sent the event</param>
        /// <param name="e">Event arguments</param>
        private void OnRemoveCriteriaClicked(object sender, EventArgs e)
        {
            // The sender is the row that raised RemovedClicked; anything that is not a Control is
            // ignored.
            System.Windows.Forms.Control control = sender as System.Windows.Forms.Control;

            if (control == null)
            {
                return;
            }

            // The row is detached but not disposed; Refresh repaints the remaining rows.
            this.Controls.Remove(control);

            this.Refresh();
        }

        /// <summary>
        /// Add (+) Button Click
        /// </summary>
        /// <param name="sender">Button that sent the event</param>
        /// <param name="e">Event arguments</param>
        private void OnAddCriteriaClicked(object sender, EventArgs e)
        {
            this.Add();
        }
        #endregion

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

        #region Private Methods
        #endregion 
    }
}

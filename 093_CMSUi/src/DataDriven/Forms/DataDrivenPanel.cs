namespace CMS.Ui.DataDriven.Forms
{
    using System;
    using System.Collections;
    using System.Windows.Forms;

    /// <summary>
    /// This class is responsible for display the data fields for
    /// the data driven information passed.  If the information
    /// is in display only mode, the fields will be disabled so
    /// that the user can not adjust them.
    /// </summary>
    public class DataDrivenPanel : ScrollableControl
    {
        #region Event Handlers

        /// <summary>
        /// NonSerialized on the backing field keeps subscribers out of serialization.
        /// </summary>
        [field: NonSerialized]
        public virtual event EventHandler DirtyEvent;
        #endregion // Event Handlers

        #region Public Methods
        /// <summary>
        /// Does nothing by default. Subclasses write their fields into ddInfo.
        /// </summary>
        public virtual void Save(CMS.Business.DataDriven.IDataDrivenInfo ddInfo)
        {
        }

        /// <summary>
        /// Does nothing by default. Subclasses read ddInfo, and attributes is passed through to
        /// them.
        /// </summary>
        public virtual void Load(CMS.Business.DataDriven.IDataDrivenInfo ddInfo, Hashtable attributes)
        {
        }

        #endregion // Public Methods

        #region Public Properties
        protected bool displayOnly = false;
        /// <summary>
        /// If set to true, the panels component fields will be disabled.
        /// </summary>
        public virtual bool DisplayOnly
        {
            get { return this.displayOnly; }
            set
            {
                this.displayOnly = value;
            }
        }

        protected string description = string.Empty;
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }
        #endregion

        #region Constructor and Destructor

        public DataDrivenPanel()
        {
            // Enables scrolling so that fields beyond the visible area can be reached.
            AutoScroll = true;
        }

        #endregion // Constructor and Destructor
    }
}

using System;
using System.Windows.Forms;
using CMS.Ui.Options;

namespace CMS.Ui.Risk
{
	/// <summary>
	/// This abstract tab page provides 'IsDirty()' based on the dirty flag and dispatches an event to any listeners (i.e. Risk Centre) who are interested when it is set.
	/// </summary>
	public abstract class ARiskTab : TabPage, IRiskTab
	{   
		// Used to indicate if there has been a change to the information displayed on the plugin page.
		protected bool dirty = false;

        protected ARiskTab()
		{
		}
		
		#region Dirty State
       
		public virtual bool IsDirty()
		{
            return dirty;
       }

        #endregion
		
		#region IRiskTab Interface
       
		public abstract bool Initialise();

		/// <summary>
		/// By default nothing is saved and false is returned. Tabs that hold editable state
		/// override this.
		/// </summary>
		public virtual bool SaveOptions()
		{
			return false;
		}

		public abstract string GetTabName();

        public abstract string GetTabTooltip();

		/// <summary>
		/// The tab is its own page. This lets the Risk Centre add this object and later cast the
		/// selected page back to IRiskTab.
		/// </summary>
		public virtual System.Windows.Forms.TabPage GetTabPage()
		{
			return this;
		}

		public virtual bool Enabled()
		{
			return true;
		}

        public abstract string GetTabDescription();

		#endregion
		
		#region IDirtyNotification Implementation
		/// <summary>
		/// NonSerialized on the backing field keeps subscribers out of any serialisation of the
		/// tab.
		/// </summary>
		[field: NonSerialized]
		public event DirtyEventHandler DirtyEventHandler;
        #endregion
		
		#region IRisTabType implementation
        
		public abstract RiskTabType GetRiskTabType();
		#endregion

        #region Dirty Registrations
        protected void RegisterForDirtyNotifications(TextBox control)
        {
            control.TextChanged += new EventHandler(this.dirtyControl_Click);
        }

        protected void RegisterForDirtyNotifications(ComboBox control)
        {
            control.TextChanged += new EventHandler(this.dirtyControl_Click);
        }

        /// <summary>
        /// A GroupBox raises TextChanged only when its caption changes, not when its child controls
        /// are edited.
        /// </summary>
        protected void RegisterForDirtyNotifications(GroupBox control)
        {
            control.TextChanged += new EventHandler(this.dirtyControl_Click);
        }

        protected void RegisterForDirtyNotifications(Button control)
        {
            control.Click += new EventHandler(this.dirtyControl_Click);
        }

        /// <summary>
        /// Returns the control so it can be registered inline where it is created.
        /// </summary>
        protected CheckBox RegisterForDirtyNotifications(CheckBox control)
        {
            control.Click += new EventHandler(this.dirtyControl_Click);
            return control;
        }


        /// <summary>
        /// The flag is set before the event is raised, so a listener that calls IsDirty sees true.
        /// The event fires on every change, not only the first.
        /// </summary>
        protected void dirtyControl_Click(object sender, EventArgs e)
        {
            this.dirty = true;
            // raise dirty event
            if(this.DirtyEventHandler != null)
            {
                this.DirtyEventHandler();
            }
        }
        #endregion
	}
}

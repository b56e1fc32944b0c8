using System;
using System.Windows.Forms;
using System.Resources;
using CMS.Business;
using DevExpress.XtraEditors;
using System.Collections.Generic;

namespace CMS.Ui.Options
{
    /// <summary>
    /// A tab on the 'Options' window.
    /// </summary>
    public abstract class AOptionTab : TabPage, IOptionsTab
    {
        #region events

        /// <summary>
        /// A event that is fired when the user makes a change to one of the controls on the tab.
        /// </summary>
        [field: NonSerialized]  //Just in case...
        public event DirtyEventHandler DirtyEventHandler;

        #endregion events

        #region instance variables
        /// <summary>
        /// Set by dirtyControl_Click and never cleared in this class; subclasses must reset it
        /// after saving.
        /// </summary>
        protected bool dirty = false;
        #endregion instance variables


        /// <summary>
        /// Returns whether the tab has been changed.
        /// </summary>
        /// <returns>the tab's dirty status</returns>
        public virtual bool IsDirty()
        {
            return dirty;
        }

        public abstract bool Initialise();
        public abstract string GetTabName();
        public abstract string GetTabTooltip();
        public abstract string GetTabDescription();

        /// <summary>
        /// By default, this does nothing
        /// </summary>
        /// <returns>false</returns>
        public virtual bool SaveOptions()
        {
            return false;
        }

        public abstract OptionsTabType GetOptionsTabType();
        /// <summary>
        /// The tab page is the tab object itself, so the host shows this instance directly.
        /// </summary>
        public virtual TabPage GetTabPage()
        {
            return this;
        }

        /// <summary>
        /// Registers a TextBox with the 'Dirty' wranings.
        /// </summary>
        /// <param name="control"></param>
        protected void RegisterForDirtyNotifications(TextBox control)
        {
            control.TextChanged += new EventHandler(dirtyControl_Click);
        }
        protected void RegisterForDirtyNotifications(ComboBox control)
        {
            control.TextChanged += new EventHandler(dirtyControl_Click);
            // Both events are hooked, so one selection change may raise DirtyEventHandler twice.
            control.SelectedValueChanged += new EventHandler(dirtyControl_Click);
        }
        protected void RegisterForDirtyNotifications(GroupBox control)
        {
            control.TextChanged += new EventHandler(dirtyControl_Click);
        }

        protected void RegisterForDirtyNotifications(Button control)
        {
            // Any click on the button marks the tab dirty, whether or not a value actually
            // changed.
            control.Click += new EventHandler(dirtyControl_Click);
        }

        /// <summary>
        /// Returns the control so registration can be chained inline.
        /// </summary>
        protected CheckBox RegisterForDirtyNotifications(CheckBox control)
        {
            control.Click += new EventHandler(dirtyControl_Click);
            return control;
        }

        protected void RegisterForDirtyNotifications(TextEdit control)
        {
            control.TextChanged += new EventHandler(dirtyControl_Click);
        }

        protected void RegisterForDirtyNotifications(ButtonEdit control)
        {
            control.TextChanged += new EventHandler(dirtyControl_Click);
        }

        /// <summary>
        /// Registers a List of RadioButtons with the 'Dirty' wranings.
        /// </summary>
        /// <param name="radioButtons">The radioButtons to register.</param>
        /// <returns>The first control in the list or null if empty.</returns>
        protected Control RegisterForDirtyNotifications(List<RadioButton> radioButtons)
        {
            foreach (RadioButton radioButton in radioButtons)
            {
                radioButton.Click += new EventHandler(dirtyControl_Click);
            }
            // Each button is hooked but only the first is returned, or null for an empty list.
            return (radioButtons.Count > 0) ? radioButtons[0] : null;
        }

        /// <summary>
        /// Registers a Label with the 'Dirty' wranings.
        /// </summary>
        /// <param name="control"></param>
        protected void RegisterForDirtyNotifications(Label control)
        {
            // Labels are hooked for text changes, so setting a label in code also marks the tab
            // dirty.
            control.TextChanged += new EventHandler(dirtyControl_Click);
        }

        /// <summary>
        /// An event called when the user makes an edit to one of the controls on the tab.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void dirtyControl_Click(object sender, EventArgs e)
        {
            // The dirty flag is set before subscribers are told, so a handler calling IsDirty sees
            // true.
            this.dirty = true;

            if (DirtyEventHandler != null)
            {
                DirtyEventHandler();
            }
        }

    }  //AOptionTab

} //namespace CMS.Ui.Options

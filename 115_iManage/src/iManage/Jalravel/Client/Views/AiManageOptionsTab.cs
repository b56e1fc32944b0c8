/*
 * Abstract base for an options tab control. Subclasses supply the tab name, load and save
 * settings, and switch dirty tracking on and off, while the base keeps a shared change flag.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Ui.Forms;
using iManage.Jalravel.Interface;

namespace iManage.Jalravel.Client.Views
{
    [TypeDescriptionProvider(typeof(AbstractControlDescriptionProvider<AiManageOptionsTab, UserControl>))]
    public abstract class AiManageOptionsTab : UserControl, IiManageOptionsTab
    {
        protected bool am;

        public abstract string TabName { get;}

        public abstract void LoadSettings();

        public abstract void SaveSettings();

        public abstract void EnableDirtyCheck();

        public abstract void DisableDirtyCheck();

        public abstract void EnableApplyButton(object sender, EventArgs e);

        public virtual bool IsEnabled => true;

        [field: NonSerialized]
        public virtual EventHandler ControlChanged { get; set; }

        /// <summary>
        /// Has the EventHandler signature so it can be wired to control change events. It only sets
        /// am to true and never clears it.
        /// </summary>
        protected void setDirty(object sender, EventArgs e)
        {
            am = true;
        }
    }
}

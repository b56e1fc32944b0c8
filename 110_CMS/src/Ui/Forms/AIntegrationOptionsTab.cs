/*
 * Abstract base for an integration options tab control. Subclasses supply the tab name, loading
 * and saving of settings, dirty-check toggling and the apply-button handler. The shared isDirty
 * flag starts false and is raised by setDirty, whose event-handler signature lets it be attached
 * directly to control events.
 */
namespace CMS.Ui.Forms
{
    using System;
    using CMS.Config;

    public abstract class AIntegrationOptionsTab : System.Windows.Forms.UserControl, IIntegrationOptionsTab
    {
        [field: NonSerialized]
        public virtual EventHandler ControlChanged { get; set; }
        public abstract string TabName { get; }

        protected bool isDirty = false;
        public virtual bool IsEnabled => true;

        public abstract void LoadSettings();
        public abstract void SaveSettings();

        public abstract void EnableDirtyCheck();
        public abstract void DisableDirtyCheck();

        public abstract void EnableApplyButton(object sender, EventArgs e);

        protected void setDirty(object sender, EventArgs e)
        {
            this.isDirty = true;
        }
    }
}

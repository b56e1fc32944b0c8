/*
 * Adds a VelraFens tag-mapping page to the options dialog. Initialise returns false when the
 * configuration flag is off or when setup throws. Otherwise it hosts a VelraFensTagMappingControl
 * that edits mappings through the VelraFens management session. The control's Dirty event is
 * forwarded to the base page, and the registered save action calls the control's Save.
 */
using CMS.Business.Util;
using CMS.Config;
using CMS.VelraFens.Models;
using CMS.Ui.Options;
using CMS.Ui.Options.Tab;
using System;

namespace CMS.Ui.VelraFens
{
    /// <summary>
    /// Options tab for editing VelraFens tag mappings; it is added only when VelraFens is enabled
    /// in configuration.
    /// </summary>
    public class VelraFensOptionsTab : ACheckBoxOptionsTabPage
    {
        public override OptionsTabType GetOptionsTabType()
        {
            return OptionsTabType.Options;
        }

        public override string GetTabDescription()
        {
            return "Laser Forms";
        }

        public override string GetTabName()
        {
            return "VelraFens";
        }

        public override string GetTabTooltip()
        {
            return string.Empty;
        }

        public override bool Initialise()
        {
            try
            {
                bool velraFensEnabled = CMSConfigurationSettings.GetConfigBoolean("cms.velrafens.enabled", false);
                if (!velraFensEnabled)
                {
                    return false;
                }
                // The same named management session is resolved here as in the helper and the
                // selection form.
                var mgr = SessionResolver.Resolve<IVelraFensMgmtSession>("VelraFensMgmtSession");
                var control = new VelraFensTagMappingControl(mgr);
                control.Dirty += OnTagControlDirty;
                control.Dock = System.Windows.Forms.DockStyle.Fill;
                scrollPanel.Controls.Add(control);
                // The control itself is registered as the save object, which OnSave casts back in
                // order to call Save.
                RegisterSaveAction(control, OnSave);
                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        private void OnSave (object saveObject)
        {
            (saveObject as VelraFensTagMappingControl).Save();
        }

        private void OnTagControlDirty(object sender, EventArgs e)
        {
            // Forwards a change in the mapping control to the base page's dirty handler, with this
            // tab as the sender.
            dirtyControl_Click(this, new EventArgs());
        }
    }
}

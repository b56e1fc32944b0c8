/*
 * Supplies an advanced options tab that hosts a tag-mapping control when the feature flag is on.
 * Initialise resolves the session and adds the control to the scroll panel. It forwards the
 * control's Dirty event to the base class's dirty handling and registers OnSave, so the base page
 * calls Save on that control.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Options;
using CMS.Ui.Options.Tab;
using CMS.Oyez.Shared;

namespace CMS.Oyez.Ui
{
   public class OyezFormsOptionsTab : ACheckBoxOptionsTabPage
   {
      public override OptionsTabType GetOptionsTabType()
      {
         return OptionsTabType.Advanced;
      }

      public override string GetTabDescription()
      {
         return "Oyez Forms";
      }

      public override string GetTabName()
      {
         return "OyezForms";
      }

      public override string GetTabTooltip()
      {
         return string.Empty;
      }

      public override bool Initialise()
      {
         try
         {
            // Initialise reports false both when the flag is off and when setup throws.
            if (!CMSConfigurationSettings.GetConfigBoolean("cms.oyez.enabled", false))
            {
               return false;
            }

            IOyezFormsMgmtSession session = SessionResolver.Resolve<IOyezFormsMgmtSession>("OyezFormsMgmtSession");
            OyezTagMappingControl control = new OyezTagMappingControl(session);
            control.Dirty += this.OnTagControlDirty;

            control.Dock = DockStyle.Fill;
            this.scrollPanel.Controls.Add(control);

            this.RegisterSaveAction(control, OnSave);

            return true;
         }
         catch (Exception ex)
         {
            CMS.Business.Util.CMSLogger.Logger.Error(ex);

            return false;
         }
      }

      /// <summary>
      /// The registered control is passed back as saveObject and cast so Save can be called on it.
      /// </summary>
      private void OnSave(object saveObject)
      {
         (saveObject as OyezTagMappingControl).Save();     
      }

      private void OnTagControlDirty(object sender, EventArgs e)
      {
         this.dirtyControl_Click(this, new EventArgs());
      }
   }
}

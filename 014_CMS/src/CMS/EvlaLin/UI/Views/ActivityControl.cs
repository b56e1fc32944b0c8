/*
 * A smart-part view that hosts an ActivityExplorerControl and points it at the documents-side
 * record for the matter or client selected on the accounts side. Both event handlers map the
 * accounts ID to a Jalravel ID through IIntegrationService, then load a descriptor from the case
 * or client session into control.Info. An ID with no mapping leaves the control unchanged.
 */
using System;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using CMS.Business.DataDriven;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Ui.Case.Digest;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using IxmeVex.Jalravel.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;

namespace CMS.EvlaLin.UI.Views
{
    [SmartPart]
    public class ActivityControl : BaseView
    {
        public static readonly string TITLE = "Tasks";

        /// <summary>
        /// Created in the constructor, so the event handlers can set Info on it even before OnLoad
        /// adds it to the view.
        /// </summary>
        ActivityExplorerControl control;
        public ActivityExplorerControl Control { get { return control; } }

        [ServiceDependency]
        public IActionCatalogService ActionCatalog { get; set; }

        [ServiceDependency]
        public IIntegrationService IntegrationService { get; set; }

        public ActivityControl()
        {
            this.control = new ActivityExplorerControl();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Layout is suspended while the control is sized, added and docked, and it resumes
            // once at the end.
            control.SuspendLayout();
            control.Size = this.Size;
            this.Controls.Add(control);
            control.Dock = System.Windows.Forms.DockStyle.Fill;
            control.ResumeLayout();
        }

        [EventSubscription("BusinessCore.MatterEditMatterChanged", ThreadOption.UserInterface)]
        public void OnMatterChanged(object sender, EventArgs<FormattedMatter> e)
        {
            // A missing mapping is ignored. A mapped ID whose case descriptor cannot be found
            // throws an ApplicationException that names both IDs.
            int? evlaLinMatterID = IntegrationService.GetJalravelID("Matter", e.Data.MatterID);
            if (evlaLinMatterID != null)
            {
                var cmsInfoDescriptor = DDCaseMgmtSession.Session.GetCaseDescriptorById(evlaLinMatterID.Value);
                if (cmsInfoDescriptor != null)
                {
                    control.Info = cmsInfoDescriptor;
                }
                else
                {
                    throw new ApplicationException(string.Format("Accounts Matter ID {0} is mapped to Documents Matter ID {1}, but it cannot be found in the Documents database", e.Data.MatterID, evlaLinMatterID));
                }
            }
        }

        [EventSubscription("BusinessCore.ClientEditClientChanged", ThreadOption.UserInterface)]
        public void OnClientChanged(object sender, EventArgs<FormattedClient> e)
        {
            // Client IDs are mapped the same way as matters, but the descriptor comes from
            // ClientMgmtSession.
            int? evlaLinID = IntegrationService.GetJalravelID("Client", e.Data.ClientID);
            if (evlaLinID != null)
            {
                IClientInfoDescriptor cmsInfoDescriptor = ClientMgmtSession.Session.GetClientDescriptor(evlaLinID.Value);
                control.Info = cmsInfoDescriptor;
            }
        }
    }
}

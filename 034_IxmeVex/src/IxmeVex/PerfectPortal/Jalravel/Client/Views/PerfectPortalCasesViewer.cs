using System.Windows.Forms;
using IxmeVex.Jalravel.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace IxmeVex.PerfectPortal.Jalravel.Client.Views
{
    /// <summary>
    /// The Perfect Portal window of the shell: the portal's cases and the matters imported from
    /// them; an imported matter opens in the shell's matter editor.
    /// </summary>
    [SmartPart]
    public class PerfectPortalCasesViewer : BaseView
    {
        public PerfectPortalCasesViewer()
        {
            Controls.Add(new PerfectPortalCasesControl { Dock = DockStyle.Fill, view = this });
        }

        [ServiceDependency]
        public IActionCatalogService ActionCatalog { get; set; }

        [ServiceDependency]
        public IIntegrationService IntegrationService { get; set; }

        /// <summary>Opens the matter (by its documents-database ID) in the matter editor.</summary>
        public void OpenMatter(int matterId)
        {
            long? evlaLinId = IntegrationService.GetEvlaLinID("Matter", matterId);
            if (!evlaLinId.HasValue)
            {
                MessageBox.Show("This matter is not set up in the accounts.", "Perfect Portal", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            ActionCatalog.Execute("O:BusinessCore.EditMatter", WorkItem, this, evlaLinId.Value);
        }
    }
}

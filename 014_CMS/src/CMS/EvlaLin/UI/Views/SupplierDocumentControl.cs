/*
 * Keeps a document explorer for a supplier edit. The first supplier change with a mapped entity
 * binds the explorer and loads its saved layout, and committing the edit saves that layout under
 * the same "documentExplorerList" key. The class is not a control itself; hosts reach the explorer
 * through the Explorer property.
 */
namespace CMS.EvlaLin.UI.Views
{
    using LANBEREX.Infrastructure.Interface.EventArgs;
    using LANBEREX.SmartClient.Accounting.BusinessEntities;
    using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
    using CMS.Business.DataDriven;
    using CMS.Business.Exceptions;
    using CMS.Business.Util;
    using CMS.EvlaLin.UI.Services;
    using CMS.Ui.Forms.Document;
    using IxmeVex.BusinessCore.Client.Views;
    using IxmeVex.Jalravel.Interface.Services;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using System;
    using System.Windows.Forms;

    [SmartPart]
    public class SupplierDocumentControl
    {
        private DocumentExplorerTreeListControl control;

        public SupplierDocumentControl()
        {
            this.control = new DocumentExplorerTreeListControl();
        }

        [EventSubscription("Accounting.SupplierEditSupplierCommitted", ThreadOption.UserInterface)]
        public void OnSupplierEditClosing(object sender, EventArgs<FormattedSupplier> e)
        {
            try
            {
                // The wait cursor is reset in finally, so it comes back even if saving preferences
                // throws; the exception still propagates.
                Cursor.Current = Cursors.WaitCursor;
                this.Explorer.SavePreferences("documentExplorerList");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        [EventSubscription("Accounting.SupplierEditSupplierChanged", ThreadOption.UserInterface)]
        public void OnSupplierChanged(object sender, EventArgs<FormattedSupplier> e)
        {
            try
            {
                // Binds only while InfoDes is null, so later change events for the same view do
                // nothing. The order matters: the descriptor is set, the explorer loaded, and only
                // then are preferences applied.
                int? jalravelID = this.IntegrationService.GetJalravelID("Entity", e.Data.EntityID);
                if (jalravelID.HasValue && (this.Explorer.InfoDes == null))
                {
                    IDataDrivenInfo entityInfo = CMS.Business.DataDriven.EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.ENTITY, jalravelID.Value);
                    this.Explorer.InfoDes = new DataDrivenEntityInfoDescriptor(entityInfo);
                    this.Explorer.LoadExplorer();
                    this.Explorer.LoadPreferences("documentExplorerList");
                }
            }
            catch (CMSException exception)
            {
                // Only an iManage message raised for an IntegratedClientEditViewPresenter is
                // shown; any other CMSException ends here with no message or log entry. Other
                // exceptions are logged.
                if (exception.Message.Contains("iManage") && (sender is IntegratedClientEditViewPresenter))
                {
                    MessageBox.Show(exception.Message + "\nDocuments cannot be displayed as you do not have access to the iManage workspace", "iManage", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
        }

        [ServiceDependency]
        public IIntegrationService IntegrationService { get; set; }

        public DocumentExplorerTreeListControl Explorer =>
            this.control;
    }
}

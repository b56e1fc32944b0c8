/*
 * Holds a document explorer tree list for the documents-side client linked to the accounts client
 * being edited. When a client-changed event arrives, it loads that client's documents and restores
 * the list preferences. When the editor queries close, it saves those preferences under the same
 * key. Loading happens only while the explorer has no descriptor, so later change events do not
 * reload it.
 */
using System;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Interface.EventArgs;
using CMS.Ui.Forms.Document;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using IxmeVex.Jalravel.Interface.Services;
using IxmeVex.BusinessCore.Client.Views;
using CMS.Business.Exceptions;

namespace CMS.EvlaLin.UI.Views
{
    [SmartPart]
    public class ClientDocumentControl
    {
        private DocumentExplorerTreeListControl control;
        public DocumentExplorerTreeListControl Explorer { get { return control; } }

        [ServiceDependency]
        public IIntegrationService IntegrationService { get; set; }

        public ClientDocumentControl() : base()
        {
            this.control = new DocumentExplorerTreeListControl();
        }

            
        [EventSubscription("BusinessCore.ClientEditClientChanged", ThreadOption.UserInterface)]
        public void OnClientChanged(object sender, EventArgs<FormattedClient> e)
        {
            // A CMSException is shown to the user only when its message contains the product name
            // checked below and the sender is an IntegratedClientEditViewPresenter; other
            // CMSExceptions are dropped. All remaining exceptions are logged, so none escape to
            // the event broker.
            try
            {
                int? evlalinID = IntegrationService.GetJalravelID("Client", e.Data.ClientID);
                if (evlalinID != null && Explorer.InfoDes == null)
                {
                    Explorer.InfoDes = CMS.Business.Client.ClientMgmtSession.Session.GetClientDescriptor(evlalinID.Value);
                    Explorer.LoadExplorer();
                    // Preferences are loaded after the explorer is populated, under the key
                    // documentExplorerList, which OnClientEditClosing saves to.
                    Explorer.LoadPreferences("documentExplorerList");
                }
            }
            catch (CMSException eH)
            {
                if (eH.Message.Contains("iManage") && sender is IntegratedClientEditViewPresenter)
                {
                    MessageBox.Show(eH.Message + "\nDocuments cannot be displayed as you do not have access to the iManage workspace", "iManage", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch(Exception eH)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(eH);
            }
        }

        [EventSubscription("BusinessCore.ClientEditQueryClose", ThreadOption.UserInterface)]
        public void OnClientEditClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Saves the preferences on every close query; this handler never sets e.Cancel.
                Explorer.SavePreferences("documentExplorerList");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}

/*
 * Wraps a document explorer tree control and drives it from the event broker. When the matter
 * being edited changes, it maps the matter's ID to a linked ID through the integration service. On
 * the first such match only, it loads the case descriptor, the explorer and its saved layout. When
 * the edit screen is about to close, it saves that layout again. Both handlers run on the UI
 * thread. Failures while loading are logged, except CMSException, which shows a message box in one
 * case.
 */
using System;
using System.Windows.Forms;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Interface.EventArgs;
using CMS.Business.Case;
using CMS.Business.Exceptions;
using CMS.Ui.Forms.Document;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using IxmeVex.Jalravel.Interface.Services;
using IxmeVex.BusinessCore.Client.Views;

namespace CMS.EvlaLin.UI.Views
{
    /// <summary>
    /// Document explorer for the linked documents-system matter of the accounting matter being
    /// edited (the matter screen's Documents tab), as ClientDocumentControl is for a client.
    /// </summary>
    [SmartPart]
    public class MatterDocumentControl
    {
        private DocumentExplorerTreeListControl control;
        public DocumentExplorerTreeListControl Explorer { get { return control; } }

        [ServiceDependency]
        public IIntegrationService IntegrationService { get; set; }

        public MatterDocumentControl()
        {
            this.control = new DocumentExplorerTreeListControl();
        }

        [EventSubscription("BusinessCore.MatterEditMatterChanged", ThreadOption.UserInterface)]
        public void OnMatterChanged(object sender, EventArgs<FormattedMatter> e)
        {
            try
            {
                int? evlalinID = IntegrationService.GetJalravelID("Matter", e.Data.MatterID);
                // The InfoDes check means loading happens once, so later matter changes keep the
                // first loaded case. A null linked ID leaves the explorer empty.
                if (evlalinID != null && Explorer.InfoDes == null)
                {
                    Explorer.InfoDes = DDCaseMgmtSession.Session.GetCaseDescriptorById(evlalinID.Value);
                    Explorer.LoadExplorer();
                    // Uses the same preference key as the save in OnMatterEditClosing, so the
                    // layout saved on close is the one restored here.
                    Explorer.LoadPreferences("documentExplorerList");
                }
            }
            catch (CMSException eH)
            {
                // The box is shown only when the exception text contains that word and the sender
                // is the integrated matter presenter; any other CMSException ends here with no
                // message and no log entry.
                if (eH.Message.Contains("iManage") && sender is IntegratedMatterEditViewPresenter)
                {
                    MessageBox.Show(eH.Message + "\nDocuments cannot be displayed as you do not have access to the iManage workspace", "iManage", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception eH)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(eH);
            }
        }

        [EventSubscription("BusinessCore.MatterEditQueryClose", ThreadOption.UserInterface)]
        public void OnMatterEditClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Explorer.SavePreferences("documentExplorerList");
            }
            finally
            {
                // The cursor is reset even when saving throws; this handler never sets Cancel, so
                // it never stops the close.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}

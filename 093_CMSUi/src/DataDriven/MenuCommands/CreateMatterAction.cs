/*
 * Starts creating a new data-driven case for a client. It looks up the case model by category and
 * instance, builds a blank case, checks that the client's status allows matter creation, fills
 * values from the client and opens the case form. Each failed lookup or check shows a message box
 * and stops. Unexpected exceptions are logged and reported, and the wait cursor is restored on
 * every path after the configuration check.
 */
using System;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Util;
using System.Windows.Forms;
using CMS.Cache;
using CMS.Config;
using CMS.Ui.DataDriven.Forms;
using CMS.Business.Domain;

namespace CMS.Ui.DataDriven.MenuCommands
{
    public class CreateMatterAction
    {
        /// <summary>
        /// clientId picks the owning client, and category and instance together select the case
        /// model in the cache. parentCaseDes may be null; when it is not, its Closed flag is passed
        /// to the form constructor.
        /// </summary>
        public void Execute(int clientId, String category, String instance, ICaseInfoDescriptor parentCaseDes)
        {
            // When this configuration flag is true, a warning is shown and nothing else runs, not
            // even the cursor change; the default of false lets creation go ahead when the key is
            // absent.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.imanage.cancelled", false))
            {
                MessageBox.Show("This feature is not available whilst you are not logged into iManage.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;

                try
                {
                    // The as cast turns a missing model, or a model of another type, into null,
                    // which the next check reports.
                    CMS.Business.DataDriven.Case.IDataDrivenCaseModel caseModel = DDMdlCache.Instance.GetModelByCategoryAndInstance(category, instance) as CMS.Business.DataDriven.Case.IDataDrivenCaseModel;
                    if (caseModel == null)
                    {
                        MessageBox.Show("It was not possible to create a new " + DomainManager.Instance.CasePlural + " definition, please contact technical support to resolve this issue", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    DataDrivenCaseInfo newCase = DDMdlCache.Instance.MakeInstance(caseModel, true) as DataDrivenCaseInfo;
                    if (newCase == null)
                    {
                        MessageBox.Show("It was not possible to create a new " + DomainManager.Instance.CasePlural + ", please contact technical support to resolve this issue", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // The id is assigned both on the class and through ICaseInfo, since an
                    // explicitly implemented interface member is a separate property; the client
                    // lookup below reads it back.
                    newCase.ClientId = clientId;
                    ((ICaseInfo)newCase).ClientId = clientId;

                    IDataDrivenInfo cli = ClientMgmtSessionSingleton.Session.GetClientByID(newCase.ClientId);

                    // A client without a clientstatus attribute yields a null status, which is
                    // still passed to the permission check rather than skipped.
                    IDataDrivenAttribute attrib = EntityUtil.GetAttribute("clientstatus", cli, true);
                    string status = attrib != null ? attrib.Value.ToString() : null;
                    
                    if (!ClientMgmtSessionSingleton.Session.IsActionAllowedForClient(status, "matter.creation"))
                    {
                        MessageBox.Show("Based on restrictions, a matter cannot be created in this client", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return; 
                    }


                    newCase.Client = cli;
                    
                    // AutoPopulate fills case values from the client record; the form receives the
                    // object it returns, cast back to DataDrivenCaseInfo, not the one built above.
                    newCase = DataDrivenInstanceMenuCommand.AutoPopulate(newCase, cli) as DataDrivenCaseInfo;

                    // The constructor flag is true only when a parent case is given and that
                    // parent is closed.
                    DataDrivenCaseForm frm = new DataDrivenCaseForm(parentCaseDes != null && parentCaseDes.Closed);
                    frm.Case = newCase;
                    frm.ParentCase = parentCaseDes;
                    frm.StartPosition = FormStartPosition.CenterParent;

                    // With the MDI setting on, the form opens maximized inside the desktop parent
                    // and Execute returns at once; otherwise Execute blocks in a modal dialog
                    // until the form closes.
                    if (CMSConfigurationSettings.GetConfigBoolean(CMS.Ui.UiConstants.DD_MDI_FORM, false))
                    {
                        frm.MdiParent = Desktop.DesktopMdiParent.Instance.MdiParent;
       
                        frm.WindowState=FormWindowState.Maximized;
                        frm.Show();
                        frm.BringToFront();
                    }
                    else
                    {
                        // Returning on Cancel ends the method just as any other result does, since
                        // nothing follows the dialog.
                        if(frm.ShowDialog()==DialogResult.Cancel){
                            return;      
                        }
                     
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the lookups, population or showing the form is logged and
                    // reported with a generic message, and the finally block still restores the
                    // cursor.
                    CMSLogger.Logger.Error(ex);

                    MessageBox.Show("An unexpected problem occurred while attempting to create the new " + DomainManager.Instance.CaseSingular + ". Please try again and if the problem persists contact a member of technical support.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }
    }
}

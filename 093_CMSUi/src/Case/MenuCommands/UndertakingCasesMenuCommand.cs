/*
 * Adds a view-undertakings entry to a case menu. Execute fetches the case's undertakings; if there
 * are none the user is told and nothing opens. Otherwise a form implementing the undertakings view
 * is obtained from the plugin manager, given the list and the case, and shown maximised as a
 * non-modal child of the desktop MDI window. Errors are logged, and the cursor and status text are
 * reset on exit.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using CMS.Business.Undertaking.Shared;
using CMS.Ui.Util;
using CMS.Business.Plugin;
using CMS.Ui.Images;
using CMS.Business.DataDriven;
using CMS.Shared;
using CMS.Undertaking.Ui;
using CMS.Ui.Status;
using CMS.Business.Localisation;
using CMS.Ui.Desktop;
using CMS.Business.Util;
using CMS.Business.Domain;

namespace CMS.Ui.Case.MenuCommands
{
    /// <summary>
    /// </summary>
    public class UndertakingCasesMenuCommand : CaseMenuCommand
    {
        /// <summary>
        /// </summary>
        /// <param name="caseDes"></param>
        public UndertakingCasesMenuCommand(ICaseInfoDescriptor caseDes)
        {
            Text = Local.Instance.GetText(LocalTextValue.ViewUndertakings);
            ImageIndex = CMSImageList.Instance.OTHERDocumentConfidential;
            CaseDescriptor = caseDes;
        }

        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Execute(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The wait cursor covers only the fetch and is restored before any message or form
                // appears.
                List<IUndertakingDescriptor> undertakings = BusinessAdapter.Instance.Undertaking.GetUndertakings(CaseDescriptor.ID, "le.undertakings");
                Cursor.Current = Cursors.Default;

                // The localised message takes the domain's singular case term as its argument.
                if (undertakings.Count == 0)
                {
                    MessageBox.Show(Local.Instance.GetText(LocalTextValue.NoUndertakingsAssociatedWithCase, new System.String[] { DomainManager.Instance.CaseSingular }), DomainManager.Instance.Domain,
                                                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The view comes from a plugin matched by interface type, so whichever loaded
                // plugin implements IUndertakingsFormView supplies the form.
                PluginManager pluginManager = new PluginManager();
                pluginManager.InterfacePlugin = true;
                pluginManager.PluginType = typeof(IUndertakingsFormView);

                // Only the first match is used, and it is treated as a Form for placement and
                // display.
                IUndertakingsFormView cases = pluginManager.GetPlugins()[0] as IUndertakingsFormView;

                (cases as Form).StartPosition = FormStartPosition.CenterParent;
                (cases as Form).MdiParent = DesktopMdiParent.Instance.MdiParent;

                // The list and the case are set before Show, so the form has its data when it
                // first appears.
                cases.Undertakings = undertakings;
                cases.SetCaseDescriptor(caseDescriptor);
                (cases as Form).WindowState = FormWindowState.Maximized;
                (cases as Form).Show();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                CMSStatus.Instance.Text = "Ready.";
                Cursor.Current = Cursors.Default;
            }
        }
    }
}

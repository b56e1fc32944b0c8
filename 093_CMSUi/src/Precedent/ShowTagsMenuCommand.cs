/*
 * Menu command that opens ShowTagsForm for the object it was built with. It first resolves case
 * and client descriptors, case records and entity descriptors into full data-driven records
 * through their sessions. Branches are tested in order, so an object matching several interfaces
 * takes the first. An unmatched type opens nothing, and any failure is logged rather than shown.
 */
using System;

using CMS.Business;
using CMS.Business.Client;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Util;


using CMS.Ui.MenuCommands;
using CMS.Ui.Util;
using System.Windows.Forms;

using CMS.Config;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Case;

namespace CMS.Ui.Precedent
{
    public class ShowTagsMenuCommand : CMSMenuCommand
    {
        private object obj = null;

        /// <summary>
        /// Stores the target object unchanged. Resolution happens only on click, and the menu text
        /// is built from a localised term.
        /// </summary>
        public ShowTagsMenuCommand(object obj)    
        {
            this.obj = obj;
            Text = String.Format("Show {0} Tags...", CMS.Business.Localisation.Local.Instance.GetText(200033));

        }

        protected override void OnClick(EventArgs e)
        {
            try
            {
                ShowTagsForm form = null;
                //show form
                if (obj is ICaseInfoDescriptor)
                {
                    ICaseInfoDescriptor caseInfo = obj as ICaseInfoDescriptor;
                    // The descriptor's ID is used to load the case from the session, and the
                    // result is passed on as IDataDrivenInfo.
                    form = new ShowTagsForm(DDCaseMgmtSession.Session.GetCaseByCaseID(caseInfo.ID) as IDataDrivenInfo);
                }
                else if (obj is IClientInfoDescriptor)
                {

                    IClientInfoDescriptor client = obj as IClientInfoDescriptor;
                    IDataDrivenInfo info = Ui.Util.BusinessAdapter.Instance.Client.GetClientByID(client.ID);
                    form = new ShowTagsForm(info);
                }
                else if (obj is IDataDrivenInfo)
                {
                    form = new ShowTagsForm(obj as IDataDrivenInfo);
                }
                else if (obj is ICaseInfo)
                {
                    form = new ShowTagsForm(DDCaseMgmtSession.Session.GetCaseByCaseID((obj as ICaseInfo).ID) as IDataDrivenInfo);
                }
                else if (obj is IDataDrivenEntityInfoDescriptor)
                {
                    // Entity descriptors are looked up by model ID and primary key.
                    form = new ShowTagsForm(EntityUtil.Instance.Session.FindByPrimaryKey(
                        (obj as IDataDrivenEntityInfoDescriptor).ModelId,
                        (obj as IDataDrivenEntityInfoDescriptor).ID));
                }

                if (form != null)
                {
                    // With the "cms.show.tags.mdi" setting on (default off), the form opens inside
                    // the desktop MDI parent. Either way it is shown modeless.
                    if (CMSConfigurationSettings.GetConfigBoolean("cms.show.tags.mdi", false))
                    {
                        form.MdiParent = CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent;
                    }

                    form.StartPosition = FormStartPosition.CenterScreen;

                    form.Show();
                }

            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
    }
}

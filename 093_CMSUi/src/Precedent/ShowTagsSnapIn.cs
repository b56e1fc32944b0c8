using System;

using CMS.Business.Localisation;
using System.Windows.Forms;

namespace CMS.Ui.Precedent
{
    /// <summary>
    /// Menu entry that opens the tag window for the selected client, case or data-driven record.
    /// </summary>
    public class ShowTagsSnapIn : SnapIn.ISnapIn
    {

        #region SnapIn Interface

        /// <summary>
        /// The name of the product that the added menu item will appear
        /// under (e.g. Explorer "File", etc.)
        /// </summary>
        public string Product
        {

            get
            {
                return "Tools";
            }
        }

        /// <summary>
        /// The name of the actual link to be added to the menu
        /// </summary>
        public string Title
        {

            get
            {
                // Only the noun comes from the localisation table, so the menu text follows the
                // local term for the entity.
                String titleString = String.Format("Show {0} Tags...", Local.Instance.GetText(200033));
                return titleString;
            }
        }

        /// <summary>
        /// The SnapIn Group (e.g. Document Creation)
        /// </summary>
        public int Group
        {

            get
            {
                return 1;
            }
        }

        /// <summary>
        /// The SnapIn's value relative to others of its type.
        /// This is used for the ordering on the tool bar and menus
        /// </summary>
        public int Importance
        {

            get
            {
                return 1;
            }
        }

        /// <summary>
        /// The name of the icon resource
        /// </summary>
        public string IconName
        {

            get
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// Test whether we can run on this selection.
        /// </summary>
        public bool IsSupported(object obj, CMS.Business.User.IUserInfo userInfo)
        {

            #region Closed tests

            // Descriptors are checked first so that a closed client or case returns false here and
            // never reaches the type checks below.
            CMS.Business.DataDriven.IClientInfoDescriptor clientInfo = obj as CMS.Business.DataDriven.IClientInfoDescriptor;
            if (clientInfo != null)
            {
                return !clientInfo.Closed;
            }
            else
            {
                CMS.Business.DataDriven.ICaseInfoDescriptor caseInfo = obj as CMS.Business.DataDriven.ICaseInfoDescriptor;
                if (caseInfo != null)
                {
                    return !caseInfo.Closed;
                }
            }

            #endregion

            // Business objects that are not descriptors carry no closed flag, so they are always
            // supported.
            if (obj is CMS.Business.Client.IClientInfo || obj is CMS.Business.Case.ICaseInfo 
                || obj is CMS.Business.DataDriven.Case.IDataDrivenCaseInfo)
            {
                return true;
            }

            if(obj is CMS.Business.DataDriven.DataDrivenInfoDescriptor)
            {
                // Any other data-driven descriptor is supported only when its model is an
                // aggregate model.
                if (CMS.Business.DataDriven.EntityUtil.IsAggregateModel((obj as CMS.Business.DataDriven.DataDrivenInfoDescriptor).ModelId, true))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// The function that the SnapIn will actually perform
        /// </summary>
        public bool Invoke(ref object obj, CMS.Business.User.IUserInfo userInfo, out string msg)
        {

            try
            {
                ShowTagsForm form = null;

                //show form
                if (obj is CMS.Business.DataDriven.IDDInfoDescriptor)
                {

                    // Descriptors are passed as they are; plain info objects are wrapped below in
                    // a descriptor built from model, ID and name.
                    form = new ShowTagsForm(obj as CMS.Business.DataDriven.IDDInfoDescriptor);
                }
                else if (obj is CMS.Business.Util.IInfo)
                {
                    CMS.Business.Util.IInfo i = obj as CMS.Business.Util.IInfo;
                    form = new ShowTagsForm(new CMS.Business.DataDriven.DataDrivenEntityInfoDescriptor(i.ModelId, i.ID, i.Name));
                }

                // A selection of any other type leaves form null, and the method still returns
                // true without showing anything.
                if (form != null)
                {
                    if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.show.tags.mdi", false))
                    {
                        // The MDI parent is set before and after Show; in this branch Show is
                        // called twice, once here and once after the if.
                        form.MdiParent = CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent;
                        form.WindowState = FormWindowState.Maximized;
                        form.Show();
                        form.BringToFront();
                        form.MdiParent = CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent;
                    }
                    else
                    {
                        // Without the MDI setting the window is a free-standing top-level form
                        // centred on the screen.
                        form.StartPosition = FormStartPosition.CenterScreen;
                    }
                    form.Show();
                }

                msg = string.Empty;
                return true;
            }
            catch (Exception e)
            {
                // Failures are only logged, msg stays empty and false is returned, so the caller
                // gets no error text.
                Business.Util.CMSLogger.Logger.Error(e);
            }

            msg = string.Empty;
            return false;
        }




        #endregion
    }
}

/*
 * Adds an always-enabled client menu command that switches the navigator to the list-search page
 * and asks its search panel to show the client in the hierarchy.
 */
using System;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.Forms.Navigator;
using DevExpress.XtraTab;
using CMS.Ui.Navigator;


namespace CMS.Ui.Client.MenuItems
{
    public class OpenClientLocationMenuCommand : BaseClientMenuCommand
    {
        public OpenClientLocationMenuCommand(IClientInfoDescriptor clientInfoDes) : base(clientInfoDes)
        {
            this.Text = "Open location";
            this.Enabled = true;
        }


        protected override void OnClick(EventArgs e)
        {
            try
            {

                // The tab is selected before ShowInHierarchy is called. An exception from either
                // step is logged and not shown to the user.
                NavigatorControl.Instance.SelectedTabPage = ListSearchNavigatorPage.Instance;
                ListSearchNavigatorPage.Instance.SearchPanel.ShowInHierarchy(this.clientInfoDes);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
    }
}

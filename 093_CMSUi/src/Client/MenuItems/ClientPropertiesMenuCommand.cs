/*
 * Adds an always-enabled client menu command that opens the client's record through
 * DataDrivenUiUtil.OpenClient when clicked.
 */
using System;
using CMS.Business.DataDriven;
using CMS.Ui.DataDriven;
using CMS.Business.Localisation;
using CMS.Ui.MenuCommands;
using DevExpress.XtraTab;

namespace CMS.Ui.Client.MenuItems
{
    public class ClientPropertiesMenuCommand : BaseClientMenuCommand
    {
        public ClientPropertiesMenuCommand(IClientInfoDescriptor clientInfoDes) : base(clientInfoDes)
        {
            this.Text = Local.Instance.GetText(200076);
            this.Enabled = true;
            this.ImageIndex = Images.CMSImageList.Instance.ModifyClient;
        }

        protected override void OnClick(EventArgs e)
        {
            // All of the opening is delegated. This command holds nothing beyond the descriptor
            // kept by the base class.
            DataDrivenUiUtil.OpenClient(this.clientInfoDes);
        }
    }
}

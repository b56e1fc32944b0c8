/*
 * Menu command labelled "Open..." that, when clicked, passes the descriptor it was built with to a
 * new AccountsOpenAction, which opens that record in the accounts system.
 */
using CMS.Business.DataDriven;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using System;

namespace CMS.EvlaLin.UI
{
    public class AccountsMenuCommand : CMSMenuCommand
    {
        private IDDInfoDescriptor _infoDes;

        public AccountsMenuCommand(IDDInfoDescriptor infoDes)
        {
            _infoDes = infoDes;
            Text = "Open...";
            ImageIndex = CMSImageList.Instance.OpenCase;
        }

        protected override void OnClick(EventArgs e)
        {
            new AccountsOpenAction().Execute(_infoDes);
        }
    }
}

using System;
using CMS.Business.DataDriven;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// The accounts explorer's command that opens a client's or matter's account, which the desktop
    /// offers in place of its own open and properties commands when an accounts explorer is there.
    /// The accounts explorer (the accounting client's window) is not part of this program, so it
    /// has no command: callers keep their own.
    /// </summary>
    public class AccountsExplorerMenuFactory
    {
        public static readonly AccountsExplorerMenuFactory Instance = new AccountsExplorerMenuFactory();

        public bool HasMenuCommand
        {
            get { return false; }
        }

        public CMSMenuCommand GetAccountMenuCommand(IDDInfoDescriptor infoDescriptor)
        {
            throw new NotSupportedException("No accounts explorer is installed.");
        }
    }
}

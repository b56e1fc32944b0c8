using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Ui.MenuCommands;
using CMS.Ui.Forms;

namespace CMS.Ui.Client.MenuItems
{
    /// <summary>
    /// Base class for menu commands that act on a client.
    /// </summary>
    public abstract class BaseClientMenuCommand : CMSMenuCommand
    {
        /// <summary>
        /// The client tree view.
        /// </summary>
        protected BaseTreeView clientTreeView = null;
        /// <summary>
        /// The client the command acts on.
        /// </summary>
        protected IClientInfoDescriptor clientInfoDes = null;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public BaseClientMenuCommand() : base() { }

        /// <summary>
        /// Constructor for the given client.
        /// </summary>
        /// <param name="clientInfoDes"></param>
        public BaseClientMenuCommand(IClientInfoDescriptor clientInfoDes)
            : base()
        {
            // Derived commands act on this descriptor; with the default constructor it stays null.
            this.clientInfoDes = clientInfoDes;
        }
    }
}

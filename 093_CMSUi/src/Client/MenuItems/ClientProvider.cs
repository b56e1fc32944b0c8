/*
 * Holds one client descriptor, passed in at construction and replaceable through Client, so menu
 * commands can receive it as an IClientProvider.
 */
using CMS.Business.DataDriven;

using CMS.Ui.Client.Util;

namespace CMS.Ui.Client.MenuItems
{
    public class ClientProvider : IClientProvider
    {
        private IClientInfoDescriptor _client = null;
        public IClientInfoDescriptor Client
        {
            get { return _client; }
            set { _client = value; }
        }

        public ClientProvider(IClientInfoDescriptor client)
        {
            _client = client;
        }
    }
}

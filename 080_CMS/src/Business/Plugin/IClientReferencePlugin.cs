/*
 * Plugin giving the next reference for a client, with a support flag.
 */
using CMS.Business.Client;

namespace CMS.Business.Plugin
{
    public interface IClientReferencePlugin : IPlugin
    {
        string NextReference(IClientInfo clientInfo);

        bool IsSupported
        {
            get;
        }
    }
}

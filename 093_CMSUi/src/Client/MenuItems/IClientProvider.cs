/*
 * Declares a client-creating factory and a holder exposing a settable client descriptor.
 */
using CMS.Business.Client;

namespace CMS.Ui.Client.MenuItems
{
	public interface IClientGuiFacory
	{
		bool CreateClient(IClientInfo clientInfo);
	}

	public interface IClientProvider
	{
		CMS.Business.DataDriven.IClientInfoDescriptor Client{get; set;}
	}
}

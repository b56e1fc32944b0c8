/*
 * Adds the client, case and document descriptors that an undertaking is tied to.
 */
using CMS.Business.DataDriven;

namespace CMS.Business.Undertaking.Shared
{
	public interface IUndertakingDescriptor : IDDInfoDescriptor
	{
		IClientInfoDescriptor Client { get; set; }

		ICaseInfoDescriptor Case { get; set; }

		IDocumentInfoDescriptor Document { get; set; }

	}
}

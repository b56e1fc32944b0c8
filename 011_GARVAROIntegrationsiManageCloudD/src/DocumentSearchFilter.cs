/*
 * Exposes the document search request's nested filters type under the domain namespace, adding
 * nothing.
 */
using GARVARO.Integrations.iManageCloud.ApiModel.ApiTypes;

namespace GARVARO.Integrations.iManageCloud.Domain
{
    public class DocumentSearchFilter : ApiDocumentSearchRequest.FiltersClass
    {
    }
}

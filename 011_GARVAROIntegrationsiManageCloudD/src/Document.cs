/*
 * Exposes the API document type under the domain namespace without adding any members.
 */
using GARVARO.Integrations.iManageCloud.ApiModel.ApiTypes;

namespace GARVARO.Integrations.iManageCloud.Domain
{
    public class Document : ApiDocument
    {
    }
}

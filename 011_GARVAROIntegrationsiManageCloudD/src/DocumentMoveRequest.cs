/*
 * Exposes the API document move request type under the domain namespace without adding members.
 */
using GARVARO.Integrations.iManageCloud.ApiModel.ApiTypes;

namespace GARVARO.Integrations.iManageCloud.Domain
{
    public class DocumentMoveRequest : ApiDocumentMoveRequest
    {
    }
}

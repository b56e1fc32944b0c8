/*
 * Exposes the API document activity type under the domain namespace without adding members.
 */
using GARVARO.Integrations.iManageCloud.ApiModel.ApiTypes;

namespace GARVARO.Integrations.iManageCloud.Domain
{
    public class DocumentActivity : ApiDocumentActivity
    {
    }
}

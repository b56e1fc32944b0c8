/*
 * Exposes the API folder type under the domain namespace without adding any members.
 */
using GARVARO.Integrations.iManageCloud.ApiModel.ApiTypes;

namespace GARVARO.Integrations.iManageCloud.Domain
{
    public class Folder : ApiFolder
    {
    }
}

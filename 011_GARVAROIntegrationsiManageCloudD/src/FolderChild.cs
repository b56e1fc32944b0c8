/*
 * Exposes the API folder child type under the domain namespace without adding members.
 */
using GARVARO.Integrations.iManageCloud.ApiModel.ApiTypes;

namespace GARVARO.Integrations.iManageCloud.Domain
{
    public class FolderChild : ApiFolderChild
    {
    }
}

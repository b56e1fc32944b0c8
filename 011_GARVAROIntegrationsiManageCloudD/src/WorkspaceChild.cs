/*
 * Exposes the API workspace child type under the domain namespace without adding members.
 */
using GARVARO.Integrations.iManageCloud.ApiModel.ApiTypes;

namespace GARVARO.Integrations.iManageCloud.Domain
{
    public class WorkspaceChild : ApiWorkspaceChild
    {
    }
}

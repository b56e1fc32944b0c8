/*
 * A workspace built from a name and a default security, which is "public" when the caller omits
 * it.
 */
using GARVARO.Integrations.iManageCloud.ApiModel.ApiTypes;

namespace GARVARO.Integrations.iManageCloud.Domain
{
    public class Workspace : ApiWorkspace
    {
        public Workspace(string name, string defaultSecurity = "public")
        {
            Name = name;
            DefaultSecurity = defaultSecurity;
        }
    }
}

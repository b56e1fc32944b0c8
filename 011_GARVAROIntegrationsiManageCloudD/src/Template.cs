/*
 * A serializable template built from a name and a default security, which is "public" when the
 * caller omits it.
 */
using System;
using GARVARO.Integrations.iManageCloud.ApiModel.ApiTypes;

namespace GARVARO.Integrations.iManageCloud.Domain
{
    [Serializable]
    public class Template : ApiTemplate
    {
        public Template(string name, string defaultSecurity = "public")
        {
            Name = name;
            DefaultSecurity = defaultSecurity;
        }
    }
}

/*
 * Exposes the API caption type under the domain namespace, marked serializable, with no added
 * members.
 */
using System;
using GARVARO.Integrations.iManageCloud.ApiModel.ApiTypes;

namespace GARVARO.Integrations.iManageCloud.Domain
{
    [Serializable]
    public class Caption : ApiCaption
    {
    }
}

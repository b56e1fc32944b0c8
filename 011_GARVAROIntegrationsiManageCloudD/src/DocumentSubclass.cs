/*
 * Exposes the API document subclass type under the domain namespace, marked serializable, with no
 * added members.
 */
using System;
using GARVARO.Integrations.iManageCloud.ApiModel.ApiTypes;

namespace GARVARO.Integrations.iManageCloud.Domain
{
    [Serializable]
    public class DocumentSubclass : ApiDocumentSubclass
    {
    }
}

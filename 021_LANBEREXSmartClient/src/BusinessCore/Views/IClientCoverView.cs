/*
 * Client summary view contract: it shows a client with its property values and gets lookup lists
 * of property values keyed by string.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public interface IClientCoverView
    {
        void UpdateData(FormattedClient client, IList<FormattedClientPropertyValue> clientPropertyValues);
        void UpdateLookUp(IDictionary<string, IList<PropertyValue>> clientPropertyValuesLookup);
    }
}

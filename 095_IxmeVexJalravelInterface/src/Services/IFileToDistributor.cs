/*
 * Registry of distributable item types; registration defaults context to Client and isMapped to
 * false, and GetRegisteredItems returns the items as a string-keyed dictionary.
 */
using System.Collections.Generic;
using IxmeVex.Jalravel.Interface.Constants;


namespace IxmeVex.Jalravel.Interface.Services
{
    public interface IFileToDistributor
    {
        void RegisterItemType(string displayName, string uniqueName, DistributionItemContext context = DistributionItemContext.Client, bool isMapped = false);

        IDictionary<string, DistributableTypeInfo> GetRegisteredItems();
    }
}

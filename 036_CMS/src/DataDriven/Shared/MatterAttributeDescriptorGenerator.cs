/*
 * Builds the attribute descriptor list for a matter from the case's own descriptors plus those of
 * its client. Where a name clashes, the case's entry wins.
 */
namespace CMS.DataDriven.Shared
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using CMS.Business.Case;
    using CMS.Business.Client;
    using CMS.Business.DataDriven;
    using CMS.Business.DataDriven.Case;

    public class MatterAttributeDescriptorGenerator
    {
        public MatterAttributeDescriptorGenerator()
        {
        }

        public List<IDataDrivenEntityDescriptorAttribute> GetMatterAttributes(IDataDrivenCaseInfo ddCaseInfo)
        { 
            var attributes = EntityUtil.GetDescriptorAttributes(ddCaseInfo);
            // The lookup is built before any client descriptors are added, so only the case's own
            // names are checked. Client descriptors that share a name with each other are all
            // added.
            var lookup = attributes.ToLookup(a => a.Name);

            var caseAttribute = EntityUtil.GetAttribute(KnownClientAttributeRoles.CASE_CLIENT_ATTRIBUTE, ddCaseInfo);
            // Takes the client from the case-client attribute when its value is an IClientInfo.
            // Otherwise it fetches the client by the case's ClientId through the session
            // singleton.
            var caseClientInfo = caseAttribute != null && caseAttribute.Value is IClientInfo ? caseAttribute.Value as IClientInfo : ClientMgmtSessionSingleton.Session.GetClientByID((ddCaseInfo as ICaseInfo).ClientId);
            var clientAttributeDescriptors = EntityUtil.GetDescriptorAttributes(caseClientInfo);

            foreach (var attributeDescriptor in clientAttributeDescriptors)
            {
                if (!lookup.Contains(attributeDescriptor.Name))
                {
                    attributes.Add(attributeDescriptor);
                }
            }

            return attributes;
        }
    }
}

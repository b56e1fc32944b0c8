using System;
using CMS.Business.Client;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Config;

namespace CMsDiscTribUiLibrary
{
    /// <summary>
    /// Helper class to return a matter for the Multi file Briefs. This is used as a
    /// matter to store briefs in. It is a singleton.
    /// </summary>
    class MultiMatterBriefHelper
    {
        /// <summary>
        /// Get or create the fixed client and matter for user briefs
        /// </summary>
        internal static ICaseInfoDescriptor GetOrCreateCase()
        {
            // The case is created with this value as both name and reference. The lookup below
            // uses an equal literal, so the two must stay the same.
            string UserBriefMatter = "Multi File Briefs";
            // The client is found by this reference, so changing it makes a new client be created
            // on the next call.
            string ClientReference = "UserBriefs"; 

            // Get user briefs client
            IClientInfoDescriptor bookletClient = ClientMgmtSession.Session.GetClientByReference(ClientReference);
    
            // Create client if it doesn't exist
            if (bookletClient == null)
            {
                // The new client is an organisation whose name is stored as a one-to-many
                // collection entry.
                IClientInfo clientInfo = ClientMgmtSession.Session.MakeClientInstance();

                // Create the name property value
                CMS.Business.DataDriven.OneToManyCollection clientCollection =
                    clientInfo["Client Name"].Value as
                    CMS.Business.DataDriven.OneToManyCollection ?? new CMS.Business.DataDriven.OneToManyCollection(CMS.Business.Util.InfoBase.INVALID_ID);

                CMS.Business.DataDriven.IDataDrivenInfo client = CMS.Business.DataDriven.EntityUtil.Instance.Session.MakeInstance
                       (CMS.Business.DataDriven.KnownDataDrivenEntities.ENTITY);
                client["Type"].Value = "Organisation";
                client["Preferred Name"].Value = "Matter Briefs";
                client["Organisation Name"].Value = "Matter Briefs";

                clientCollection.Add(client);

                clientInfo["Client Name"].Value = clientCollection;

                // Set the reference so we can find this one quickly next time
                clientInfo.Reference = ClientReference;

                // Create the new client
                IClientInfo newClientInfo;
                // The descriptor is built from the created instance, using the unique id parsed
                // from the instance that was submitted.
                ClientMgmtSession.Session.CreateClient(clientInfo, out newClientInfo);
                Guid clientUniqueId = CMS.Business.DataDriven.EntityUtil.ParseClientUniqueId(clientInfo);
                bookletClient = new ClientInfoDescriptor(newClientInfo, clientUniqueId);
            }

            // Default to Misc/Misc, but try to use a setting in the config to tweak the category
            string caseInstance = CMSConfigurationSettings.GetConfigString("cms.multi.brief.default.category.instance", "Misc/Misc");
            // The setting is split on a slash or a backslash. A value that does not give exactly two parts
            // falls back to Misc and Misc.
            string[] caseInstanceArray = caseInstance.Split('/', '\\');
            string caseCategory = "Misc";
            string caseModel = "Misc";
            if (caseInstanceArray.Length == 2)
            {
                caseCategory = caseInstanceArray[0];
                caseModel = caseInstanceArray[1];
            }

            // Now check if the matter exists for the user briefs
            string briefKey = "Multi File Briefs";
            // The case is looked up by reference only, whatever client it belongs to.
            ICaseInfoDescriptor briefCase = DDCaseMgmtSession.Session.GetCaseByReference(briefKey);
            
            // If it doesn't exist, create it
            if (briefCase == null)
            {
                // Get data driven model for requested category and instance
                CMS.Business.DataDriven.IDataDrivenModel model =
                    CMS.Business.DataDriven.DDMdlCache.Instance.GetModelByCategoryAndInstance(caseCategory, caseModel);
                 
                // Create the case
                ICaseInfo caseInfo = CMS.Business.DataDriven.EntityUtil.Instance.Session.MakeInstance
                     (model.ID) as ICaseInfo;

                caseInfo.Name = UserBriefMatter;
                caseInfo.Reference = UserBriefMatter;
                // A new case is always attached to the briefs client, found or created above.
                caseInfo.ClientId = bookletClient.ID;

                ICaseInfo newCaseInfo=null;
                DDCaseMgmtSession.Session.Create(caseInfo, out newCaseInfo);

                 briefCase  = new CaseInfoDescriptor(newCaseInfo as IDataDrivenCaseInfo);
            }

            return briefCase;
        }
    }
}

/*
 * Collects the phone numbers an SMS can be sent to. A search can start from a user, from a
 * data-driven record, or from a descriptor that is first resolved to a client, case, contact or
 * other record. Records are walked recursively through their linked attributes and one-to-many
 * rows, and a per-call list of visited IDs means each record is read once even when links loop.
 * Rows in contact-list or number collections give a recipient when their kind is Mobile, and every
 * visited record also adds the attributes named in configuration through AddAdditionaNumbers. Each
 * recipient carries the record it came from and the root the search started at.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CMS.Business.User;
using CMS.Business.DataDriven.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Case;
using CMS.Business.Util;
using CMS.Business;

namespace CMS.SMS.Shared
{
    public class SMSNumberExtracter
    {
        private const string SMSAttribute = "sms";

        /// <summary>
        /// Used only by the descriptor overload, to load a client by ID for case and client
        /// descriptors.
        /// </summary>
        IDataDrivenClientMgmtSession _clientSession = null;

        public SMSNumberExtracter(IDataDrivenClientMgmtSession clientSession)
        {
            _clientSession = clientSession;
        }

        /// <summary>
        /// A user yields one recipient, the work phone, with the user as both source and root; a
        /// null user gives an empty list rather than null.
        /// </summary>
        public List<SMSRecipient> ExtractPhoneNumbers(IUserInfo userInfo)
        {
            if (userInfo == null)
            {
                return new List<SMSRecipient>(0);
            }

            SMSRecipient recipient = new SMSRecipient(userInfo.WorkPhoneNumber, new UserInfoDescriptor(userInfo), new UserInfoDescriptor(userInfo));
            return new List<SMSRecipient>() { recipient };
        }

        /// <summary>
        /// Extract SMS Phone Numbers
        /// </summary>
        public List<SMSRecipient> ExtractPhoneNumbers(IDataDrivenInfo entity)
        {
            List<SMSRecipient> recipients = new List<SMSRecipient>();
            List<int> visited = new List<int>(); // given any info record we work with InfoId as unique row id
            // The entity is its own root, so every recipient found beneath it reports this record
            // as the starting point.
            ExtractFromIDataDrivenInfo(entity, recipients, visited, new DataDrivenInfoDescriptor(entity));
            return recipients;
        }

        /// <summary>
        /// Extract SMS Phone Numbers
        /// </summary>
        public List<SMSRecipient> ExtractPhoneNumbers(IDDInfoDescriptor info)
        {
            List<SMSRecipient> recipients = new List<SMSRecipient>();
            string clientModelsID = string.Empty;
            // The first client model in the cache supplies the model ID that marks client
            // descriptors below; if the cache has no client model the ID stays empty.
            foreach (IDataDrivenModel model in DDMdlCache.Instance.GetModels(true).Values)
            {
                if (model is IDataDrivenClientModel)
                {
                    clientModelsID = model.ID;
                    break;
                }
            }
            // One visited list is shared by all branches, so in the case branch a record already
            // reached from the client is not walked again from the case.
            List<int> visited = new List<int>();

            // Case descriptors are tested before any model ID comparison: the case's client is
            // walked first, then the case itself, both with the case descriptor as root.
            if (info is ICaseInfoDescriptor)
            {
                ICaseInfoDescriptor caseInfo = info as ICaseInfoDescriptor;

                IClientInfo client = _clientSession.GetClientByID(caseInfo.ClientId);

                if (client != null)
                {
                    ExtractFromIDataDrivenInfo(client, recipients, visited, info);
                }

                // The case is reloaded by its case ID and cast, and it is walked even when the
                // client lookup returned null.
                IDataDrivenCaseInfo dataDrivenCaseInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(caseInfo.ID) as IDataDrivenCaseInfo;
                ExtractFromIDataDrivenInfo(dataDrivenCaseInfo, recipients, visited, info);

            }
            else if (string.Compare(info.ModelId, clientModelsID, true) == 0) //Client
            {
                // Model IDs are compared ignoring case, so a descriptor whose model ID differs
                // from the client model only in letter case still takes this branch.
                IClientInfo client = _clientSession.GetClientByID(info.ID);

                if (client != null)
                {
                    ExtractFromIDataDrivenInfo(client, recipients, visited, info);
                }
            }
            else if (string.Compare(info.ModelId, KnownDataDrivenEntities.CONTACT, true) == 0) //contact
            {
                // Contacts and entities are looked up by their known model names and the
                // descriptor ID; any other entity or model descriptor falls to the generic branch,
                // which uses the descriptor's own model ID.
                IDataDrivenInfo contact = EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.CONTACT, info.ID);
                if (contact != null)
                {
                    ExtractFromIDataDrivenInfo(contact, recipients, visited, info);
                }
            }
            else if (string.Compare(info.ModelId, KnownDataDrivenEntities.ENTITY, true) == 0) //entity
            {
                IDataDrivenInfo entity = EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.ENTITY, info.ID);
                ExtractFromIDataDrivenInfo(entity, recipients, visited, info);
            }
            else if (info is IDataDrivenEntityInfoDescriptor || info is IDataDrivenModelInfoDescriptor) //generic entity
            {
                IDataDrivenInfo entity = EntityUtil.Instance.Session.FindByPrimaryKey(info.ModelId, info.ID);
                ExtractFromIDataDrivenInfo(entity, recipients, visited, info);
            }

            // A descriptor that matches no branch returns an empty list.
            return recipients;
        }

        /// <summary>
        /// Appends to the recipients and visited lists it is given rather than returning a result,
        /// so the same two lists must be passed through a whole walk.
        /// </summary>
        private void ExtractFromIDataDrivenInfo(IDataDrivenInfo ddInfo, List<SMSRecipient> recipients, List<int> visited, IDDInfoDescriptor rootInfo)
        {
            // An ID is added before its attributes are walked, so this check skips records that
            // are finished or still being walked, and records that link back to each other end.
            if (visited.Contains(ddInfo.ID))
            {
                return;
            }
            visited.Add(ddInfo.ID);

            foreach (IDataDrivenAttribute att in ddInfo.Attributes)
            {
                // The roles of the attribute's model decide below whether a one-to-many collection
                // holds phone numbers or only further linked records.
                string[] roles = EntityUtil.GetRoles(att.Model);

                //for full uploads, check to see if the telephone details are listed inline on the
                //client or correspondent records or whether they are listed on a join model page
               
                if(
                   att.Value is IDataDrivenInfo)
                {
                    // A single linked record is walked with the same root, so numbers found there
                    // still report the original starting point.
                    ExtractFromIDataDrivenInfo(att.Value as IDataDrivenInfo, recipients, visited, rootInfo);
                }
                else if (att.Value is OneToManyCollection)
                {
                    // Only collections whose model has one of these two roles are read as numbers;
                    // their rows are neither walked further nor marked visited.
                    if (roles.Contains("oe.ent.contacts.list") || roles.Contains("numbers")) 
                    {
                        
                        foreach (IDataDrivenOneToManyInfo oneToMany in att.Value as OneToManyCollection)
                        {
                            //attribute name is Kind for old numbers and join rows are 'Number Type'
                            string kind = oneToMany["Kind"]?.Value as string ?? oneToMany["Number Type"]?.Value as string;

                            // The as casts bind tighter than ??, so a row whose Kind is missing or
                            // not a string falls back to Number Type. The match on Mobile ignores
                            // case, so MOBILE or mobile also qualify.
                            if (string.Compare(kind, "Mobile", true) == 0)
                            {
                                // The row's Number is added with the row as its source; no
                                // duplicate check is made, so one number can appear more than
                                // once.
                                recipients.Add(new SMSRecipient(oneToMany["Number"].Value as string, new DataDrivenInfoDescriptor(ddInfo), rootInfo));
                            }
                        }
                    }
                    else
                    { 
                        //look at other linked rows, just for good measure.
                        foreach (IDataDrivenOneToManyInfo oneToMany in att.Value as OneToManyCollection)
                        {
                            // Each row is walked as a record of its own, so its ID goes into
                            // visited and its own collections are searched.
                            ExtractFromIDataDrivenInfo(oneToMany, recipients, visited, rootInfo);
                        }
                    }

                }
               
            }

            // add all the additional numbers, if any
            AddAdditionaNumbers(recipients, ddInfo);
        }
       

        /// <summary>
        /// Reads a semicolon-separated list of names from cms.sms.numbers.attributes, defaulting to
        /// MobileNumber, and adds the non-empty string value of each matching attribute on the
        /// record. For example, the setting MobileNumber;;HomeMobile gives two names, because the
        /// empty middle entry is skipped. Recipients added here carry a null root.
        /// </summary>
        public List<SMSRecipient> AddAdditionaNumbers(List<SMSRecipient> existingRecipients, IDataDrivenInfo docInfo = null)
        {
            List<SMSRecipient> recipients = new List<SMSRecipient>();

            
            // add numbers as per config settings
             List<string> attributes = null;
            
            attributes = CMS.Config.CMSConfigurationSettings.GetConfigString("cms.sms.numbers.attributes", "MobileNumber")?.Split(';')?.ToList();
            if (attributes != null && attributes.Count > 0)
            {
                foreach (string attributeName in attributes)
                {
                    if (!string.IsNullOrEmpty(attributeName))
                    {
                        // Each name is looked up with GetAttributeByRole; a name with no matching
                        // attribute adds nothing.
                        IDataDrivenAttribute att = EntityUtil.GetAttributeByRole(attributeName, docInfo);
                        if (att != null)
                        {
                            CMSLogger.Logger.Debug($"Added additional receipient for id {docInfo.ID} - {attributeName} - {att.Value}");
                            // Non-string and empty values are skipped here, though they have
                            // already been written to the debug log above.
                            if (att.Value is string && !string.IsNullOrEmpty(att.Value as string))
                                recipients.Add(new SMSRecipient(att.Value as string, new DataDrivenInfoDescriptor(docInfo), null));
                        }
                    }
                }

                // When a list is passed in, the new recipients are appended and that same list is
                // returned; when null is passed, the new list is returned instead; if the setting
                // reads as null, the input is returned untouched.
                if (existingRecipients != null)
                    existingRecipients.AddRange(recipients);
                else 
                    existingRecipients = recipients;

            }
            return existingRecipients;

        }

    }
}

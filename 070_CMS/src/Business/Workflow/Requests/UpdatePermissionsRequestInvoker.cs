/*
 * Applies a workflow request that sets one security entity's entry to granted or not granted in
 * the ACL of a matter or a client. Invoke maps the source object's ID to a matter or client ID,
 * loads and translates that entity, and passes it to the helper for its type. Each helper creates
 * an ACL when the entity has no ACL guid, or edits the stored one, and refuses to save when no
 * entry grants anything. Otherwise it saves the ACL, copies the returned guid onto the entity and
 * saves the entity. Every service is looked up through the static Module.WorkItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Workflow.Activities;
using Common.Logging;
using IxmeVex.Jalravel.Interface.Services;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class UpdatePermissionsRequestInvoker : IActivityRequestInvoker
    {
        /// <summary>
        /// One logger for the class, used to report ACL saves refused by ValidPermissions.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(UpdatePermissionsRequestInvoker));

        /// <summary>
        /// Invokes the request.
        /// </summary>
        /// <param name="requestInfo">The request info.</param>
        /// <returns></returns>
        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            // The as cast yields null when Data is not a PermissionsRequestData, and the later
            // reads of message then throw NullReferenceException; SecurityGuid is read with
            // .Value, so it must also be set.
            var message = requestInfo.Data as PermissionsRequestData;

            // An ICaseInfoDescriptor source is handled as a matter; every other source object is
            // handled as a client.
            if (requestInfo.SourceObject is ICaseInfoDescriptor)
            {
                Matter matter = null;
                // The source object's ID is translated to a matter ID and read with .Value without
                // a check, so the mapping must exist; the aggregate is then translated to the
                // domain Matter that the helpers edit.
                var matterID = IntegrationService.GetEvlaLinID("Matter", requestInfo.SourceObject.ID);
                var matterAggregate = BusinessCoreService.GetMatterByID(matterID.Value);
                matter = EntityTranslatorService.Translate<Matter>(matterAggregate);
                UpdateMatterPermission(matter,message.SecurityEntity.SecurityGuid.Value, message.AddOrRemove);
            }
            else
            {
                LANBEREX.Infrastructure.Domain.Client client = null;
                // Same path as the matter branch, but mapped, loaded and translated as a client.
                var clientID = IntegrationService.GetEvlaLinID("Client", requestInfo.SourceObject.ID);
                var clientAggregate = BusinessCoreService.GetClient(clientID.Value);
                client = EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Client>(clientAggregate);
                UpdateClientPermission(client, message.SecurityEntity.SecurityGuid.Value, message.AddOrRemove);
            }
            // The helper's bool result is not passed on: true is returned whenever neither branch
            // throws, including when the ACL was not saved.
            return true;
        }

        /// <summary>
        /// Routes on the nullable ACL guid: null means the client has no ACL yet, so one is
        /// created; otherwise the stored ACL is loaded and edited.
        /// </summary>
        private bool UpdateClientPermission(LANBEREX.Infrastructure.Domain.Client client, Guid securityEntity, TypeOfAction action)
        {
            if (client.ACLGuid == null)
            {
                return CreateClientACl(client, securityEntity, action);
            }
            return UpdateClientAcl(client, securityEntity, action);
        }

        /// <summary>
        /// Same routing as UpdateClientPermission, applied to a matter's ACL guid.
        /// </summary>
        private bool UpdateMatterPermission(Matter matter, Guid securityEntity, TypeOfAction action)
        {
            if (matter.ACLGuid == null)
            {
                return CreateMatterAcl(matter, securityEntity, action);
            }
            return UpdateMatterAcl(matter, securityEntity, action);
        }

        /// <summary>
        /// Builds a first ACL for a client holding a single entry for the security entity, saves it
        /// when valid, then links the client to the saved ACL and saves the client.
        /// </summary>
        private bool CreateClientACl(LANBEREX.Infrastructure.Domain.Client client, Guid securityEntity, TypeOfAction action)
        {
            // Two ACL objects are built with the same empty guid and a name like "Client 42":
            // client.ACL is sent as the aggregate's header, while real collects the entry list
            // that is validated and sent as Entries.
            client.ACL = new ResourceACL
            {
                ACLGuid = Guid.Empty,
                ResourceName = $"Client {client.ClientID}"
            };

            var real = new ResourceACL
            {
                ACLGuid = Guid.Empty,
                ResourceName = $"Client {client.ClientID}"
            };

            // The entry's Granted comes from SetGranted, and Permissions is the fixed value 3, the
            // same value every helper writes.
            real.ResourceACLEntries.Add(new ResourceACLEntry
            {
                ACLGuid = client.ACL.ACLGuid,
                Granted = SetGranted(action),
                SecurityGuid = securityEntity,
                Permissions = 3,
                ResourceACL = client.ACL
            });

            var resourceACLAggregates = new List<ResourceACLAggregate>();
            resourceACLAggregates.Add(new ResourceACLAggregate
            {
                Entries = real.ResourceACLEntries,
                ResourceACL = client.ACL
            });

            // Validation runs before any save. With one entry, a non-Add action gives Granted
            // false, so Any finds nothing, the error is logged and false is returned with nothing
            // saved.
            if (!ValidPermissions(real))
            {
                Log.Error("Cannot lock everyone out of a matter. Cannot save Permissions");
                return false;
            }
            // The ACL is saved before the client because the client update carries the guid this
            // save returns; only the first returned aggregate is read.
            ResourceACLAggregate[] resourceACLAgs = ProfileService.SaveResourceACL(resourceACLAggregates.ToArray(), null);
            client.ACL = resourceACLAgs.First().ResourceACL;

            client.ACLGuid = resourceACLAgs.First().ResourceACL.ACLGuid;
            // The update repeats the client's current settings alongside the new ACLGuid. LabelIDs
            // is turned from a comma list into longs: "3,7" becomes [3, 7], null or whitespace
            // becomes null, and an empty piece, as in "3,,7", or a non-numeric piece makes
            // long.Parse throw FormatException.
            BusinessCoreService.SaveClientUpdate(new ClientUpdateSimpleAggregate()
            {
                ClientID = client.ClientID,
                DebtorPlanID = client.DebtorPlanID,
                RateSetID = client.RateSetID,
                BillingRateSetID = client.BillingRateSetID,
                DefaultPaymentTerm = client.DefaultPaymentTerm,
                CostCentreID = client.CostCentreID,
                InvoiceTemplateID = client.InvoiceTemplateID,
                LabelIDs = (client.LabelIDs == null || (string.IsNullOrWhiteSpace(client.LabelIDs))) ? null : client.LabelIDs.Split(',').Select(lb => long.Parse(lb)).ToArray(),
                ACLGuid = client.ACLGuid

            });
            return true;
        }

        /// <summary>
        /// Loads the client's stored ACL by its guid, adds or updates the entry for the security
        /// entity, and saves ACL and client in the same order as CreateClientACl.
        /// </summary>
        private bool UpdateClientAcl(LANBEREX.Infrastructure.Domain.Client client, Guid securityEntity, TypeOfAction action)
        {
            // The cast exposes ACLGuid through IAccessControlledResource; UpdateClientPermission
            // sends only clients with a non-null guid here, so .Value has a value.
            var aclEntity = (IAccessControlledResource)client;
            ResourceACL acl = EntityTranslatorService.Translate<ResourceACL>(ProfileService.GetResourceACL(aclEntity.ACLGuid.Value));

            // Only the first entry matching the security guid is found; if duplicates exist, later
            // ones keep their old values.
            var actualEntry =
                acl.ResourceACLEntries.FirstOrDefault(a => a.SecurityGuid == securityEntity);

            // A new entry is appended when the entity has none; an existing entry has Granted and
            // Permissions overwritten, so Add followed by another action on the same entity flips
            // Granted from true to false.
            if (actualEntry == null)
            {
                acl.ResourceACLEntries.Add(new ResourceACLEntry
                {
                    ACLGuid = acl.ACLGuid,
                    Granted = SetGranted(action),
                    SecurityGuid = securityEntity,
                    Permissions = 3,
                    ResourceACL = acl
                });
            }
            else
            {
                actualEntry.Granted = SetGranted(action);
                actualEntry.Permissions = 3;
            }

            var resourceACLAggregates = new List<ResourceACLAggregate>();
            resourceACLAggregates.Add(new ResourceACLAggregate
            {
                Entries = acl.ResourceACLEntries,
                ResourceACL = acl
            });

            // The whole list is checked, not just the changed entry: turning off the only granting
            // entry, e.g. an ACL whose sole granted entry is this entity's, fails validation and
            // nothing is saved.
            if (!ValidPermissions(acl))
            {
                Log.Error("Cannot lock everyone out of a matter. Cannot save Permissions");
                return false;
            }
            // The saved ACL replaces client.ACL, and its guid is written back before
            // SaveClientUpdate.
            ResourceACLAggregate[] resourceACLAgs = ProfileService.SaveResourceACL(resourceACLAggregates.ToArray(), null);
            client.ACL = resourceACLAgs.First().ResourceACL;

            client.ACLGuid = resourceACLAgs.First().ResourceACL.ACLGuid;
            // Same client update as in CreateClientACl, including the LabelIDs parsing.
            BusinessCoreService.SaveClientUpdate(new ClientUpdateSimpleAggregate()
            {
                ClientID = client.ClientID,
                DebtorPlanID = client.DebtorPlanID,
                RateSetID = client.RateSetID,
                BillingRateSetID = client.BillingRateSetID,
                DefaultPaymentTerm = client.DefaultPaymentTerm,
                CostCentreID = client.CostCentreID,
                InvoiceTemplateID = client.InvoiceTemplateID,
                LabelIDs = (client.LabelIDs == null || (string.IsNullOrWhiteSpace(client.LabelIDs))) ? null : client.LabelIDs.Split(',').Select(lb => long.Parse(lb)).ToArray(),
                ACLGuid = client.ACLGuid
            });

            return true;
        }

        /// <summary>
        /// Matter counterpart of CreateClientACl: the same two-object ACL build, entry, validation
        /// and save order, with the ACL named like "Matter 42".
        /// </summary>
        private bool CreateMatterAcl(Matter matter, Guid securityEntity, TypeOfAction action)
        {
            matter.ACL = new ResourceACL
            {
                ACLGuid = Guid.Empty,
                ResourceName = $"Matter {matter.MatterID}"
            };

            var real = new ResourceACL
            {
                ACLGuid = Guid.Empty,
                ResourceName = $"Matter {matter.MatterID}"
            };

            real.ResourceACLEntries.Add(new ResourceACLEntry
            {
                ACLGuid = matter.ACL.ACLGuid,
                Granted = SetGranted(action),
                SecurityGuid = securityEntity,
                Permissions = 3,
                ResourceACL = matter.ACL
            });

            var resourceACLAggregates = new List<ResourceACLAggregate>();
            resourceACLAggregates.Add(new ResourceACLAggregate
            {
                Entries = real.ResourceACLEntries,
                ResourceACL = matter.ACL
            });

            // As for clients, a single entry with Granted false fails validation and nothing is
            // saved.
            if (!ValidPermissions(real))
            {
                Log.Error("Cannot lock everyone out of a matter. Cannot save Permissions");
                return false;
            }
            ResourceACLAggregate[] resourceACLAgs = ProfileService.SaveResourceACL(resourceACLAggregates.ToArray(), null);
            matter.ACL = resourceACLAgs.First().ResourceACL;

            matter.ACLGuid = resourceACLAgs.First().ResourceACL.ACLGuid;
            // The whole translated Matter, now carrying the new ACL and ACLGuid, is sent back in
            // the update aggregate.
            BusinessCoreService.SaveMatter(new LANBEREX.BusinessCore.Interface.DataTypes.MatterUpdateAggregate()
            {
                Matter = matter
            });
            return false;
        }

        /// <summary>
        /// Matter counterpart of UpdateClientAcl: load the ACL by the matter's guid, add or
        /// overwrite the entity's entry, validate, save the ACL, then save the matter.
        /// </summary>
        private bool UpdateMatterAcl(Matter matter, Guid securityEntity, TypeOfAction action)
        {
            // The conversion to IAccessControlledResource gives access to ACLGuid; only matters
            // with a non-null guid reach this method.
            LANBEREX.Infrastructure.Domain.IAccessControlledResource aclEntity = matter;
            ResourceACL acl = EntityTranslatorService.Translate<ResourceACL>(ProfileService.GetResourceACL(aclEntity.ACLGuid.Value));

            var actualEntry =
                acl.ResourceACLEntries.FirstOrDefault(a => a.SecurityGuid == securityEntity);

            if (actualEntry == null)
            {
                acl.ResourceACLEntries.Add(new ResourceACLEntry
                {
                    ACLGuid = acl.ACLGuid,
                    Granted = SetGranted(action),
                    SecurityGuid = securityEntity,
                    Permissions = 3,
                    ResourceACL = acl
                });
            }
            else
            {
                actualEntry.Granted = SetGranted(action);
                actualEntry.Permissions = 3;
            }

            var resourceACLAggregates = new List<ResourceACLAggregate>();
            resourceACLAggregates.Add(new ResourceACLAggregate
            {
                Entries = acl.ResourceACLEntries,
                ResourceACL = acl
            });

            // Refuses the save when no entry grants a non-zero permission.
            if (!ValidPermissions(acl))
            {
                Log.Error("Cannot lock everyone out of a matter. Cannot save Permissions");
                return false;
            }
            ResourceACLAggregate[] resourceACLAgs = ProfileService.SaveResourceACL(resourceACLAggregates.ToArray(), null);
            matter.ACL = resourceACLAgs.First().ResourceACL;

            matter.ACLGuid = resourceACLAgs.First().ResourceACL.ACLGuid;
            // The matter is saved after the ACL so the update carries the returned guid.
            BusinessCoreService.SaveMatter(new LANBEREX.BusinessCore.Interface.DataTypes.MatterUpdateAggregate()
            {
                Matter = matter
            });

            return true;
        }

        /// <summary>
        /// True when at least one entry has non-zero Permissions and Granted true; an empty entry
        /// list gives false. Entries loaded from the store may carry other values, but entries
        /// written here always carry 3, so for them the test depends on Granted alone.
        /// </summary>
        private bool ValidPermissions(LANBEREX.Infrastructure.Domain.ResourceACL acl)
        {
            return (acl.ResourceACLEntries.Any(en => en.Permissions != 0 && en.Granted == true));
        }

        /// <summary>
        /// Maps TypeOfAction.Add to true; every other value maps to false.
        /// </summary>
        private bool SetGranted(TypeOfAction action)
        {
            if (action == TypeOfAction.Add)
            {
                return true;
            }
            return false;
        }

        #region Dependency Service Resolutions

        /// <summary>
        /// Gets the entity translator service.
        /// </summary>
        /// <value>The entity translator service.</value>
        private IEntityTranslatorService EntityTranslatorService
        {
            get
            {
                // Each of these properties looks the service up again on every access from the
                // static Module.WorkItem, which Module's constructor sets.
                return Module.WorkItem.Services.Get<IEntityTranslatorService>();
            }
        }

        /// <summary>
        /// Gets the profile service.
        /// </summary>
        /// <value>The profile service.</value>
        private IProfileService ProfileService
        {
            get
            {
                return Module.WorkItem.Services.Get<IProfileService>();
            }
        }

        /// <summary>
        /// Gets the integration service.
        /// </summary>
        /// <value>The integration service.</value>
        private IIntegrationService IntegrationService
        {
            get
            {
                return Module.WorkItem.Services.Get<IIntegrationService>();
            }
        }

        /// <summary>
        /// Gets the business core service.
        /// </summary>
        /// <value>The business core service.</value>
        private IBusinessCoreService BusinessCoreService
        {
            get
            {
                return Module.WorkItem.Services.Get<IBusinessCoreService>();
            }
        }

        /// <summary>
        /// Gets the workflow session.
        /// </summary>
        /// <value>The workflow session.</value>
        protected WorkflowFeatureSession WorkflowFeatureSessionInstance
        {
            get
            {
                // Resolves the session by type and the name "WorkflowFeatureSession"; the as cast
                // yields null if the resolved object is another type.
                return SessionResolver.Resolve(typeof(WorkflowFeatureSession), "WorkflowFeatureSession") as WorkflowFeatureSession;
            }
        }

        #endregion
    }
}

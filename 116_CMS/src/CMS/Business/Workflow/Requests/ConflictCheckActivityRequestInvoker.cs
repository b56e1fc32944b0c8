/*
 * Runs a conflict check on the party behind a workflow instance's source object. It finds the
 * party's entity through a case's client, a client, or an aggregate-model record. The party name
 * is the entity's Preferred Name attribute, with a fallback. When no entity is found, false is
 * returned; otherwise the conflict check's own result is returned.
 */
using System;

using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.Forms.Entity;
using CMS.Ui.Util;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class ConflictCheckActivityRequestInvoker : IActivityRequestInvoker
    {
        public ConflictCheckActivityRequestInvoker()
        {
        }

        #region IActivityRequestInvoker Members

        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            try
            {
                // A failed ping is logged and ends the request with false.
                BusinessAdapter.Instance.Workflow.Ping();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }

            WorkflowInstanceInfo instance = BusinessAdapter.Instance.Workflow.GetInstance(requestInfo.WorkflowInstanceId);

            // A missing instance or source object returns false before any lookup is made.
            if ((instance == null) || (instance.SourceObject == null))
                return false;

            ConflictCheckActivityRequestInfo request = requestInfo as ConflictCheckActivityRequestInfo;
			string partyName = instance.SourceObject.Name;
            IDataDrivenInfo entity = null;

			IClientInfoDescriptor clientDescriptor = instance.SourceObject as IClientInfoDescriptor;
			if (instance.SourceObject is ICaseInfoDescriptor)
			{
				// For a case source, the client is found through the case's ClientId, and that
				// client's entity is loaded.
				clientDescriptor = Client.ClientMgmtSession.Session.GetClientDescriptor((instance.SourceObject as ICaseInfoDescriptor).ClientId);
				entity = EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.ENTITY, clientDescriptor.EntityId);
				// The Preferred Name attribute is used when present, and the client descriptor's
				// name is the fallback.
				partyName = EntityUtil.GetAttributeValue<string>("Preferred Name", entity, clientDescriptor.Name);
			}
			else if (instance.SourceObject is IClientInfoDescriptor)
			{
				entity = EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.ENTITY, clientDescriptor.EntityId);
				partyName = EntityUtil.GetAttributeValue<string>("Preferred Name", entity, clientDescriptor.Name);
			}
			else if (EntityUtil.IsAggregateModel(instance.SourceObject.ModelId, true))
			{
				// Any other source counts only if its model is aggregate. The record is loaded by
				// model and ID, and its aggregated entity is used.
				IDataDrivenInfo info = EntityUtil.Instance.Session.FindByPrimaryKey(instance.SourceObject.ModelId, instance.SourceObject.ID);
				if (info != null)
				{
					entity = EntityUtil.GetAggregatedEntity(info);
					if (entity != null)
					    partyName = EntityUtil.GetAttributeValue<string>("Preferred Name", entity, entity.Name);
				}
			}

			// This covers every source that gave no entity, including a source of any other kind.
			if (entity == null)
                return false;

            // The request's Data is passed as a string. Data that is not a string gives null.
            return EntityConflictCheckUtil.RunConflictCheck(entity, partyName, string.Empty, request.Data as string, false);
        }

        #endregion
    }
}

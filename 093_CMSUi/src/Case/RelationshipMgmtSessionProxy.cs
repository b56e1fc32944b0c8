/*
 * Client-side wrapper for parent/child case relationships that sends changes to an underlying
 * session and answers reads from the shared RelationCache. The constructor loads every
 * parent-child relationship into that cache and subscribes to RELATION notifications. Local adds
 * and deletes update the cache only after the session reports success, while OnEvent applies
 * relationship changes announced elsewhere.
 */
using CMS.Business.Case;
using CMS.Business.Notification;
using CMS.Ui.Util;
using System.Collections;
using CMS.Cache;
using CMS.Ui.Notification;
using CMS.Business.Util;

namespace CMS.Ui.Case
{
    using DataDriven = CMS.Business.DataDriven;

    public class RelationshipMgmtSessionProxy : IRelationshipMgmtSession, INotificationSink
    {
        private IRelationshipMgmtSession aggregateSession = null;

        public RelationshipMgmtSessionProxy(IRelationshipMgmtSession session)
        {
            aggregateSession = session;
            // The cache is seeded before registering, so events handled later apply to a complete
            // relationship table.
            RelationCache.Instance.ParentChildRelations = GetAllParentChildRelationships();
            int registrationId = BusinessAdapter.Instance.Notification.Register(this,
                                                                                NotificationClass.RELATION.ToString(),
                                                                                NotificationType.ALL);
        }

        public Hashtable GetAllParentChildRelationships()
        {
            return aggregateSession.GetAllParentChildRelationships();
        }

        public bool AddParentChildRelationship(int parentId, CaseInfo childCase)
        {
            if (parentId == InfoBase.INVALID_ID || childCase == null)
                throw new System.ArgumentException("parentId or childCase cannot be invalid");

            // The cache changes only when the session returns true, so a rejected add leaves it as
            // it was.
            bool retVal = aggregateSession.AddParentChildRelationship(parentId, childCase);
            if (retVal == true)
                RelationCache.Instance.AddParentRelationship(parentId, childCase.ID);
            return retVal;
        }

        public bool DeleteParentRelationship(int childCaseId)
        {
            bool retVal = aggregateSession.DeleteParentRelationship(childCaseId);
            // As with adds, the cached parent link is dropped only after the session confirms the
            // delete.
            if (retVal == true)
                RelationCache.Instance.RemoveParentRelationship(childCaseId);
            return retVal;
        }
        /// <summary>
        /// Reads go to RelationCache only, never to the session, so they reflect the seeded table
        /// plus changes applied since.
        /// </summary>
        public int GetChildCount(int parentCaseId)
        {
            if (parentCaseId == InfoBase.INVALID_ID)
                throw new System.ArgumentException("parentCaseId cannot be invalid");

            return RelationCache.Instance.GetChildCount(parentCaseId);
        }

        public ArrayList GetChildIds(int parentId)
        {
            if (parentId == -1)
                throw new System.ArgumentException("parentId cannot be invalid");

            return RelationCache.Instance.GetChildIds(parentId);
        }

        public int GetParentId(int childCaseId)
        {
            if (childCaseId == InfoBase.INVALID_ID)
                throw new System.ArgumentException("childCaseId cannot be invalid");

            return RelationCache.Instance.GetParentId(childCaseId);
        }

        public int GetParentId(DataDriven.ICaseInfoDescriptor childCaseDes)
        {
            if (childCaseDes == null)
                throw new System.ArgumentException("childCaseDes cannot be null");
            return RelationCache.Instance.GetParentId(childCaseDes.ID);
        }

        /// <summary>
        /// Ignores null events, other classes, and events whose object is not a case descriptor.
        /// The event carries only the child descriptor, so on CREATE the parent ID is looked up
        /// from the session. The child is then announced as a CASE UPDATE so case listeners see the
        /// change. DELETE drops the child's parent link, and UPDATE or any other type changes
        /// nothing.
        /// </summary>
        public void OnEvent(ObjectEventArgs relationEvent)
        {
            if (relationEvent == null || NotificationHelper.IsNotEqual(relationEvent.EventClass, NotificationClass.RELATION))
                return;
            DataDriven.ICaseInfoDescriptor caseDes = relationEvent.EventObject as DataDriven.ICaseInfoDescriptor;
            if (caseDes == null)
                return;
            switch (relationEvent.EventType)
            {
                case NotificationType.CREATE:
                    {
                        int parentId = aggregateSession.GetParentId(caseDes.ID);
                        RelationCache.Instance.AddParentRelationship(parentId, caseDes.ID);

                        EventSinkResponse.Instance.Respond(
                            new LocalObjectEventArgs(NotificationClass.CASE,
                                                     NotificationType.UPDATE, caseDes));
                        break;
                    }
                case NotificationType.DELETE:
                    {
                        RelationCache.Instance.RemoveParentRelationship(caseDes.ID);
                        break;
                    }
                case NotificationType.UPDATE:
                default:
                    break;
            }
        }
    }
}

/*
 * Serves parent/child case relationships from RelationCache and keeps the database, the cache and
 * change notifications in step when links are added or removed. Reads go straight to the cache
 * after rejecting InfoBase.INVALID_ID. Writes go to DataDrivenCasePersistenceSession first, then
 * update the cache, then fire a case notification. A failure inside the try blocks is logged and
 * rethrown as a CMSException carrying only a message, while argument checks throw before the try
 * and reach the caller unchanged.
 */
using System;
using CMS.Business;
using CMS.Business.Util;
using CMS.Business.Exceptions;
using System.Collections;
using CMS.Cache;
using CMS.Business.Case;
using CMS.Business.DataDriven.Persistence;
using CMS.Business.Notification;

namespace CMS.Business.DataDriven
{
	public class RelationshipMgmtSession : AMgmtSession, IRelationshipMgmtSession
	{
		public RelationshipMgmtSession()
		{
		}

		#region AMgmtSession implementation

		public override string Name
		{
			get { return "RelationshipMgmtSession"; }
		}

		public override bool ComponentStartupPhase1()
		{
			// Populate the cache
			DataDrivenCasePersistenceSession.Instance.GetAllParentChildRelationships();
			// The loaded table is discarded; this phase reports true unless the load throws.
			return true;
		}

		public override bool ComponentStartupPhase2() { return true; }

		#endregion

		#region IRelationshipMgmtSession implementation

		/// <summary>
		/// Gets all of the parent/child relationships
		/// </summary>
		/// <returns>
		/// Hashtable:
		///    Key: {childId}
		///    Value: {parentId}
		/// </returns>
		/// <exception cref="CMS.Business.Exceptions.CMSException">Failed to GetAllParentChildRelationships</exception>
		public Hashtable GetAllParentChildRelationships()
		{
			try
			{
				// Returns the table exposed by RelationCache.ParentChildRelations, keyed by child
				// id with the parent id as the value.
				return RelationCache.Instance.ParentChildRelations;					
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException("Failed to GetAllParentChildRelationships");
			}
		}

		/// <summary>
		/// Returns the count of the children of a case
		/// </summary>
		/// <param name="caseId">Case whose children are to bre counted</param>
		/// <returns>Number of children</returns>
		public int GetChildCount(int caseId)
		{
			if (caseId == InfoBase.INVALID_ID)
			{
				throw new ArgumentException("caseId cannot be invalid");				
			}

			try
			{
				return RelationCache.Instance.GetChildCount(caseId);					
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException("Failed to GetChildCount");
			}

		}
		/// <summary>
		/// Get The Ids of the child cases of a parent
		/// </summary>
		/// <param name="parentId">ParentCase whose Ids are to bre Retrieved</param>
		/// <returns>array of child case ids</returns>
		public ArrayList GetChildIds(int parentId)
		{
			if (parentId == InfoBase.INVALID_ID)
			{
				throw new ArgumentException("parentId cannot be invalid");				
			}

			try
			{
				return RelationCache.Instance.GetChildIds(parentId);					
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException("Failed to GetChildIds");
			}
		}

		/// <summary>
		/// Gets the parent of a specified child
		/// </summary>
		/// <param name="childCaseId">Case whose parent is to be found</param>
		/// <returns>{parentId}</returns>
		/// <exception cref="System.ArgumentException">childCaseId cannot be null</exception>
		/// <exception cref="CMS.Business.Exceptions.CMSException">Failed to GetParentId</exception>
		public int GetParentId(int childCaseId)
		{
			if (childCaseId == InfoBase.INVALID_ID)
			{
				throw new ArgumentException("childCaseId cannot be null");				
			}

			try
			{
				return RelationCache.Instance.GetParentId(childCaseId);					
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException("Failed to GetParentId");
			}
		}

		public bool AddParentChildRelationship(int parentId, CaseInfo child)
		{
			// A null child or an invalid parent id is rejected outside the try, so the caller
			// receives the ArgumentNullException itself.
			if (parentId == InfoBase.INVALID_ID || child == null)
			{
				throw new ArgumentNullException("Parent or Child caseInfo cannot be null");
			}

			try
			{
				// The database is written first. If it reports false, the CMSException thrown here
				// is caught below and replaced by the generic "Failed to
				// AddParentChildRelationship", and neither the cache nor listeners are touched.
				if (!DataDrivenCasePersistenceSession.Instance.AddRelationship(parentId, child.ID))
				{
					throw new CMSException("Failed to add relationship in database");
				}

				RelationCache.Instance.AddParentRelationship(parentId, child.ID);
                // Listeners get an UPDATE on the child case, not on the parent.
                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, child, -1));
				CMSLogger.Logger.Info(String.Format("Created parent/child relationship for {0}/{1}", parentId, child.ID));
				return true;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException("Failed to AddParentChildRelationship");
			}
		}

		public bool DeleteParentRelationship(int childCaseId)
		{
			if (childCaseId == InfoBase.INVALID_ID)
			{
				throw new ArgumentNullException("Case cannot be invalid");
			}

			try
			{
				// The descriptor is fetched before anything is deleted, so an unknown case fails
				// without changing the database. The same descriptor becomes the payload of the
				// DELETE notification fired afterwards.
				ICaseInfoDescriptor caseInfoDes = DDCaseMgmtSession.Session.GetCaseDescriptorById(childCaseId);
				if (caseInfoDes == null)
				{
					string msg = String.Format("Failed to lookup case {0}", childCaseId);
					CMSLogger.Logger.Error(msg);
					throw new CMSException(msg);
				}

				if (!DataDrivenCasePersistenceSession.Instance.DeleteParentRelationship(childCaseId))
				{
					throw new CMSException("Failed to delete relationship in database");
				}

				// The cache is cleared only after the database reports success.
				RelationCache.Instance.RemoveParentRelationship(childCaseId);
                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.CASE, NotificationType.DELETE, caseInfoDes, -1));

				return true;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException("Failed to DeleteParentRelationship");
			}
		}

		/// <summary>
		/// Does the same lookup as GetParentId(int), keyed by the descriptor's ID; only a null
		/// descriptor is rejected, not an invalid ID inside it.
		/// </summary>
		public int GetParentId(ICaseInfoDescriptor childCaseInfoDes)
		{
			if (childCaseInfoDes == null)
			{
				throw new ArgumentException("childCaseInfoDes cannot be null");				
			}

			try
			{
				return RelationCache.Instance.GetParentId(childCaseInfoDes.ID);					
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException("Failed to GetParentId");
			}
		}
		#endregion
	}
}

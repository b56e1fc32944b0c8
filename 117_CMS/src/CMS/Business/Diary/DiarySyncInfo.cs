/*
 * Holds the sync state linking a user's diary entity to an external reference, with local and
 * external sync dates. Equality and hashing use only externalReference, so records for different
 * users or entities with the same reference count as equal.
 */
using System;
using System.Text;

namespace CMS.Business.Diary
{
	[Serializable]
	public class DiarySyncInfo
	{
		private int userId;
		private int diaryEntityId;
		private DiaryEntity diaryEntity;
		private string externalReference;
		private DateTime localSyncDate;
		private DateTime extSyncDate;

		public DiarySyncInfo()
		{

		}

		public int UserId
		{
			get { return userId; }
			set { userId = value; }
		}

		public int DiaryEntityId
		{
			get { return diaryEntityId; }
			set { diaryEntityId = value; }
		}

		public DiaryEntity DiaryEntity
		{
			get { return diaryEntity; }
			set { diaryEntity = value; }
		}

		public string ExternalReference
		{
			get { return externalReference; }
			set { externalReference = value; }
		}

		public DateTime LocalSyncDate
		{
			get { return localSyncDate; }
			set { localSyncDate = value; }
		}

		public DateTime ExternalSyncDate
		{
			get { return extSyncDate; }
			set { extSyncDate = value; }
		}

		/// <summary>
		/// Leaves out the entity and both sync dates.
		/// </summary>
		public override string ToString()
		{
			var builder = new StringBuilder("[userid=");
			builder.Append(userId);
			builder.Append(", diaryEntityId=");
			builder.Append(diaryEntityId);
			builder.Append(", externalReference=");
			builder.Append(externalReference);
			builder.Append("]");

			return builder.ToString();
		}

		/// <summary>
		/// With a null reference the hash is a constant, since Equals treats any two
		/// null references as equal.
		/// </summary>
		public override int GetHashCode()
		{
			if (externalReference != null)
			{
				return externalReference.GetHashCode();
			}
			return 0;
		}

		public override bool Equals( object obj )
		{
			if ( obj == null )
				return false;
			// Exact type match, so an instance of a derived class never equals a base instance.
			if ( GetType() != obj.GetType() )
				return false;
			var info = ( DiarySyncInfo )obj;

			// Both null counts as equal; strings compare case-sensitively, unlike
			// DiarySyncInfoEqualityComparer, which ignores case.
			if ( !Equals( externalReference, info.externalReference ) )
				return false;

			return true;
		}
	}
}

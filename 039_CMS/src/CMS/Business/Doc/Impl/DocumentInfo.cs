/*
 * Data-driven document entity. Nearly every property reads and writes a named attribute of the
 * entity through EntityUtil, passing a fallback value to each read. The short constructors fetch
 * or accept a model and fill placeholders (invalid ids, zeros, empty strings, current UTC times,
 * size -1) before delegating to the full constructor, which assigns each property in turn.
 * IsCheckedOut and ParentDocumentId are plain fields outside the attribute set, and status
 * conversion between names and ids is delegated to DocumentStatusUtil.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Util;
using CMS.Business.Security.Shared;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Config;

namespace CMS.Business.Doc.Impl
{
	[Serializable]
	public class DocumentInfo : AFollowUpDataDrivenInfoBase, IDocumentInfo
	{

    /// <summary>
    /// Looks up the known document model in DDMdlCache, then chains to the model-taking
    /// constructor.
    /// </summary>
    public DocumentInfo(Security.Shared.AccessControlList acl, bool setDefaults = true)
        : this(DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT), acl, setDefaults) {}
    
    /// <summary>
    /// Placeholders in parameter order: invalid id for id, fsId, infoId, owner, createdBy,
    /// lastModifiedBy, status and version; 0 for both sites and the folder; the current UTC time
    /// for created and modified; empty name, machine and version tag; size -1.
    /// </summary>
    public DocumentInfo(IDataDrivenModel model, Security.Shared.AccessControlList acl, bool setDefaults = true)
      : this(model, InfoBase.INVALID_ID, 0, 0, string.Empty, InfoBase.INVALID_ID, InfoBase.INVALID_ID, 0,
      DateTimeUtil.CurrentUtcTime, DateTimeUtil.CurrentUtcTime, InfoBase.INVALID_ID, InfoBase.INVALID_ID, InfoBase.INVALID_ID,
      string.Empty, InfoBase.INVALID_ID, string.Empty, InfoBase.INVALID_ID, -1, acl, setDefaults)
    { }

		public DocumentInfo(
			IDataDrivenModel model, int id, int masterSite, int ownerSite, string name, int fsId, int infoId, int folderID,
			DateTime created, DateTime modified, int owner, int createdBy, int lastModifiedBy, string ownerMachine,
			int status, string versionTag, int version, long size, AccessControlList acl, bool setDefaults = true)
        : base(model, setDefaults)
        {
            // ParentDocumentId is not a constructor parameter, so it starts invalid and has to be
            // set afterwards through the property.
            parentDocumentId = INVALID_ID;
            this.ID = id;
			// These setters store into attributes through EntityUtil, so they act on the model
			// handed to the base constructor; Name also writes the plain name field.
			Name = name;
			MasterSite = masterSite;
			OwnerSite = ownerSite;
			FSID = fsId;
			InfoID = infoId;
			FolderID = folderID;
			Created = created;
			// When the config flag cms.document.default.documentdate.blank is true, DocumentDate
			// starts at DateTimeUtil.MIN_VALUE_UTC; otherwise, including when the flag is absent,
			// it copies the creation time.
			DocumentDate = !CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.document.default.documentdate.blank", false) ? created : DateTimeUtil.MIN_VALUE_UTC;
			Modified = modified;
			Owner = owner;
			OwnerMachine = ownerMachine;
			Status = status;
			CreatedBy = createdBy;
			LastModifiedBy = lastModifiedBy;
			Version = version;
			VersionTag = versionTag;
			Size = size;
			AccessControlList = acl;
		}

		private int parentDocumentId;

		#region Attribute rules

		public override string Name
		{
			get
			{
				// The display-name attribute is preferred over the plain name attribute; base.Name
				// is returned when neither exists or the chosen attribute's value is not a string,
				// even if the other attribute holds a string.
				IDataDrivenAttribute nameAttribute = EntityUtil.GetAttribute(KnownEntityAttributeRoles.DISPLAY_NAME, this);

				if (nameAttribute == null)
					nameAttribute = EntityUtil.GetAttribute(KnownEntityAttributeRoles.NAME, this);

				return (nameAttribute != null && nameAttribute.Value is string) ? nameAttribute.Value as string : base.Name;
			}

			set
			{
				IDataDrivenAttribute nameAttribute = EntityUtil.GetAttribute(KnownEntityAttributeRoles.DISPLAY_NAME, this);

				if (nameAttribute == null)
					nameAttribute = EntityUtil.GetAttribute(KnownEntityAttributeRoles.NAME, this);

				// The attribute is written only when the model has one, but the name field is set
				// in every case.
				if (nameAttribute != null)
					nameAttribute.Value = value;

				name = value;
			}
		}

		public int MasterSite
		{
			get { return EntityUtil.GetAttributeValue<int>(KnownDocumentAttributeRoles.MASTERSITE, this, 0); }
			set { EntityUtil.SetAttributeValue(KnownDocumentAttributeRoles.MASTERSITE, this, value); }
		}

		public int OwnerSite
		{
			get { return EntityUtil.GetAttributeValue<int>(KnownDocumentAttributeRoles.OWNERSITE, this, 0); }
			set { EntityUtil.SetAttributeValue(KnownDocumentAttributeRoles.OWNERSITE, this, value); }
		}

		public int FSID
		{
			get { return EntityUtil.GetAttributeValue<int>(KnownDocumentAttributeRoles.FSID, this, InfoBase.INVALID_ID); }
			set { EntityUtil.SetAttributeValue(KnownDocumentAttributeRoles.FSID, this, value); }
		}

		public int InfoID
		{
			get { return EntityUtil.GetAttributeValue<int>(KnownDocumentAttributeRoles.INFOID, this, InfoBase.INVALID_ID); }
			set { EntityUtil.SetAttributeValue(KnownDocumentAttributeRoles.INFOID, this, value); }
		}

		public int FolderID
		{
			get { return EntityUtil.GetAttributeValue<int>(KnownDocumentAttributeRoles.FOLDERID, this, 0); }
			set { EntityUtil.SetAttributeValue(KnownDocumentAttributeRoles.FOLDERID, this, value); }
		}

		public DateTime Created
		{
			// The fallback argument is evaluated on every read, so each read that falls back gets
			// the UTC time of that moment; setters normalise input through DateTimeUtil.ToUtcDT.
			get { return EntityUtil.GetAttributeValue<DateTime>(KnownDocumentAttributeRoles.CREATED, this, DateTimeUtil.CurrentUtcTime); }
			set { EntityUtil.SetAttributeValue(KnownDocumentAttributeRoles.CREATED, this, DateTimeUtil.ToUtcDT(value)); }
		}

		public DateTime DocumentDate
		{
			get { return EntityUtil.GetAttributeValue<DateTime>(KnownDocumentAttributeRoles.DOCUMENTDATE, this, DateTimeUtil.CurrentUtcTime); }
			set { EntityUtil.SetAttributeValue(KnownDocumentAttributeRoles.DOCUMENTDATE, this, DateTimeUtil.ToUtcDT(value)); }
		}

		public DateTime Modified
		{
			get { return EntityUtil.GetAttributeValue<DateTime>(KnownDocumentAttributeRoles.MODIFIED, this, DateTimeUtil.CurrentUtcTime); }
			set { EntityUtil.SetAttributeValue(KnownDocumentAttributeRoles.MODIFIED, this, DateTimeUtil.ToUtcDT(value)); }
		}

		public int Owner
		{
			get
			{
				// The owner attribute may hold an int id, a user object or another data-driven
				// entity, each reduced to its id; null, a missing attribute or any other type
				// gives -1. The setter stores the plain int.
				IDataDrivenAttribute attribute = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.OWNER, this);

				if (attribute == null || attribute.Value == null)
					return -1;
				else if (attribute.Value is int)
					return (int) attribute.Value;
				else if (attribute.Value is IUserInfo)
					return (attribute.Value as IUserInfo).ID;
				else if (attribute.Value is IDataDrivenInfo)
					return (attribute.Value as IDataDrivenInfo).ID;
				else
					return -1;
			}

			set { EntityUtil.SetAttributeValue(KnownDocumentAttributeRoles.OWNER, this, value); }
		}

		public int CreatedBy
		{
			get { return EntityUtil.GetAttributeValue<int>(KnownDocumentAttributeRoles.CREATEDBY, this, InfoBase.INVALID_ID); }
			set { EntityUtil.SetAttributeValue(KnownDocumentAttributeRoles.CREATEDBY, this, value); }
		}

		public int LastModifiedBy
		{
			get { return EntityUtil.GetAttributeValue<int>(KnownDocumentAttributeRoles.MODIFIEDBY, this, InfoBase.INVALID_ID); }
			set { EntityUtil.SetAttributeValue(KnownDocumentAttributeRoles.MODIFIEDBY, this, value); }
		}

		/// <summary>
		/// Plain auto-property with no backing attribute, so attribute-based copies and model
		/// storage do not carry it.
		/// </summary>
		public bool IsCheckedOut { get; set; }

		public string OwnerMachine
		{
			get { return EntityUtil.GetAttributeValue<string>(KnownDocumentAttributeRoles.OWNERMACHINE, this, string.Empty); }
			set { EntityUtil.SetAttributeValue(KnownDocumentAttributeRoles.OWNERMACHINE, this, value); }
		}

		public int Status
		{
			// The stored status may be a name or an id; DocumentStatusUtil.StatusId turns either
			// into an int, and the setter stores that int. The getter reads through this[...]
			// directly rather than through EntityUtil.
			get { return DocumentStatusUtil.StatusId(this[KnownDocumentAttributeRoles.STATUS].Value); }
			set { EntityUtil.SetAttributeValue(KnownDocumentAttributeRoles.STATUS, this, DocumentStatusUtil.StatusId(value)); }
		}

		public long Size
		{
			get { return EntityUtil.GetAttributeValue<long>(KnownDocumentAttributeRoles.SIZE, this, -1); }
			set { EntityUtil.SetAttributeValue(KnownDocumentAttributeRoles.SIZE, this, value); }
		}

		public int Version
		{
			get { return EntityUtil.GetAttributeValue<int>(KnownDocumentAttributeRoles.VERSION, this, InfoBase.INVALID_ID); }
			set { EntityUtil.SetAttributeValue(KnownDocumentAttributeRoles.VERSION, this, value); }
		}

		public string VersionTag
		{
			get { return EntityUtil.GetAttributeValue<string>(KnownDocumentAttributeRoles.VERSIONTAG, this, string.Empty); }
			set { EntityUtil.SetAttributeValue(KnownDocumentAttributeRoles.VERSIONTAG, this, value); }
		}

		public AccessControlList AccessControlList
		{
			// The fallback builds a new empty access control list on each call.
			get { return EntityUtil.GetAttributeValue<AccessControlList>(KnownDocumentAttributeRoles.ACL, this, new AccessControlList(new List<AccessControlEntry>())); }
			set { EntityUtil.SetAttributeValue(KnownDocumentAttributeRoles.ACL, this, value); }
		}

		public bool Deleted
		{
			get { return EntityUtil.GetAttributeValue<bool>(KnownDocumentAttributeRoles.DELETED, this, false); }
			set { EntityUtil.SetAttributeValue(KnownDocumentAttributeRoles.DELETED, this, value); }
		}

		/// <summary>
		/// Kept in a field, not an attribute, so the attribute copy in DocumentVersionInfo's copy
		/// constructor does not carry it.
		/// </summary>
		public int ParentDocumentId
		{
			get { return parentDocumentId; }
			set { parentDocumentId = value; }
		}

		public int PageCount
		{
			get { return EntityUtil.GetAttributeValue<int>(KnownDocumentAttributeRoles.PAGECOUNT, this, 0); }
			set { EntityUtil.SetAttributeValue(KnownDocumentAttributeRoles.PAGECOUNT, this, value); }
		}
        #endregion Attribute rules

		public override string ToString()
		{
			// Formats as [name]fsId/infoId/id#version, e.g. name Report, fsId 3, infoId 17, id 42
			// and version 2 give "[Report]3/17/42#2".
			return string.Format("[{0}]{1}/{2}/{3}{4}{5}", Name, FSID, InfoID, ID, "#", Version);
		}

        public override string ModelId
        {
            get { return KnownDataDrivenEntities.DOCUMENT; }
        }
		
    }
}

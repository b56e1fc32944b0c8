/*
 * Document version entity for a shortcut: it reports the shortcut model id and stores the id of
 * the document it points to as a model attribute, read with the invalid id as fallback. The full
 * constructor forwards every document field to DocumentVersionInfo, then sets the target and sets
 * VersionId to -1. The short constructor passes only the model and ACL through and leaves
 * TargetDocumentId unassigned.
 */
using System;
using CMS.Business.Security.Shared;

using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.User;

namespace CMS.Business.Doc.Impl
{
	[Serializable]
	public class DocumentShortcutInfo : DocumentVersionInfo, IDocumentShortcutInfo
	{
        #region .ctor
        public DocumentShortcutInfo(IDataDrivenModel model, AccessControlList accessControlList, bool setDefaults = true)
			: base(model, accessControlList, setDefaults)
		{ }

		public DocumentShortcutInfo(
			IDataDrivenModel model, int id, int masterSite, int ownerSite, string name, int fsId, int infoId, int folderID,
			DateTime created, DateTime modified, int owner, int createdBy, int lastModifiedByUser, string ownerMachine,
			int status, string versionTag, int version, long size, int targetDocumentId, AccessControlList accessControlList, bool setDefaults = true)
			: base(model, id, masterSite, ownerSite, name, fsId, infoId, folderID, created, modified,
			owner, createdBy, lastModifiedByUser, ownerMachine, status, versionTag, version, size, accessControlList, setDefaults)
		{
			TargetDocumentId = targetDocumentId;
			VersionId = -1;
		}
		#endregion .ctor


		/// <summary>
		/// Overrides the document model id, so code keyed on ModelId treats this entity as a
		/// shortcut rather than a plain document or version.
		/// </summary>
		public override string ModelId
		{
			get { return KnownDataDrivenEntities.DOCUMENT_SHORTCUT; }
		}

		public int TargetDocumentId
		{
			get { return EntityUtil.GetAttributeValue<int>(KnownDocumentAttributeRoles.TARGETDOCUMENTID, this, InfoBase.INVALID_ID); }
			set { EntityUtil.SetAttributeValue(KnownDocumentAttributeRoles.TARGETDOCUMENTID, this, value); }
		}
	}
}

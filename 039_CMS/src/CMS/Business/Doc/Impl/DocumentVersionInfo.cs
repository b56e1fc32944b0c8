/*
 * Document entity adding a version id, starting at -1, to DocumentInfo. Two constructors pass
 * their arguments straight through. The third copies an existing document: it takes the source's
 * model and ACL, sets the ID, then copies each attribute value by attribute name.
 */
using System;

using CMS.Business.Util;
using CMS.Business.Security.Shared;
using CMS.Business.DataDriven;

namespace CMS.Business.Doc.Impl
{
	[Serializable]
	public class DocumentVersionInfo : DocumentInfo, IDocumentVersionInfo
	{
		private int versionId = -1;

		public DocumentVersionInfo(IDataDrivenModel model, AccessControlList accessControlList, bool setDefaults = true)
			: base(model, accessControlList, setDefaults)
		{ }

		public DocumentVersionInfo(
			IDataDrivenModel model, int id, int masterSite, int ownerSite, string name, int fsId, int infoId, int folderID,
			DateTime created, DateTime modified, int owner, int createdBy, int lastModifiedBy, string ownerMachine,
			int status, string versionTag, int version, long size, AccessControlList acl, bool setDefaults = true)
			: base(
				model, id, masterSite, ownerSite, name, fsId, infoId, folderID, created, modified,
				owner, createdBy, lastModifiedBy, ownerMachine, status, versionTag, version, size, acl, setDefaults)
		{ }

		public DocumentVersionInfo(IDocumentInfo documentInfo)
			: base(documentInfo.Model, documentInfo.AccessControlList, false)
		{
			ID = documentInfo.ID;

			foreach (IDataDrivenAttribute attribute in documentInfo.Attributes)
				EntityUtil.SetAttributeValue(attribute.Model.Name, this, attribute.Value);
		}

		public int VersionId { get { return versionId; } set { versionId = value; }}

	}
}

/*
 * Builds unsaved document shortcut objects and copies attribute values between data-driven infos.
 * CreateNewShortcut points a new shortcut at a real document, while CopyShortcut duplicates a
 * shortcut and keeps its existing target. Both take their model from DDMdlCache, use
 * InfoBase.INVALID_ID as the new ID, and pass the name through FormatShortcutName. Neither one
 * saves the shortcut or adds it to a folder.
 */
using CMS.Config;
using CMS.Business.DataDriven;
using CMS.Business.Doc.Impl;
using CMS.Business.Util;

namespace CMS.Business.Doc
{
    public static class DocumentShortcutHelper
    {
        #region IDoc Methods

        /// <summary>
        /// Creates a new shortcut based on the docInfo.  Shortcut data is cloned from docInfo.  Shortcuts are not added anywhere.
        /// </summary>
        /// <param name="docInfo">The document information on which to base the new shortcut</param>
        /// <returns>A new document shortcut</returns>
        public static IDocumentShortcutInfo CreateNewShortcut(IDocumentInfo docInfo)
        {
            // Every field except the ID, name and target comes straight from docInfo, so the
            // shortcut shows the same site, folder, owner, dates, version, size and access list as
            // the document. The target is docInfo.ID.
            IDocumentShortcutInfo docShortcutInfo = new DocumentShortcutInfo(
                                                DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT_SHORTCUT),
                                                InfoBase.INVALID_ID, // NEW SHORTCUT
                                                docInfo.MasterSite,
                                                docInfo.OwnerSite,
                                                FormatShortcutName(docInfo.Name),
                                                docInfo.FSID,
                                                docInfo.InfoID,
                                                docInfo.FolderID,
                                                docInfo.Created,
                                                docInfo.Modified,
                                                docInfo.Owner,
                                                docInfo.CreatedBy,
                                                docInfo.LastModifiedBy,
                                                docInfo.OwnerMachine,
                                                docInfo.Status,
                                                docInfo.VersionTag,
                                                docInfo.Version,
                                                docInfo.Size,
                                                docInfo.ID, // SHORTCUT TARGETS THE DCT TO BE COPY
                                                docInfo.AccessControlList,
                                                true
                                           );
            return docShortcutInfo;
        }

        /// <summary>
        /// Copies the properties in sourceInfo overtop of data in destinationInfo.  All attributes whose names match the models for each IDDInfo are copied.
        /// </summary>
        /// <param name="destinationInfo"></param>
        /// <param name="sourceInfo"></param>
        /// <returns>True if any copies were made</returns>
        public static bool CopyProperties(IDataDrivenInfo destinationInfo, IDataDrivenInfo sourceInfo)
        {
            // These attributes name the object and where it sits, so they are left out and the
            // destination keeps its own identity, version, placement and timestamps.
            var fieldsToSkip = new System.Collections.Generic.List<string>
                                 {
                                    "ID",
                                    "Name",
                                    "version",
                                    "fsid",
                                    "infoid",
                                    "folderid",
                                    "oe.doc.created",
                                    "oe.doc.modified",
                                    "oe.doc.distsyncid"
                                 };

            bool result = false;
            foreach (IDataDrivenAttribute attr in sourceInfo.Attributes)
            {
                // The matching rule for the skip list, including the false flag, belongs to
                // EntityUtil.IsAttribute.
                if (EntityUtil.IsAttribute(fieldsToSkip, attr, false)) continue;

                // The destination attribute is found by the source attribute's model name. A
                // source attribute with no match in the destination is passed over.
                IDataDrivenAttribute destAttr = EntityUtil.GetAttribute(attr.Model.Name, destinationInfo);

                if (destAttr != null)
                {
                    destAttr.Value = attr.Value;
                    // The result becomes true as soon as one value is assigned, even when the new
                    // value equals the old one.
                    result = true;
                }
            }
            return result;
        }


        /// <summary>
        /// Shallow copy of shortcut with all the shortcut data excluding ID.
        /// </summary>
        /// <param name="docShortcutInfo"></param>
        /// <returns></returns>
        public static IDocumentShortcutInfo CopyShortcut(IDocumentShortcutInfo docShortcutInfo)
        {
            // This copies TargetDocumentId rather than the source shortcut's own ID, so a copy
            // points at the same document and never at another shortcut.
            IDocumentShortcutInfo newShortcutInfo = new DocumentShortcutInfo(
                                                DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT_SHORTCUT),
                                                 InfoBase.INVALID_ID, // PENDING
                                                 docShortcutInfo.MasterSite,
                                                docShortcutInfo.OwnerSite,
                                                FormatShortcutName(docShortcutInfo.Name),
                                                docShortcutInfo.FSID,
                                                docShortcutInfo.InfoID,
                                                docShortcutInfo.FolderID,
                                                docShortcutInfo.Created,
                                                docShortcutInfo.Modified,
                                                docShortcutInfo.Owner,
                                                docShortcutInfo.CreatedBy,
                                                docShortcutInfo.LastModifiedBy,
                                                docShortcutInfo.OwnerMachine,
                                                docShortcutInfo.Status,
                                                docShortcutInfo.VersionTag,
                                                docShortcutInfo.Version,
                                                docShortcutInfo.Size,
                                                docShortcutInfo.TargetDocumentId, // CONTINUES TO TARGET THE EXISTING DCT OF THE SHORTCUT BEING COPIED
                                                docShortcutInfo.AccessControlList,
                                                true
                                           );
            return newShortcutInfo;
        }



        private static string FormatShortcutName(string documentName)
        {
            // When this setting is true, names are kept exactly as they are. It defaults to false.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.doc.shortcut.docname.retain", false))
            {
                return documentName;
            }
            else if (documentName.ToUpper().StartsWith("SHORTCUT TO"))
            {
                return documentName;
            }
            else
                return "Shortcut to " + documentName;
        }
        #endregion
    }
}

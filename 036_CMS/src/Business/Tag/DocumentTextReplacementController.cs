/*
 * Produces a document's text replacements. Fixed fields come from IDocumentInfo: id, version tag
 * and number, name with and without extension, extension, and created and modified times. Then the
 * document's data-driven record is loaded, from persistence on the server side or from the session
 * elsewhere, and its attributes are added in the same context. For a shortcut, the target
 * document's id is used for that lookup, so the attributes come from the target. The fixed fields
 * still describe the shortcut itself.
 */
using System;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Util;

namespace CMS.Business.Tag
{
    /// <summary>
    /// Summary description for DocumentTextReplacementController
    /// </summary>
    public class DocumentTextReplacementController : TextReplacementControllerBase, ITextReplacementController
    {
        public DocumentTextReplacementController()
        {
        }

        #region ITextReplacementController implementation
        public bool Convert(TextReplacementState state, IInfo info, string context, OneToManyReplacementAlignment alignment, ref TextReplacementObject textReplacementObject)
        {
            IDocumentInfo documentInfo = info as IDocumentInfo;
            if (documentInfo == null)
            {
                return false;
            }
            TextReplacementLogUtil.Debug(string.Format("Document Convert({0})", info.ID));
            InfoLite documentInfoLite = InfoLite.Instance(documentInfo);

            textReplacementObject.Add(new TextReplacement(documentInfoLite, context, "DocumentID", documentInfo.ID.ToString()));
            textReplacementObject.Add(new TextReplacement(documentInfoLite, context, "DocumentVersion", documentInfo.VersionTag));
            textReplacementObject.Add(new TextReplacement(documentInfoLite, context, "DocumentVersionNum", documentInfo.Version.ToString()));

            textReplacementObject.Add(new TextReplacement(documentInfoLite, context, "DocumentName", documentInfo.Name));
            textReplacementObject.Add(new TextReplacement(documentInfoLite, context, "DocumentNameWithoutExtension", FileSystemLayer.GetFileNameWithoutExtension(documentInfo.Name)));
            textReplacementObject.Add(new TextReplacement(documentInfoLite, context, "DocumentExtension", FileSystemLayer.GetExtension(documentInfo.Name)));
            // DocumentDate and DocumentCreated both come from Created, converted to local time.
            // They are the same value under two names.
            textReplacementObject.Add(new TextReplacement(documentInfoLite, context, "DocumentDate", DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(documentInfo.Created), false)));
            textReplacementObject.Add(new TextReplacement(documentInfoLite, context, "DocumentCreated", DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(documentInfo.Created), false)));
            textReplacementObject.Add(new TextReplacement(documentInfoLite, context, "DocumentModified", DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(documentInfo.Modified), false)));

            IDataDrivenInfo ddInfo = null;
            if (ExecutionSpace.ServerSide)
            {
                ddInfo = DataDriven.DataDrivenEntityPersistence.Instance.FindByPrimaryKey(DataDriven.DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT), (documentInfo is IDocumentShortcutInfo) ? (documentInfo as IDocumentShortcutInfo).TargetDocumentId : documentInfo.ID, null, false);
            }
            else
            {
                ddInfo = DataDriven.EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.DOCUMENT, (documentInfo is IDocumentShortcutInfo) ? (documentInfo as IDocumentShortcutInfo).TargetDocumentId : documentInfo.ID, null);
            }
            // If no data-driven record is found, only the fixed fields above are produced.
            if (ddInfo != null)
            {
                GetAttributesTextReplacements(state, context, alignment, ddInfo, state.GetReplacementAttributes(ddInfo), textReplacementObject);


            }
            return true;
        }
        #endregion
    }
}

/*
 * Turns a dictation that carries a case reference into an assembled, checked-out document and
 * opens it. AutoPopulateDictationTemplate looks up the case by reference. It reuses the document
 * whose id is already stored on the dictation, or else calls CreateTemplateDocument and saves the
 * new id back to the dictation. It then shows the case's document explorer and opens the document.
 * CreateTemplateDocument fills the template's tags from the case's text replacement values and
 * uses them both for assembly and, through DoNameTextSubstitution, for the new document's name.
 * Each dictation or document save or checkout is followed by an update notification through
 * EventSinkResponse.
 */
using Archive=CMS.Business.DataDriven.Archive;
using CMS.Business.Archive;
using CMS.Business.Case;
using CMS.Business.Config;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.DataDriven.Case;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Dictation;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Tag;
using CMS.Business.Tag.Language;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Archive.Beta;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CMS.Ui.Dictation
{
	public class DictationAutoCompleteHelper
	{
		public static void AutoPopulateDictationTemplate(DictationInfo dictationInfo)
		{
			// The setting defaults to true, so auto-population runs unless it is explicitly false.
			// This return sits outside the try, so the cursor is left alone in that case.
			if (!CMSConfigurationSettings.GetConfigBoolean("cms.dictation.autopopulate", true)) return;
			try
			{
				// The finally block restores the default cursor on every exit, including the early
				// returns after the not-found message.
				Cursor.Current = Cursors.WaitCursor;
                // A dictation without a reference does nothing beyond the cursor change.
                if (!string.IsNullOrEmpty(dictationInfo.AutoCompleteReference))
                {
                    ICaseInfoDescriptor caseInfo = DDCaseMgmtSession.Session.GetCaseByReference(dictationInfo.AutoCompleteReference);
                    if (caseInfo == null)
                    {
                        MessageBox.Show(string.Format("The case for reference {0} could not be found", dictationInfo.AutoCompleteReference), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    IDocumentInfo templateDoc = null;
                    // -1 means no document has been generated yet. Any other id reuses the earlier
                    // result, so a repeated call does not assemble a second document.
                    if (dictationInfo.AutoCompleteGeneratedDocumentId != -1)
                    {
                        templateDoc = BusinessAdapter.Instance.Document.GetDocument(dictationInfo.AutoCompleteGeneratedDocumentId);
                    }
                    else
                    {
                        templateDoc = CreateTemplateDocument(dictationInfo, caseInfo);
                        if (templateDoc != null)
                        {
                            // Storing the id and saving the dictation is what sends the next call
                            // down the reuse branch above.
                            dictationInfo.AutoCompleteGeneratedDocumentId = templateDoc.ID;
                            BusinessAdapter.Instance.Dictation.UpdateDictation(ref dictationInfo, Authentication.Instance.LoggedOnUser);
                            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DICTATION, NotificationType.UPDATE, dictationInfo));
                        }
                    }
                    // Null here means creation failed (already shown or logged) or GetDocument
                    // returned null for the stored id.
                    if (templateDoc == null)
                        return;

                    OpenDocumentExplorer(dictationInfo, caseInfo, templateDoc);

                    // An Owner of -1 is treated as not checked out, so a reused document is
                    // checked out to the current user here. A newly created one already has its
                    // Owner set in CreateTemplateDocument and skips this.
                    if (templateDoc.Owner == -1)
                    {
                        DocumentController.Checkout(ref templateDoc, Authentication.Instance.LoggedOnUser.ID, null);
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, templateDoc));
                    }
                    CMS.Ui.Forms.Doc.DocumentOpenHelper.OpenDocument(templateDoc);
                }
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

        /// <summary>
        /// Shows the case's document explorer, focused on the template document when one is given.
        /// </summary>
        private static void OpenDocumentExplorer(DictationInfo dictationInfo, ICaseInfoDescriptor caseDes, IDocumentInfo templateDocument)
        {
            if (dictationInfo == null || string.IsNullOrEmpty(dictationInfo.AutoCompleteReference))
                return;
            if (templateDocument == null)
                DocumentExplorerForm.ShowInstance(caseDes.ID);
            else
                DocumentExplorerForm.ShowInstance(caseDes.ID, templateDocument);
        }

        //create new template - if we know what template to base it on and what particular case
        //this template will be associated with
		private static IDocumentInfo CreateTemplateDocument(DictationInfo dictationInfo, ICaseInfoDescriptor caseDes)
		{
			// Returns null without any message when an argument is missing, no template id is set
			// (-1) or the reference is empty.
			if (dictationInfo == null || caseDes == null) return null;
            if (dictationInfo.AutoCompleteDocumentId == -1) return null;
            if (string.IsNullOrEmpty(dictationInfo.AutoCompleteReference)) return null;
			
            try
			{
                IDataDrivenModel ddm = DDMdlCache.Instance.GetModel(caseDes.ModelId);

                IDataDrivenCaseInfo c = DDCaseMgmtSession.Session.GetCaseByCaseID(caseDes.ID) as IDataDrivenCaseInfo;

                IDocumentInfo unassembledDoc = BusinessAdapter.Instance.Document.GetDocument(dictationInfo.AutoCompleteDocumentId);

                if (unassembledDoc == null)
                {
                    MessageBox.Show("The template document associated with this dictation does not exist.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return null;
                }

                // The target folder under the case is named by cms.dictation.directory, defaulting
                // to "Documents". The assembled document is filed in its leaf folder.
                IFolderPath folderPath = BusinessAdapter.Instance.DocumentFolder.GetFolderPath(caseDes.ID, -1, CMSConfigurationSettings.GetConfigString("cms.dictation.directory", "Documents"), true);
               
                TextReplacementObject tro = TextReplacementUtil.GetTextReplacementObject(caseDes);
                IDocumentInfo doc = unassembledDoc;
                List<IDocumentInfo> docs = DocumentMgmtSessionSingleton.MasterSession.GetChildDocuments(unassembledDoc.ID, false);
                // When the template has exactly one child named "Tags" (extension ignored,
                // case-insensitive), tags are read from that child instead. The assembler still
                // receives the original template.
                if (docs.Count == 1 && 0 == String.Compare(FileSystemLayer.GetFileNameWithoutExtension(docs[0].Name), "Tags", true))
                {
                    doc = docs[0];
                }
                List<ITag> tags = DocumentLibraryUtil.Instance.Assembly.GetTags(new List<IDocumentInfo> { doc });
                // Each tag takes the value of the first simple replacement entry whose key matches
                // its name case-insensitively. Tags with no match keep the value GetTags gave
                // them.
                if (tro != null)
                {

                    TextReplacementList simpleList = tro.SimpleOrFirst;
                    foreach (ITag t in tags)
                    {
                        foreach (String s in simpleList.Keys)
                        {
                            if (0 == String.Compare(t.Name, s, true))
                            {
                                t.Value = simpleList[s].Value;
                                break;
                            }
                        }
                    }
                }
                // The name is the template's name without title, with -TagName- placeholders
                // replaced by tag values. For example, "Letter -ClientName-" with ClientName =
                // Smith becomes "Letter Smith" before GetValidDocumentName.
                IDocumentInfo templateDocument = CMS.Business.Archive.AssembledDocumentFactory.Instance.AssembleDocument(new List<IDocumentInfo> { unassembledDoc }, DoNameTextSubstitution(DocumentHelper.DocumentNameWithoutTitle(unassembledDoc), tags), caseDes.ID, caseDes.ClientId, new FolderInfoDescriptor(folderPath.LeafFolder), tags, Authentication.Instance.LoggedOnUser.ID);
                // Owner is set before Checkout so the checkout uses the current user's id. The
                // resulting non -1 owner also keeps the caller from checking it out again.
                templateDocument.Owner = Authentication.Instance.LoggedOnUser.ID;				
				DocumentController.Checkout(ref templateDocument, templateDocument.Owner, null);
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, templateDocument));
                return templateDocument;
			}
			catch(Exception ex)
			{
				// Any failure is only logged and becomes a null return, so the caller stops
				// without a message.
				CMSLogger.Logger.Error(ex);
			}
			return null;
		}
        /// <summary>
        /// Only primitive tags whose data has no SpecialTagConstants.COLON and whose name is not
        /// documentid (any case) are substituted. Each one replaces every -Name- occurrence,
        /// matched case-sensitively by string.Replace.
        /// </summary>
        private static String DoNameTextSubstitution(String name, List<ITag> tags)
        {
            if (tags != null)
            {
                foreach (ITag t in tags)
                {
                    if (t is PrimitiveTag && t.Data.IndexOf(SpecialTagConstants.COLON) == -1 && System.Collections.CaseInsensitiveComparer.Default.Compare(t.Name, "documentid") != 0)
                    {
                        string tagName = String.Format("-{0}-", t.Name);
                        name = name.Replace(tagName, t.Value);
                    }
                }
            }
            return DocumentHelper.GetValidDocumentName(name);
        }
		/// <summary>
		/// Sets value and type on the first simple-profile tag whose name is exactly equal. When
		/// there is none and add is true, a new primitive tag is appended to the list; otherwise
		/// nothing changes.
		/// </summary>
		private static void SetTagValue(List<ITag> tags, string name, string value, System.Type type, bool add)
		{
			ITag tag = null;
			foreach(ITag t in tags)
			{
				if (t.Profile == TagProfile.Simple && t.Name == name)
				{
					tag = t;
					break;
				}
			}
			if (tag == null && add)
			{
				tag = new PrimitiveTag(TagBase.FormatName(name), SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING);
				tags.Add(tag);
			}
			if (tag != null)
			{
				tag.Value = value;
				tag.ValueType = type;
			}
		}
	}
}

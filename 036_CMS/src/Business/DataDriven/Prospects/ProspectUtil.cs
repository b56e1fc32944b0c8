/*
 * Copies the documents of a prospect, and of the entity aggregated with it, into a case as
 * shortcuts, rebuilding each source document's folder chain under the case.
 * CopyProspectDocumentsToMatterAsShortcuts gathers the documents and passes each one's folder to
 * GetFolderPath to get a backslash path. It then resolves that path under the case before creating
 * the shortcut. GetOrCreateClientForEntity returns the client linked to an entity, building and
 * saving a new client only when the lookup returns -1.
 */
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Text;
using CMS.Business.DataDriven.Case;
using CMS.Business.Client;

namespace CMS.Business.DataDriven.Prospects
{
    public class ProspectUtil
    {
        public static List<IDocumentInfo> CopyProspectDocumentsToMatterAsShortcuts(IDataDrivenCaseInfo caseInfo, IDataDrivenInfo prospectInfo, bool hasEventSinkInstance = true)
        {
            List<IDocumentInfo> entities = new List<IDocumentInfo>();

            // get all prospect documents
            List<IDocumentInfo> docInfos = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(new DataDrivenInfoDescriptor(prospectInfo));
            // Documents of the aggregated entity are appended after the prospect's own; when there
            // is none, only the prospect's documents are copied.
            IDataDrivenInfo prospectLeadInfo = EntityUtil.GetAggregatedEntity(prospectInfo);
            if (prospectLeadInfo != null) // get lead documents
                docInfos.AddRange(DocumentMgmtSessionSingleton.MasterSession.GetDocuments(new DataDrivenInfoDescriptor(prospectLeadInfo)));
            foreach (IDocumentInfo docInfo in docInfos)
            {
                // Existing shortcuts are skipped, so new shortcuts point only at real documents
                // and never at other shortcuts.
                if (docInfo is IDocumentShortcutInfo)
                    continue;
                IFolderInfo familyFolder = DocumentFolderMgmtSessionSingleton.Instance.GetFolder(docInfo.FolderID);
                string folderPath = GetFolderPath(familyFolder);
                // The source path is resolved relative to the case ID, and LeafFolder, the deepest
                // folder of that path, becomes the shortcut's folder.
                IFolderInfo entityFolder = DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(caseInfo.ID, -1, folderPath, true).LeafFolder;

                IDocumentShortcutInfo shortcutInfo = DocumentShortcutHelper.CreateNewShortcut(docInfo);
                shortcutInfo.Name = docInfo.Name;
                // The shortcut keeps the source document's InfoID, which ties it to the same
                // document content.
                shortcutInfo.InfoID = docInfo.InfoID;
                shortcutInfo.FolderID = entityFolder.ID;
                shortcutInfo.FSID = -1;
                shortcutInfo = DocumentMgmtSessionSingleton.MasterSession.CreateShortcut(shortcutInfo, null);

                entities.Add(shortcutInfo);
            }
            return entities;
        }

        // Returns backslashed path name of folder {Root}\{Parent}\{Folder}
        private static string GetFolderPath(IFolderInfo folderInfo)
        {
            StringBuilder build = new StringBuilder();
            List<string> folderPathElements = new List<string>();

            // Names are collected leaf-first while walking parents until GetParentFolder returns
            // null. For example, Letters inside Correspondence inside Root gives [Letters,
            // Correspondence, Root].
            folderPathElements.Add(folderInfo.Name);
            IFolderInfo parentFolder = DocumentFolderMgmtSessionSingleton.Instance.GetParentFolder(folderInfo.ID);
            if (parentFolder != null)
            {
                folderPathElements.Add(parentFolder.Name);
            }
            while (parentFolder != null)
            {
                parentFolder = DocumentFolderMgmtSessionSingleton.Instance.GetParentFolder(parentFolder.ID);
                if (parentFolder != null)
                {
                    folderPathElements.Add(parentFolder.Name);
                }
            }
            // Reversing puts the root first, so the example joins to Root\Correspondence\Letters
            // once the trailing backslash is trimmed.
            folderPathElements.Reverse();
            foreach (string path in folderPathElements)
                build.Append(path + "\\");
            return build.ToString().TrimEnd(new char[] { '\\' });
        }

        public static IDataDrivenInfo GetOrCreateClientForEntity(IDataDrivenInfo entityInfo)
        {
            int clientId = ClientMgmtSessionSingleton.Session.GetClientIdForEntity(entityInfo.ID);
            IDataDrivenInfo clientInfo;
            // A client id of -1 means no client is linked yet.
            if (clientId == -1)
            {
                IClientInfo createdInfo = DDMdlCache.Instance.MakeInstance(KnownDataDrivenEntities.CLIENT, false) as IClientInfo;
                // The new client's "Client Name" field holds the linked entities. If the template
                // has no collection, an empty one is created, and the entity is added and written
                // back.
                OneToManyCollection collection = createdInfo["Client Name"].Value as OneToManyCollection;
                if (collection == null)
                    collection = new OneToManyCollection(-1);
                collection.Add(entityInfo);
                createdInfo["Client Name"].Value = collection;
                // CreateClient hands back the stored client through the out parameter, which
                // replaces the unsaved template that gets returned.
                ClientMgmtSession.Session.CreateClient(createdInfo, out createdInfo);
                clientInfo = createdInfo;
            }
            else
                clientInfo = ClientMgmtSessionSingleton.Session.GetClientByID(clientId);
            return clientInfo;
        }
    }
}

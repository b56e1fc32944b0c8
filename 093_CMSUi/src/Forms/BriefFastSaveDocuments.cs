/*
 * Inserts documents into one or more booklets. Each document goes under a chain of sections that
 * mirrors its folder path, and it is placed by document date. AddDocumentsToBrief drives the work
 * for each booklet in turn. It loads the booklet's content and asks the user about duplicates. It
 * then wraps the content in a BookletContentWrapper held in _wrapper, finds or builds the section
 * chain through FindOrCreateNodeForPath and CreateNode, and chooses the insertion point. Save then
 * persists the changes and raises an update notification. The private helpers all read _wrapper,
 * so they only work once AddDocumentsToBrief has set it for the current booklet.
 */
using CMS.Ui.Util;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.Booklet;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using System.Linq;

namespace CMS.Ui.Forms
{
    public class BriefFastSaveDocuments
    {
        /// <summary>
        /// Created on the first read of Instance. The private constructor keeps this the only
        /// instance.
        /// </summary>
        private static BriefFastSaveDocuments _instance = null;

        public static BriefFastSaveDocuments Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BriefFastSaveDocuments();
                }

                return _instance;
            }
        }

        private BriefFastSaveDocuments() { }

        /// <summary>
        /// Working copy of the current booklet's content. AddDocumentsToBrief replaces it for each
        /// booklet, and Save, FindOrCreateNodeForPath and CreateNode read it.
        /// </summary>
        private BookletContentWrapper _wrapper;


        /// <summary>
        /// Returns the entries of docList whose ID equals any DocId in existingContent, kept in
        /// docList order, or an empty list. Example: existing DocIds {5, 9} and docList IDs [9, 3,
        /// 5] give [doc 9, doc 5].
        /// </summary>
        public List<IDocumentInfo> BookletContainsDocument(List<IBookletContent> existingContent, List<IDocumentInfo> docList)
        {
            List<int> existingIds = new List<int>();

            foreach (IBookletContent content in existingContent)
            {
                existingIds.Add(content.DocId);
            }

            List<IDocumentInfo> alreadfyAdded = new List<IDocumentInfo>();

            foreach (IDocumentInfo doc in docList)
            {
                if (existingIds.Contains(doc.ID))
                {
                    alreadfyAdded.Add(doc);
                }
            }

            return alreadfyAdded;
        }

        /// <summary>
        /// Returns false when the user picks Cancel, when No removes every document, or when a
        /// folder node cannot be found. Booklets handled earlier in the loop have already been
        /// saved by then. Otherwise every booklet gets the documents and the method returns true.
        /// </summary>
        public bool AddDocumentsToBrief(List<IBooklet> booklets, List<IDocumentInfo> briefDocuments, IDDInfoDescriptor ddInfoDes)
        {
            foreach (var booklet in booklets)
            {
                var existingContent = BookletMgmtSessionSingleton.Instance.GetBookletContent(booklet.ID);

                List<IDocumentInfo> alreadyAdded = BookletContainsDocument(existingContent, briefDocuments);

                // The prompt names a single duplicate inline; several duplicates are listed one
                // per line after the question.
                if (alreadyAdded != null && alreadyAdded.Count > 0)
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();

                    if (alreadyAdded.Count == 1)
                    {
                        sb.AppendFormat("The document '{0}' has already been added to the '{1}' {2}. Do you want to add it again?", alreadyAdded[0].Name, booklet.Name, DomainManager.Instance.CompoundDocument);
                    }
                    else
                    {
                        sb.AppendFormat("The following documents have already been added to the '{0}' {1}. Do you want to add them again?\n\n", booklet.Name, DomainManager.Instance.CompoundDocument);

                        foreach (var doc in alreadyAdded)
                        {
                            sb.AppendLine(doc.Name);
                        }
                    }

                    // Yes keeps the duplicates and No drops them. Cancel stops the whole run,
                    // including the booklets not yet handled.
                    DialogResult result = MessageBox.Show(null, sb.ToString(), DomainManager.Instance.Domain, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    if (result == DialogResult.Cancel)
                    {
                        return false;
                    }
                    else if (result == DialogResult.No)
                    {
                        foreach (var doc in alreadyAdded)
                        {
                            briefDocuments.Remove(doc);
                        }

                        if (briefDocuments.Count == 0)
                        {
                            return false;
                        }
                    }
                }

                // All insertions for this booklet go into this wrapper, and Save persists its
                // status changes.
                _wrapper = new BookletContentWrapper(existingContent);

                List<int> ids = new List<int>();

                foreach (IDocumentInfo doc in briefDocuments)
                {
                    ids.Add(doc.ID);
                }

                var dictParentIdBeforeSorting = new Dictionary<int, int>();
                foreach (var doc in briefDocuments)
                    dictParentIdBeforeSorting[doc.ID] = doc.ParentDocumentId;
                // Sorted newest Created first, with ties broken by the larger ParentDocumentId.
                // The loop below walks backwards, so the oldest document is inserted first.
                briefDocuments = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(ids, null).
                    OrderByDescending(d => d.Created).ThenByDescending(d => d.ParentDocumentId).ToList();
                briefDocuments.ForEach(form => form.ParentDocumentId = dictParentIdBeforeSorting[form.ID]);


                // Cache of document info for entries already in this booklet. It is kept across
                // all documents added to the same booklet, so each ID is fetched at most once.
                var existingDocsInBrief = new System.Collections.Generic.Dictionary<int,IDocumentInfo>();
                // Add the documents in reverse order so that things that have less ordinalId are added below things with higher ordinalId.
                // When a new node is created it is added below the last level matched node.
                for (int i = briefDocuments.Count - 1; i >= 0; i--)
                {
                    // The document's folder path decides which section chain it goes under.
                    IFolderPath path = DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(briefDocuments[i].FolderID);

                    // Returns the section whose full path matches the folder path, creating any
                    // missing sections along the way.
                    IBookletContent newNode = FindOrCreateNodeForPath(path, booklet.ID);

                    // Find maps the content to its node in the wrapper; null means the content is
                    // not in the wrapper.
                    var folderToAddTo = this._wrapper.Find(newNode);
                    if (folderToAddTo == null)
                    {
                        CMSLogger.Logger.Error("Failed to add documents as node was not found");
                        return false;
                    }

                    // Find all the entries in the folder that we are adding to which arent sections and put them in a list.
                    List<IBookletContent> documentEntriesInFolder = new List<IBookletContent>();
                    // The scan skips entries until it reaches the folder's own node. It then
                    // collects the run of Document entries directly after it and stops at the
                    // first entry that is not a valid document, such as a nested section.
                    // Documents below nested sections are therefore not compared.
                    bool start = false;
                    List<int> docIds = new List<int>();
                    foreach (var content in folderToAddTo.List)
                    {
                        if (!start)
                        {
                            if (content == folderToAddTo.Value)
                            {
                                start = true;
                            }
                        }
                        else if (start)
                        {
                            if (content.Type == BookletContentType.Document && content.DocId != InfoBase.INVALID_ID)
                            {
                                documentEntriesInFolder.Add(content);
                                // Only IDs not yet in the cache are fetched in the batch call
                                // below.
                                if (!existingDocsInBrief.ContainsKey(content.DocId))
                                    docIds.Add(content.DocId);
                            }
                            else
                            {
                                break;
                            }
                        }
                    }

                    if (docIds.Count != 0) //some already exist in the brief
                    {
                        foreach (var docInBrief in DocumentMgmtSessionSingleton.MasterSession.GetDocuments(docIds, null))
                        {
                            existingDocsInBrief[docInBrief.ID] = docInBrief;
                        } 
                    }

                    // Get the Date of the document we will be adding.
                    IDataDrivenAttribute attr = null;
                    DateTime newDate;
                    attr = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.DOCUMENTDATE, briefDocuments[i]);
                    if (attr != null && attr.Value is DateTime && ((DateTime)attr.Value).Date > DateTimeUtil.MIN_VALUE.Date)
                        newDate = (DateTime)attr.Value;
                    else
                        newDate = briefDocuments[i].Created;

                    // Cycle through the documents comparing the dates. Start adding the new node above a node which has a document date not as recent. 
                    // If we come accross a node that has the same document date as the new document then we start comparing to see if 
                    // the dates are the same check the file names if the dates are not only check the dates as they are different. 
                    // Once we have found the spot compare to see if the document that we will be adding above is a child document, if it is 
                    // then dont add in front of it add after it. Once a node that isnt a child is found add the child node.
                    List<IBookletContent> docsWithSameDate = new List<IBookletContent>();
                    // By default the new entry goes straight after the folder node, at the top of
                    // its documents.
                    IBookletContent nodeToAddAfter = folderToAddTo.Value;
                    // Entries are assumed oldest first. Example: existing dates Jan 1, Jan 3 and
                    // Jan 5 with a new date of Jan 4 move the insertion point after Jan 1, then
                    // after Jan 3, and Jan 5 stops the walk. Equal dates collect in
                    // docsWithSameDate until a different date ends the walk.
                    for (int j = 0; j < documentEntriesInFolder.Count; j++)
                    {
                        var content = documentEntriesInFolder[j];

                        // we don't have this document in our existing doc so ignore
                        if (!existingDocsInBrief.ContainsKey(content.DocId))
                            continue;

                        // Get the Date of the node in the brief.
                        attr = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.DOCUMENTDATE, existingDocsInBrief[content.DocId]);
                        DateTime existingDocDate;
                        if (attr != null && attr.Value is DateTime && ((DateTime)attr.Value).Date > DateTimeUtil.MIN_VALUE.Date)
                            existingDocDate = (DateTime)attr.Value;
                        else
                            existingDocDate = existingDocsInBrief[content.DocId].Created;

                        if (existingDocDate == newDate)
                        {
                            docsWithSameDate.Add(content);
                        }
                        else
                        {
                            if (docsWithSameDate.Count != 0)
                            {
                                if (docsWithSameDate.Count == 1)
                                {
                                    // With one same-dated entry, names are compared with a natural
                                    // sort, so "Doc2" comes before "Doc10". A new name sorting
                                    // lower goes before the same-dated entry, otherwise after it.
                                    nodeToAddAfter = NaturalSortUtil.Compare(FileSystemLayer.GetFileNameWithoutExtension(briefDocuments[i].Name),
                                        docsWithSameDate[0].Name) < 0 ? nodeToAddAfter : docsWithSameDate[0];
                                    docsWithSameDate.Clear();
                                }
                                // With two or more same-dated entries the walk stops without a
                                // name comparison. Those entries are left for the parent check
                                // below.
                                break;
                            }
                            else if (existingDocDate < newDate)
                            {
                                nodeToAddAfter = content;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }

                    // This step is reached when several entries share the date, or when a
                    // same-dated run reaches the end of the folder. The insertion point moves
                    // after each leading entry in the run that is the new document's parent.
                    // Example: the run [P, X] with parent P inserts after P, while the run [X, P]
                    // keeps the insertion point before X.
                    if (docsWithSameDate.Count != 0) // We are adding above a child document within this folder. Cant add it there.
                    {
                        foreach (IBookletContent addAbove in docsWithSameDate)
                        {
                            if (addAbove.DocId == briefDocuments[i].ParentDocumentId)
                            {
                                nodeToAddAfter = addAbove;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }

                    // Now we know where we want to add in the document to the brief
                    folderToAddTo = this._wrapper.Find(nodeToAddAfter);
                    // The new entry is inserted directly after the node Find returned.
                    var entry = new BookletContentImpl(BookletContentType.Document);
                    // Each entry takes a fresh ID from the "booklet" sequence, as sections do in
                    // CreateSection.
                    entry.ID = UidMgmtSessionSingleton.Instance.Session.GetUid("booklet");
                    entry.DocId = briefDocuments[i].ID;
                    entry.BookletId = booklet.ID;
                    entry.Name = FileSystemLayer.GetFileNameWithoutExtension(briefDocuments[i].Name);
                    entry.Unsorted = true;
                    entry.Level = newNode.Type == BookletContentType.Section ? newNode.Level + 1 : newNode.Level;

                    var newVal = _wrapper.Add(folderToAddTo, entry);
                }

                // The booklet is saved once, after all its documents are placed.
                Save(booklet);
            }

            return true;
        }
        /// <summary>
        /// CorrectOrdering runs first so ordering changes are included in the status lists
        /// collected next. Creates, updates and deletes are then sent in that order. ResetStatus
        /// clears the statuses so the same changes are not sent again, and a local notification
        /// carries the updated booklet.
        /// </summary>
        private void Save(IBooklet booklet)
        {
            this._wrapper.CorrectOrdering();

            List<IBookletContent> newAdded = this._wrapper.GetContent(ContentStatus.New);
            List<IBookletContent> updated = this._wrapper.GetContent(ContentStatus.Updated);
            List<IBookletContent> deleted = this._wrapper.GetContent(ContentStatus.Deleted);

            if (newAdded != null && newAdded.Count > 0)
            {
                BookletMgmtSessionSingleton.Instance.CreateBookletContent(booklet.ID, newAdded, Authentication.Instance.LoggedOnUser.ID);
            }

            if (updated != null && updated.Count > 0)
            {
                BookletMgmtSessionSingleton.Instance.UpdateBookletContent(booklet.ID, updated, Authentication.Instance.LoggedOnUser.ID);
            }

            if (deleted != null && deleted.Count > 0)
            {
                BookletMgmtSessionSingleton.Instance.DeleteBookletContent(booklet.ID, deleted, Authentication.Instance.LoggedOnUser.ID);
            }

            this._wrapper.ResetStatus();
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.BOOKLET, NotificationType.UPDATE, booklet));
        }
        /// <summary>
        /// Scans every wrapper node for a section whose rebuilt path equals the folder path,
        /// ignoring case. If none matches, CreateNode builds the chain from the first node at level
        /// 1.
        /// </summary>
        private IBookletContent FindOrCreateNodeForPath(IFolderPath folderPath, int bookletId)
        {
            LinkedListNode<IBookletContent> tempNode = this._wrapper.First;

            while (tempNode != null)
            {
                LinkedListNode<IBookletContent> nextNode = tempNode.Next;

                bool sectionEqualsFolder = IsFolderPathEquivalentToNode(folderPath, tempNode);

                if (sectionEqualsFolder)
                {
                    return tempNode.Value;
                }

                tempNode = nextNode;
            }

            return CreateNode(this._wrapper.First, folderPath, 1, bookletId);
        }
        // If the node doesnt exist it creates a node in sections and returns
        // it so that it can then look for the next level section within it.
        private IBookletContent CreateNode(LinkedListNode<IBookletContent> firstNode, IFolderPath folderPath, int level, int bookletId)
        {
            // The level counts from 1 and indexes folderPath.Path. Nodes deeper than level are
            // skipped, and a node at level whose name matches, ignoring case, is returned if it is
            // the leaf or searched within one level down. A shallower node ends the parent's
            // children, so the missing section is inserted just before it. Example: for path A\B
            // with sections A(1) and C(1), A matches and the search moves to C at level 2. C is
            // shallower, so B(2) is added after A and returned.
            LinkedListNode<IBookletContent> tempNode = firstNode;
            var currFolder = folderPath.Path[level - 1];
            LinkedListNode<IBookletContent> returnNode;
            while (tempNode != null)
            {
                LinkedListNode<IBookletContent> nextNode = tempNode.Next;

                if (tempNode.Value.Level == level)
                {
                    if (string.Compare(currFolder.Name, tempNode.Value.Name, true) == 0)
                    {
                        if (folderPath.LeafFolder.Equals(currFolder))
                        {
                            return tempNode.Value;
                        }
                        else
                        {
                            return CreateNode(tempNode.Next, folderPath, level + 1, bookletId);
                        }
                    }

                    tempNode = nextNode;
                }
                else if (tempNode.Value.Level > level)
                {
                    tempNode = nextNode;
                    continue;
                }
                else // tempNode.Value.Level < level
                {
                    returnNode = _wrapper.Add(tempNode.Previous, CreateSection(currFolder.Name, level, bookletId));
                    this._wrapper.CorrectOrdering();
                    if (folderPath.LeafFolder.Equals(currFolder))
                    {
                        return returnNode.Value;
                    }
                    else
                    {
                        return CreateNode(returnNode.Next, folderPath, level + 1, bookletId);
                    }
                }
            }

            // When the list runs out, the section is appended at the end. CreateNode is called
            // again at the same level starting from that new node, which then matches by name and
            // is either returned or searched one level down.
            returnNode = _wrapper.Add(this._wrapper.Last, CreateSection(currFolder.Name, level, bookletId));
            this._wrapper.CorrectOrdering();
            return CreateNode(returnNode, folderPath, level, bookletId);
        }
        /// <summary>
        /// Builds a section entry with a fresh ID; the caller inserts it into the wrapper.
        /// </summary>
        private IBookletContent CreateSection(string sectionName, int level, int bookletID)
        {
            IBookletContent current = new BookletContentImpl(BookletContentType.Section);
            current.Name = sectionName;
            current.Level = level;
            current.BookletId = bookletID;
            current.ID = UidMgmtSessionSingleton.Instance.Session.GetUid("booklet");

            return current;
        }

        // Check if the node section  has the same path as the folderPath
        private bool IsFolderPathEquivalentToNode(IFolderPath folderPath, LinkedListNode<IBookletContent> node)
        {
            string pathRepesentationOfSection = string.Empty;
            string pathRepesentationOfPath = string.Empty;

            pathRepesentationOfSection = GetPathRepresentationOfSection(node);
            if (string.IsNullOrEmpty(pathRepesentationOfSection))
            {
                return false;
            }

            foreach (IFolderInfo folder in folderPath.Path)
            {
                pathRepesentationOfPath = pathRepesentationOfPath + folder.Name + "\\";
            }

            if (string.Compare(pathRepesentationOfPath, pathRepesentationOfSection, true) == 0)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Walks backwards from the section, putting the name of each earlier section at the next
        /// lower level in front. Example: Root(1), Sub(2), a document, then Leaf(3) gives "Leaf\",
        /// then "Sub\Leaf\", then "Root\Sub\Leaf\". Null means the start of the list was reached
        /// before level 1.
        /// </summary>
        private string GetPathRepresentationOfSection(LinkedListNode<IBookletContent> node)
        {
            if (node.Value.Type != BookletContentType.Section)
            {
                return null;
            }

            string pathRepresentation = node.Value.Name + "\\";
            int level = node.Value.Level - 1;

            while (level > 0)
            {
                if (node == null)
                {
                    CMSLogger.Logger.Warn("Fould null node when should have found a section of level " + level.ToString());
                    return null;
                }

                //go back a node.
                LinkedListNode<IBookletContent> previousNode = node.Previous;

                if (node.Value.Level == level && node.Value.Type == BookletContentType.Section)
                {
                    pathRepresentation = node.Value.Name + "\\" + pathRepresentation;
                    level--;
                }

                node = previousNode;
            }

            return pathRepresentation;
        }

        /// <summary>
        /// Inserts the documents in docList order, each one after the one before it, starting right
        /// after parentContent's node in the given wrapper. The level is one deeper than a section
        /// parent, or the same as a document parent.
        /// </summary>
        private void AddDocumentsToBooklet(IBooklet booklet, IBookletContent parentContent, List<IDocumentInfo> docList, BookletContentWrapper wrapper)
        {
            var nodeToAddAtPos = wrapper.Find(parentContent);
            if (nodeToAddAtPos == null)
            {
                CMSLogger.Logger.Error("Failed to add documents as node was not found");
                return;
            }

            foreach (var docToadd in docList)
            {
                var entry = new BookletContentImpl(BookletContentType.Document);
                entry.DocId = docToadd.ID;
                entry.BookletId = booklet.ID;
                entry.Name = FileSystemLayer.GetFileNameWithoutExtension(docToadd.Name);

                if (parentContent.Type == BookletContentType.Section)
                {
                    entry.Level = parentContent.Level + 1;
                }
                else // its a document, at the same level
                {
                    entry.Level = parentContent.Level;
                }

                var newVal = wrapper.Add(nodeToAddAtPos, entry);
                // The insertion point moves on only when Add returned a node, so the next document
                // follows the one just added.
                if (newVal != null)
                    nodeToAddAtPos = newVal;
            }
        }
    }
}

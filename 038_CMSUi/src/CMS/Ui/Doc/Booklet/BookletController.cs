/*
 * Backs a booklet editor. It holds the booklet, its contents as a flat linked list inside a
 * BookletContentWrapper, and a cache of document info keyed by document id, and turns view actions
 * into edits on that list. SetView has to run before any member that touches the wrapper, view or
 * cache, since they stay null until it loads the contents. Most edits change positions or levels
 * in the list, set Dirty, which raises DirtyEvent, and ask the view to refresh. Nothing reaches
 * the store until Save writes the booklet record and the new, updated and deleted contents. The
 * constructor subscribes to booklet updates and document deletes, so outside changes reload the
 * list or drop entries for deleted documents.
 */
using System.Collections.Generic;
using CMS.Business.Booklet;
using CMS.Business.Doc;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Ui.Notification;
using NotificationMgmtSessionSingleton = CMS.Ui.Notification.NotificationMgmtSessionSingleton;
using CMS.Ui.Util;
using CMS.Business.Exceptions;
using System.Windows.Forms;
using System;
using CMS.Util;
using CMS.Events;
using CMS.Business.Doc.Booklet;
using CMS.Business.DataDriven;
using CMS.Business.Domain;

namespace CMS.Ui.Doc.Booklet
{
    /// <summary>
    /// The tree is kept flat: each content carries a Level, and the children of an entry are the
    /// run of following entries with a greater level. Sections act as headings and documents as
    /// leaves.
    /// </summary>
    public class BookletController : IBookletController, INotificationSink
    {
        /// <summary>
        /// The field target puts NonSerialized on the event's backing field, so subscribers are
        /// left out when the controller is serialized.
        /// </summary>
        [field: NonSerialized]
        public event DirtyEventHandler DirtyEvent;
        [field: NonSerialized]
        public event RenameEventHandler RenameEvent;

        /// <summary>
        /// Top level of the outline: root sections sit at 1, and IndentLeft stops sections here and
        /// documents one level deeper.
        /// </summary>
        private readonly int LOWER_LEVEL = 1;
        private IBookletView view = null;

        private IBooklet booklet = null;
        private IDDInfoDescriptor infoDes = null;

        /// <summary>
        /// Holds document info for every document id used by the contents, plus the booklet
        /// separator sheet. The ids -1 and -2 are never looked up or stored here.
        /// </summary>
        private Dictionary<int, IDocumentInfo> idToDocDict = null;
        private BookletContentWrapper wrapper = null;

        private BookletControlState state = BookletControlState.BookletEditing;
        /// <summary>
        /// bookletDirty covers changes to the booklet record itself (name, separator sheet), so
        /// Save calls UpdateBooklet only when needed; dirty covers any unsaved change.
        /// </summary>
        private bool bookletDirty = false;
        private bool dirty = false;

        /// <summary>
        /// Cookies returned by the two Register calls in the constructor.
        /// </summary>
        private int notificationCookie = -1;
        private int archiveCookie = -1;

        IDDInfoDescriptor createInInfo = null;
        int createInFolder = -1;

        #region Constructors

        /// <summary>
        /// Registers for BOOKLET UPDATE and DOCUMENT DELETE notifications, which are both delivered
        /// to OnEvent.
        /// </summary>
        public BookletController()
        {
            notificationCookie =
                NotificationMgmtSessionSingleton.Session.Register(this, EnumUtil.GetDescription(NotificationClass.BOOKLET),
                NotificationType.UPDATE);

            archiveCookie =
                NotificationMgmtSessionSingleton.Session.Register(this, EnumUtil.GetDescription(NotificationClass.DOCUMENT),
                NotificationType.DELETE);
        }

        #endregion

        #region Properties
        public IBooklet Booklet
        {
            get
            {
                return booklet;
            }
        }

        public IDDInfoDescriptor InfoDes
        {
            get
            {
                return infoDes;
            }
        }

        /// <summary>
        /// Both create-in values are only stored by SetView and handed back here.
        /// </summary>
        public IDDInfoDescriptor CreateInInfo
        {
            get { return createInInfo; }
        }

        public int CreateInFolder
        {
            get { return createInFolder; }
        }

        #endregion

        #region Public Event Handlers
        /// <summary>
        /// createInInfo may be null; the other three references are required and an
        /// ArgumentException is thrown without message if any is missing. The contents are loaded
        /// by booklet ID, and the cache is built before the wrapper is handed to the view.
        /// </summary>
        public void SetView(IBookletView view, IDDInfoDescriptor infoDes, IBooklet booklet, BookletControlState state, IDDInfoDescriptor createInInfo, int createInFolder)
        {
            if(view == null || infoDes == null || booklet == null)
            {
                throw new ArgumentException();
            }

            this.view = view;
            this.booklet = booklet;
            this.state = state;
            this.infoDes = infoDes;
            this.createInFolder = createInFolder;
            this.createInInfo = createInInfo;

            List<IBookletContent> contents = BookletMgmtSessionSingleton.Instance.GetBookletContent(
                this.booklet.ID);

            wrapper = new BookletContentWrapper(contents);

            // Save clears the unsorted state (CorrectOrdering, MarkAllContentAsSorted, Unsorted =
            // false), so the editor opens dirty in order to offer that save.
            if(wrapper.ContainsUnsortedDocuments)
            {
                this.Dirty = true;
            }

            this.BuildDocList();

            view.SectionList = wrapper;
        }

        public BookletControlState State
        {
            get
            {
                return state;
            }
        }
        #endregion

        #region IBookletController Members

        /// <summary>
        /// The setter raises DirtyEvent on every assignment, even when the value is unchanged.
        /// </summary>
        public bool Dirty
        {
            get
            {
                return dirty;
            }
            set
            {
                dirty = value;

                if (DirtyEvent != null)
                {
                    DirtyEvent(this as IBookletView, new DirtyEventArgs(dirty));
                }
            }
        }

        /// <summary>
        /// Writes in this order: booklet record if renamed or its separator changed, then new,
        /// updated and deleted contents, then a local BOOKLET UPDATE broadcast. On any exception
        /// the error is logged, false is returned and Dirty keeps its value; writes that already
        /// ran are not undone here.
        /// </summary>
        public bool Save()
        {
            try
            {
                // Read first, so if there is no logged-on user nothing is written.
                int loggedOnUserID = Authentication.Instance.LoggedOnUser.ID;

                if (bookletDirty)
                {
                    BookletMgmtSessionSingleton.Instance.UpdateBooklet(booklet, loggedOnUserID);
                    bookletDirty = false;
                }

                // The wrapper is normalised before the New, Updated and Deleted lists are read.
                wrapper.CorrectOrdering();

                wrapper.MarkAllContentAsSorted();

                List<IBookletContent> added = wrapper.GetContent(ContentStatus.New);
                List<IBookletContent> updated = wrapper.GetContent(ContentStatus.Updated);
                List<IBookletContent> deleted = wrapper.GetContent(ContentStatus.Deleted);

                foreach (IBookletContent content in updated)
                {
                    ///even if it's marked as unsorted, it's fixed now
                    content.Unsorted = false;
                }

                // Each store call is made only for a non-empty list; null lists are tolerated.
                if (added != null && added.Count > 0)
                {
                    BookletMgmtSessionSingleton.Instance.CreateBookletContent(booklet.ID, added, loggedOnUserID);
                }

                if (updated != null && updated.Count > 0)
                {
                    BookletMgmtSessionSingleton.Instance.UpdateBookletContent(booklet.ID, updated, loggedOnUserID);
                }

                if (deleted != null && deleted.Count > 0)
                {
                    BookletMgmtSessionSingleton.Instance.DeleteBookletContent(booklet.ID, deleted, loggedOnUserID);
                }

                // Statuses are reset after the writes so the same entries are not sent again by
                // the next Save.
                wrapper.ResetStatus();

                EventSinkResponse.Instance.Respond(
                    new LocalObjectEventArgs(NotificationClass.BOOKLET, NotificationType.UPDATE, booklet));                
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to save booklet", e);
                return false;
            }
            
            // Reached only when every step above succeeded.
            this.Dirty = false;
            
            return true;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Rebuilds the cache from the current contents. Entries already cached are reused and
        /// others fetched from the master document session. Because the new dictionary replaces the
        /// old one, documents no longer referenced drop out. Example: old cache {5, 8}, content ids
        /// 5, 7, -1 and separator 9 give keys 5, 7, 9, where 5 is reused, 7 and 9 are fetched and 8
        /// is dropped.
        /// </summary>
        private void BuildDocList()
        {
            ///use a temp variable here, once we're  done processing, we want to
            ///switch this all over to the new list
            Dictionary<int, IDocumentInfo> tempIdToDocDict = new Dictionary<int, IDocumentInfo>();

            List<IBookletContent> contentLst = wrapper.Contents;
            foreach (var bookletContent in contentLst)
            {
                // On the first call idToDocDict is still null, so every id goes to the fetch
                // branch.
                if (idToDocDict != null && bookletContent.DocId != -1 && bookletContent.DocId != -2 && idToDocDict.ContainsKey(bookletContent.DocId))
                {
                    tempIdToDocDict[bookletContent.DocId] = idToDocDict[bookletContent.DocId];
                }
                else if (bookletContent.DocId != -2 && bookletContent.DocId != -1)
                {
                    tempIdToDocDict[bookletContent.DocId] = DocumentMgmtSessionSingleton.MasterSession.GetDocument(bookletContent.DocId, null);
                }
            }

            // The booklet-wide separator sheet is cached even though no content entry refers to
            // it.
            if (booklet.SeperatorSheetId != -1)
            {
                tempIdToDocDict[booklet.SeperatorSheetId] =
                    DocumentMgmtSessionSingleton.MasterSession.GetDocument(booklet.SeperatorSheetId, null);
            }

            idToDocDict = tempIdToDocDict;
        }

        /// <summary>
        /// Collects all descendants, grandchildren included, stopping at the first entry at the
        /// same or a shallower level. Example: levels S1, D2, S2, D3, S1 give three children for
        /// the first section. content must be in the list.
        /// </summary>
        private List<IBookletContent> GetChildren(IBookletContent content)
        {
            List<IBookletContent> children = new List<IBookletContent>();
            LinkedListNode<IBookletContent> current = wrapper.Find(content);
            int level = current.Value.Level;

            for (LinkedListNode<IBookletContent> iter = current.Next;
                iter != null && iter.Value.Level > level; iter = iter.Next)
            {
                children.Add(iter.Value);
            }

            return children;
        }

        private List<IBookletContent> GetParents(IBookletContent content)
        {
            List<IBookletContent> parents = new List<IBookletContent>();

            LinkedListNode<IBookletContent> current = wrapper.Find(content);
            int level = current.Value.Level;

            for (LinkedListNode<IBookletContent> iter = current.Previous;
                iter != null && iter.Value.Level < level; iter = current.Next)
            {
                parents.Add(iter.Value);
            }

            return parents;
        }

        /// <summary>
        /// Only DELETE events whose object is an IDocumentInfo lead to removal; every entry
        /// pointing at that document id is dropped.
        /// </summary>
        private void OnArchiveEvent(ObjectEventArgs newEvent)
        {
            if (newEvent.EventType != NotificationType.DELETE)
            {
                return;
            }

            IDocumentInfo info = newEvent.EventObject as IDocumentInfo;

            if (info == null)
            {
                return;
            }

            this.RemoveDocument(info.ID);
        }
        #endregion

        #region INotificationSink Members

        /// <summary>
        /// Dispatches by event class, compared case-insensitively: DOCUMENT goes to OnArchiveEvent,
        /// anything other than BOOKLET is ignored. A booklet event counts only if its object is
        /// this booklet or its int ID.
        /// </summary>
        void INotificationSink.OnEvent(ObjectEventArgs newEvent)
        {
            try
            {
                if (newEvent == null)
                {
                    return;
                }

                if (String.Compare(newEvent.EventClass, EnumUtil.GetDescription(NotificationClass.DOCUMENT), true) == 0)
                {
                    OnArchiveEvent(newEvent);
                    return;
                }

                if (String.Compare(newEvent.EventClass, EnumUtil.GetDescription(NotificationClass.BOOKLET), true) != 0)
                {
                    return;
                }

                // The booklet reference is replaced for a matching event of any type, before the
                // event type is checked.
                if (newEvent.EventObject is IBooklet && ((IBooklet)newEvent.EventObject).ID == booklet.ID)
                {
                    this.booklet = (IBooklet)newEvent.EventObject;
                }
                else if (newEvent.EventObject is int && (int)newEvent.EventObject == booklet.ID)
                {
                    this.booklet = BookletMgmtSessionSingleton.Instance.GetBooklet(booklet.ID);
                }
                else
                {
                    return;
                }

                switch (newEvent.EventType)
                {

                    case NotificationType.UPDATE:

                        // A reload builds a new wrapper from the store, so list edits not yet
                        // saved are replaced; Dirty is not changed here.
                        List<IBookletContent> contents = BookletMgmtSessionSingleton.Instance.GetBookletContent(booklet.ID);

                        this.wrapper = new BookletContentWrapper(contents);
                        BuildDocList();

                        this.view.SectionList = this.wrapper;

                        break;
                }
            }
            catch (Exception exc)
            {
                // Every exception is logged here and none reaches the notification session.
                CMSLogger.Logger.Error(exc);
            }
        }

        #endregion

        #region IBookletController Members

        public ContentStatus GetContentState(IBookletContent content)
        {
            return this.wrapper.GetStatus(content);
        }

        #endregion
        #region IBookletController Members

        /// <summary>
        /// Sets bookletDirty too, so Save sends the new name with UpdateBooklet. RenameEvent gets
        /// the booklet as sender.
        /// </summary>
        public void RenameBooklet(string newName)
        {
            this.booklet.Name = newName;
            this.bookletDirty = true;
            this.Dirty = true;

            if (this.RenameEvent != null)
            {
                this.RenameEvent.Invoke(this.booklet, new RenameEventArgs(newName));
            }
        }

        /// <summary>
        /// Deletes at once through the session rather than on Save, and broadcasts a DELETE; Dirty
        /// is not touched.
        /// </summary>
        public void DeleteBooklet()
        {
            BookletMgmtSessionSingleton.Instance.DeleteBooklet(booklet.ID, Authentication.Instance.LoggedOnUser.ID);
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.BOOKLET, NotificationType.DELETE, booklet));
        }

        /// <summary>
        /// Inserts the documents at parentContent, as children of a section or as siblings of a
        /// document. Each new node becomes the anchor for the next, so the documents stay in
        /// docList order. Example: parent section at level 2 and documents A, B give A and B at
        /// level 3, A first. The Name drops the file extension; DocumentName keeps it.
        /// </summary>
        public void AddDocuments(IBookletContent parentContent, List<IDocumentInfo> docList)
        {
            LinkedListNode<IBookletContent> addTo = this.wrapper.Find(parentContent);

            // A parent not found in the list is logged and nothing is added or marked dirty.
            if(addTo == null)
            {
                CMSLogger.Logger.Error("Failed to add documents as node was not found");
                return;
            }

            foreach (IDocumentInfo info in docList)
            {
                BookletContentImpl content = new BookletContentImpl(BookletContentType.Document);

                content.DocId = info.ID;
                content.BookletId = booklet.ID;
                content.Name = FileSystemLayer.GetFileNameWithoutExtension(info.Name);
                content.DocumentCreated = info.Created;
                content.DocumentModified = info.Modified;
                content.DocumentDate = info.DocumentDate;
                content.DocumentName = info.Name;

                if (parentContent.Type == BookletContentType.Section)
                {
                    content.Level = parentContent.Level + 1;
                }
                else
                {
                    content.Level = parentContent.Level;
                }
                
                // The passed info is cached directly without a fetch; an existing entry for that
                // id is kept.
                if(!this.idToDocDict.ContainsKey(info.ID))
                {
                    this.idToDocDict[info.ID] = info;
                }

                LinkedListNode<IBookletContent> newNode = this.wrapper.Add(addTo, content);
                // If Add returns null the anchor stays, so the next document is placed against the
                // same node.
                if(newNode != null)
                {
                    addTo = newNode;
                }
            }

            this.Dirty = true;
            this.view.RefreshContent();
        }

        /// <summary>
        /// Returns those of docList already in the cache. The cache also holds separator sheets, so
        /// those count as contained.
        /// </summary>
        public List<IDocumentInfo> ContainsDocument(List<IDocumentInfo> docList)
        {
            List<IDocumentInfo> contains = new List<IDocumentInfo>();
            foreach(IDocumentInfo docInfo in docList)
            {
                if(this.idToDocDict.ContainsKey(docInfo.ID))
                {
                    contains.Add(docInfo);
                }
            }

            return contains;
        }

        /// <summary>
        /// Falls back to a fetch for ids not cached, without storing the result.
        /// </summary>
        public IDocumentInfo GetDocument(int docId)
        {
            if(!this.idToDocDict.ContainsKey(docId))
            {
                return DocumentMgmtSessionSingleton.MasterSession.GetDocument(docId, null);
            }
            else
            {
                return this.idToDocDict[docId];
            }
        }

        /// <summary>
        /// A null parent means the root: the section goes to the end at level 1. Under a section
        /// below MAX_HEADING_DEPTH it becomes a child; otherwise a sibling. Example: a parent
        /// section already at MAX_HEADING_DEPTH gets a new section at that same level.
        /// </summary>
        public void AddSection(IBookletContent parentContent, string sectionName)
        {
            BookletContentImpl content = new BookletContentImpl(BookletContentType.Section);

            content.BookletId = booklet.ID;
            content.Name = sectionName;

            //add the new section to the end of first level if root node is selected
            if (parentContent == null)
            {
                content.Level = this.LOWER_LEVEL;
                this.wrapper.AddLast(content);
            }
            else
            {
                //add the new section to the same paragraph with parentNode
                if (parentContent.Type == BookletContentType.Section && parentContent.Level < CMS.Business.Doc.Booklet.BookletConstants.MAX_HEADING_DEPTH)
                {
                    content.Level = parentContent.Level + 1;
                }
                else
                {
                    content.Level = parentContent.Level; 
                }

                this.wrapper.Add(this.wrapper.Find(parentContent), content);
            }

            this.Dirty = true;
            this.view.RefreshContent();
        }

        /// <summary>
        /// Returns whatever the wrapper returns for content.
        /// </summary>
        public LinkedListNode<IBookletContent> Find(IBookletContent content)
        {
            return this.wrapper.Find(content);
        }

        /// <summary>
        /// Levels in contentList are relative and are offset by the anchor's level before
        /// insertion, changing the passed objects. Example: anchor at level 2 with items at 1 and 2
        /// gives 3 and 4. addToNode must not be null. The cache is rebuilt because the items may
        /// bring new document ids.
        /// </summary>
        public void Add(List<IBookletContent> contentList, LinkedListNode<IBookletContent>addToNode)
        {
            foreach(IBookletContent content in contentList)
            {
                content.Level += addToNode.Value.Level;
            }

            foreach (IBookletContent content in contentList)
            {
                // Each inserted node becomes the next anchor, keeping contentList order.
                addToNode = this.wrapper.Add(addToNode, content);
            }

            this.BuildDocList();
            this.Dirty = true;
            this.view.RefreshContent();
        }

        /// <summary>
        /// Sections with children need a Yes in a modal dialog; No skips only that section. Dirty
        /// is set and the selection cleared even when every entry was skipped.
        /// </summary>
        public void Remove(List<IBookletContent> contentList)
        {
            foreach (IBookletContent content in contentList)
            {
                if (content.Type == BookletContentType.Section && this.GetChildren(content).Count > 0)
                {
                    if (MessageBox.Show(
                        "The header " + content.Name + " contains sub documents/headers. Are you sure you want to delete it?",
                        DomainManager.Instance.Domain,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.No)
                    {
                        continue;
                    }
                }

                this.wrapper.Remove(content);
            }

            // Rebuilding drops cached documents that no entry refers to any more.
            this.BuildDocList();
            this.Dirty = true;
            this.view.ClearSelection();
            this.view.RefreshContent();
        }

        /// <summary>
        /// Sorts each section, then fixes ordering and the cache once for the whole batch.
        /// </summary>
        public void ReorderSection(List<IBookletContent> contentList, BookletSortAttribute sortAttribute, bool ascending)
        {
            foreach(IBookletContent content in contentList)
            {
                this.ReorderSection(content, sortAttribute, ascending);
            }

            this.wrapper.CorrectOrdering();
            this.BuildDocList();
            this.Dirty = true;
            this.view.RefreshContent();
        }

        /// <summary>
        /// Name uses natural ordering; the date attributes compare the documents found by DocId
        /// through GetDocument, cached or fetched. An unknown attribute throws, which the
        /// single-section ReorderSection logs as a warning.
        /// </summary>
        private int CompareBookletContent(IBookletContent x, IBookletContent y, BookletSortAttribute sortAttribute)
        {
            if(sortAttribute == BookletSortAttribute.Name)
            {
                return NaturalSortUtil.Compare(x.Name, y.Name);
            }

            if (sortAttribute == BookletSortAttribute.CreatedDate)
            {
                return DateTime.Compare(this.GetDocument(x.DocId).Created, this.GetDocument(y.DocId).Created);
            }
            
            if (sortAttribute == BookletSortAttribute.ModifiedDate)
            {
                return DateTime.Compare(this.GetDocument(x.DocId).Modified, this.GetDocument(y.DocId).Modified);
            }
            
            if (sortAttribute == BookletSortAttribute.DocumentDate)
            {
                return DateTime.Compare(this.GetDocument(x.DocId).DocumentDate, this.GetDocument(y.DocId).DocumentDate);
            }

            throw new CMSException("A valid BookletSortAttribute was not provided.");
        }

        /// <summary>
        /// Bubble sort of the run that starts right after parentNode. The run continues while the
        /// next entry has the same level as the first child and is not a section. A swap happens
        /// when the pair is out of the asked order; only the sign of the comparison counts, as
        /// NaturalSortUtil may return other magnitudes than -1 or 1. After a swap the same
        /// node is compared again, because child now points at the entry that moved back.
        /// parentNode.Next must not be null.
        /// </summary>
        public void BookletBubbleSort(LinkedListNode<IBookletContent> parentNode, BookletSortAttribute sortAttribute, bool ascending)
        {
            bool complete = false;
            
            while(!complete)
            {
                complete = true;
                LinkedListNode<IBookletContent> child = parentNode.Next;
            
                // The run ends at the first section or the first entry whose level differs from
                // the entry right after parentNode.
                while(child.Next != null && child.Next.Value.Level == parentNode.Next.Value.Level && child.Next.Value.Type != BookletContentType.Section)
                {
                    // With ascending, a sign of 1 means the left entry belongs after the right
                    // one, so the pair is swapped; descending swaps on -1. Equal entries (sign 0)
                    // never swap, so the loop ends.
                    if(Math.Sign(this.CompareBookletContent(child.Value, child.Next.Value, sortAttribute)) == 
                        (ascending ? 1 : -1))
                    {
                        wrapper.Move(child.Next.Value, child.Value);
                        complete = false;
                    }
                    else
                    {
                        child = child.Next;
                    }
                }
            }
        }

        /// <summary>
        /// Walks every descendant of the section and, wherever an entry and its next differ in
        /// level, sorts the run that follows. Example: S1(1), D(2), D(2), S2(2), D(3), D(3) sorts
        /// the two level-2 documents (stopping at S2) and the two level-3 documents under S2. A
        /// failing sort is logged and the walk goes on.
        /// </summary>
        public void ReorderSection(IBookletContent sectionBookletContent, BookletSortAttribute sortAttribute, bool ascending)
        {
            for (LinkedListNode<IBookletContent> child = Find(sectionBookletContent); child != null && child.Next != null && child.Next.Value.Level > sectionBookletContent.Level; child = child.Next)
            {
                if(child.Value.Level != child.Next.Value.Level)
                {
                    try
                    {
                        this.BookletBubbleSort(child, sortAttribute, ascending);
                    }
                    catch (Exception exception)
                    {
                        CMSLogger.Logger.Warn("Failed to sort booklet header contents", exception);
                    }
                }
            }
        }
        
        /// <summary>
        /// Entries are collected first and removed afterwards, since changing a LinkedList while
        /// enumerating it makes the enumerator throw.
        /// </summary>
        private void RemoveDocument(int documentId)
        {
            List<IBookletContent> removeList = new List<IBookletContent>();
            LinkedList<IBookletContent>.Enumerator bcEnum = this.wrapper.Enumerator;

            while(bcEnum.MoveNext())
            {
                if (bcEnum.Current.DocId != -1 && bcEnum.Current.DocId == documentId)
                {
                    removeList.Add(bcEnum.Current);
                }
            }

            foreach (IBookletContent bookletContent in removeList)
            {
                this.wrapper.Remove(bookletContent);
            }

            // Dirty and a refresh happen only when something was removed.
            if (removeList.Count > 0)
            {
                this.BuildDocList();
                this.Dirty = true;
                this.view.RefreshContent();
            }
        }
        #region Indent, Move, Adding Document Methods

        /// <summary>
        /// Places moveNode next to newParentContent, then sets its level: one below a section, same
        /// as a document otherwise. A section dropped after a deeper document keeps its own level.
        /// Example: a document moved to a level-2 section becomes level 3; to a level-3 document,
        /// level 3.
        /// </summary>
        public void MoveContent(IBookletContent newParentContent, IBookletContent moveNode)
        {
            this.wrapper.Move(newParentContent, moveNode);
 
            if (newParentContent.Type == BookletContentType.Section)
            {
                moveNode.Level = newParentContent.Level + 1;
            }
            else if (newParentContent.Type == BookletContentType.Document && moveNode.Type == BookletContentType.Section && newParentContent.Level > moveNode.Level)
            {
                ///this is a special case. We dont want to change the level
            }
            else
            {
                moveNode.Level = newParentContent.Level;
            }

            this.Dirty = true;
            this.view.RefreshContent();
        }
        
        /// <summary>
        /// Level is forced to 1 whatever the entry held before.
        /// </summary>
        public void MoveToFirst(IBookletContent moveNode)
        {
            this.wrapper.MoveFirst(moveNode);

            moveNode.Level = 1;
            
            this.Dirty = true;
            this.view.RefreshContent();
        }
        
        /// <summary>
        /// Nothing happens for the first entry. A document moves after the entry two back, one step
        /// up, or to the front if only one entry precedes it. Example: A, B, C with C moved gives
        /// A, C, B.
        /// </summary>
        public void MoveUp(IBookletContent content)
        {
            LinkedListNode<IBookletContent> node = wrapper.Find(content);

            if (node.Previous == null)
            {
                return;
            }

            if (content.Type == BookletContentType.Section)
            {
                // Looks back for the nearest entry at the same or a shallower level; if there is
                // none, the first entry becomes the target.
                LinkedListNode<IBookletContent> prevNode = wrapper.Find(content).Previous;

                for (; prevNode != null; prevNode = prevNode.Previous)
                {
                    if (prevNode.Value.Level == content.Level || prevNode.Value.Level < content.Level)
                    {
                        break;
                    }
                }

                MoveSectionAndContents(content, prevNode == null ? wrapper.First.Value : prevNode.Value);
                return;
            }

            if (node.Previous.Previous == null)
            {
                MoveToFirst(content);
            }
            else
            {
                MoveContent(node.Previous.Previous.Value, content);
            }

            this.Dirty = true;
            this.view.RefreshContent();
        }
        
        /// <summary>
        /// A section moves past the next entry at its level or shallower; a section whose block
        /// runs to the end of the list stays put.
        /// </summary>
        public void MoveDown(IBookletContent content)
        {
            LinkedListNode<IBookletContent> node = wrapper.Find(content);

            if (content.Type == BookletContentType.Section)
            {
                LinkedListNode<IBookletContent> nextNode = wrapper.Find(content).Next;

                for (; nextNode != null; nextNode = nextNode.Next)
                {
                    if ((nextNode.Value.Level == content.Level) || (nextNode.Value.Level < content.Level))
                    {
                        break;
                    }
                }

                if (nextNode != null)
                {
                    this.MoveSectionAndContents(content, nextNode.Value);
                }
            }
            else if (node.Next != null)
            {
                // The last document has no next entry to move after, so it stays in place.
                this.MoveContent(node.Next.Value, content);
                this.Dirty = true;
                this.view.RefreshContent();
            }
        }
        
        /// <summary>
        /// Finds the end of the target's block (the entry before the next one at the moving
        /// section's level or shallower, or null at list end), then moves the section and its
        /// descendants there one by one. Example: S1(1), Da(2), S2(1), Db(2), Dc(2) with target S2
        /// ends as S2, Db, Dc, S1, Da.
        /// </summary>
        private void MoveSectionAndContentsDown(IBookletContent movingContent, IBookletContent movingToContent)
        {
            int movingContentLevel = movingContent.Level;
            LinkedListNode<IBookletContent> movingContentNode = this.wrapper.Find(movingContent);
            if (movingContentNode.Value.Type != BookletContentType.Section)
            {
                return;
            }

            LinkedListNode<IBookletContent> nextNodeToMoveContentTo = wrapper.Find(movingToContent);
            LinkedListNode<IBookletContent> iterNode = wrapper.Find(movingToContent).Next;

            for (; iterNode != null; iterNode = iterNode.Next)
            {
                if ((iterNode.Value.Level == movingContentLevel) || (iterNode.Value.Level < movingContentLevel))
                {
                    break;
                }
            }

            // A null anchor means the target's block reaches the list end, so the first moved
            // entry goes last.
            nextNodeToMoveContentTo = iterNode == null ? null : iterNode.Previous;

            LinkedListNode<IBookletContent> iterChildNode = movingContentNode;

            int ctr = 0;

            while (iterChildNode != null)
            {
                // ctr skips the section itself. The block ends at the next entry at the section's
                // level or a shallower one, as in the upward move.
                if ((iterChildNode.Value.Level == movingContentLevel
                    || iterChildNode.Value.Level < movingContentLevel) && ctr > 0)
                {
                    break;
                }

                ctr++;

                IBookletContent prevMove = nextNodeToMoveContentTo == null ? null : nextNodeToMoveContentTo.Value;
                IBookletContent moveRelative = iterChildNode.Value;

                // Next is taken before the move because moving changes neighbours; the moved
                // value, not the node, becomes the next anchor.
                nextNodeToMoveContentTo = iterChildNode;
                iterChildNode = iterChildNode.Next;

                if (prevMove == null)
                {
                    this.wrapper.MoveLast(moveRelative);
                }
                else
                {
                    this.wrapper.Move(prevMove, moveRelative);
                }
            }

            // Re-numbers Order after the moves, which MoveSectionAndContents relies on to pick a
            // direction.
            this.wrapper.CorrectOrdering();
            this.Dirty = true;
            this.view.RefreshContent();
        }

        /// <summary>
        /// The direction comes from Order: a smaller target Order means upward. Upward, the block
        /// is inserted just before the target, in its own order. Example: S1(1), Da(2), S2(1),
        /// Db(2), moving S2 to S1, gives S2, Db, S1, Da.
        /// </summary>
        public void MoveSectionAndContents(IBookletContent movingContent, IBookletContent movingToContent)
        {
            int movingContentLevel = movingContent.Level;
            bool moveUp = movingContent.Order > movingToContent.Order;

            if (moveUp)
            {
                LinkedListNode<IBookletContent> movingContentNode = this.wrapper.Find(movingContent);
                if (movingContentNode == null || movingContentNode.Value.Type != BookletContentType.Section)
                {
                    return;
                }

                LinkedListNode<IBookletContent> moveRelative =
                    this.wrapper.Find(movingToContent);

                // The anchor is the entry before the target; null means the target is first, so
                // the section goes to the front.
                LinkedListNode<IBookletContent> prevNodeToMoveContentTo = moveUp ? moveRelative.Previous : moveRelative;

                LinkedListNode<IBookletContent> iterChildNode = movingContentNode;

                int ctr = 0;

                while (iterChildNode != null)
                {
                    if ((iterChildNode.Value.Level == movingContentLevel 
                        || iterChildNode.Value.Level < movingContentLevel) && ctr > 0)
                    {
                        break;
                    }

                    ctr++;

                    IBookletContent prevMove = prevNodeToMoveContentTo == null ? null : prevNodeToMoveContentTo.Value;
                    IBookletContent moveNode = iterChildNode.Value;

                    prevNodeToMoveContentTo = iterChildNode;
                    // Next is taken before the move for the same reason as in the downward move.
                    iterChildNode = iterChildNode.Next;

                    if (prevMove == null)
                    {
                        this.wrapper.MoveFirst(moveNode);
                    }
                    else
                    {
                        this.wrapper.Move(prevMove, moveNode);
                    }
                }

                this.wrapper.CorrectOrdering();
                this.Dirty = true;
                this.view.RefreshContent();
            }
            else
            {
                this.MoveSectionAndContentsDown(movingContent, movingToContent);
            }
        }
        
        /// <summary>
        /// Sections stop at LOWER_LEVEL, documents one level deeper. Only this entry changes; its
        /// children keep their levels. Example: a document at 2 stays, a section at 2 goes to 1.
        /// </summary>
        public void IndentLeft(IBookletContent content)
        {
            if (content.Level <= LOWER_LEVEL || (content.Type == BookletContentType.Document && content.Level <= LOWER_LEVEL + 1))
            {
                return;
            }

            content.Level--;
            this.Dirty = true;
            this.view.RefreshContent();
        }
        
        /// <summary>
        /// Indents only if some earlier entry is a section at the same level, and never past
        /// MAX_HEADING_DEPTH. Example: S(2) followed later by D(2) makes D level 3. With no such
        /// section nothing changes and Dirty is not set.
        /// </summary>
        public void IndentRight(IBookletContent content)
        {
            if (content.Level >= CMS.Business.Doc.Booklet.BookletConstants.MAX_HEADING_DEPTH)
            {
                return;
            }

            LinkedListNode<IBookletContent> node = wrapper.Find(content);

            for (LinkedListNode<IBookletContent> findFirstSec = node.Previous; findFirstSec != null; findFirstSec = findFirstSec.Previous)
            {

                if (findFirstSec.Value.Type == BookletContentType.Section && findFirstSec.Value.Level == content.Level)
                {
                    content.Level++;
                    this.view.RefreshContent();
                    this.Dirty = true;
                    return;
                }
            }
        }
        
        /// <summary>
        /// The booklet-wide sheet replaces every per-section sheet: each section's DocId is reset
        /// to -1. bookletDirty makes Save store the new SeperatorSheetId.
        /// </summary>
        public void AddBookletSectionSplitter(IDocumentInfo sectionSplitDoc)
        {
            this.booklet.SeperatorSheetId = sectionSplitDoc.ID;
            ///sectioning will now need to update
            this.bookletDirty = true;

            LinkedList<IBookletContent>.Enumerator bcEnum =
                this.wrapper.Enumerator;

            while(bcEnum.MoveNext())
            {
                IBookletContent bookletContent = bcEnum.Current;

                if (bookletContent.Type == BookletContentType.Section)
                {
                    bookletContent.DocId = -1;
                }
            }

            if(!this.idToDocDict.ContainsKey(sectionSplitDoc.ID))
            {
                this.idToDocDict[sectionSplitDoc.ID] = sectionSplitDoc;
            }
            
            ///mark the booklet as dirty
            this.Dirty = true;
            ///refresh the content
            this.view.RefreshContent();
        }

        /// <summary>
        /// Non-section entries are ignored. Only the content changes, so bookletDirty stays as it
        /// is.
        /// </summary>
        public void AddSectionSplitter(IBookletContent sectonContent, IDocumentInfo sectionSplitDoc)
        {
            if(sectonContent.Type != BookletContentType.Section)
            {
                return;
            }

            sectonContent.DocId = sectionSplitDoc.ID;

            if(!this.idToDocDict.ContainsKey(sectionSplitDoc.ID))
            {
                this.idToDocDict[sectionSplitDoc.ID] = sectionSplitDoc;
            }

            this.Dirty = true;
            this.view.RefreshContent();
        }

        /// <summary>
        /// Clears every section sheet and the booklet-wide sheet; bookletDirty makes Save store the
        /// cleared SeperatorSheetId.
        /// </summary>
        public void RemoveAllBookletSectionSplitter()
        {
            LinkedList<IBookletContent>.Enumerator bcEnum =
                this.wrapper.Enumerator;

            while (bcEnum.MoveNext())
            {
                IBookletContent bookletContent = bcEnum.Current;

                if (bookletContent.Type == BookletContentType.Section)
                {
                    bookletContent.DocId = -1;
                }
            }
            
            this.booklet.SeperatorSheetId = -1;
            this.Dirty = true;
            this.bookletDirty = true;

            this.view.RefreshContent();
        }

        /// <summary>
        /// With no booklet-wide sheet the section gets -1, the same value the booklet-wide methods
        /// use; with one it gets -2, kept apart from -1. BuildDocList skips both.
        /// </summary>
        public void RemoveSectionSplitter(IBookletContent sectonContent)
        {
            if (sectonContent.Type != BookletContentType.Section)
            {
                return;
            }


            if(booklet.SeperatorSheetId == -1)
            {
                sectonContent.DocId = -1;
            }
            else
            {
                sectonContent.DocId = -2;
            }

            this.Dirty = true;
            this.view.RefreshContent();
        }

        /// <summary>
        /// Refreshes only this content in the view instead of the whole list.
        /// </summary>
        public void Rename(IBookletContent content, string name)
        {
            content.Name = name;
            this.Dirty = true;
            this.view.RefreshContent(content);
        }

        #endregion
        #endregion

        #region IBookletController Members


        /// <summary>
        /// Keyed by content entry; computed by the wrapper from the current list.
        /// </summary>
        public Dictionary<IBookletContent, string> GenerateHeaderNumbering()
        {
            return this.wrapper.GenerateHeaderNumbering();
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Text;

using CMS.Business.Doc;
using CMS.Business.Doc.Booklet;

namespace CMS.Business.Booklet
{
    /// <summary>
    /// Booklet content wrapper is a doubly linked list which allows manipulation of contents
    /// by updating their parents
    /// </summary>
    [Serializable]
    public class BookletContentWrapper
    {
        /// <summary>
        /// The content wrapper wraps the actual content in order to track status
        /// </summary>
        [Serializable]
        public class ContentWrapper : IBookletContent, ICloneable
        {
            private ContentStatus status = ContentStatus.Normal;
            private IBookletContent content = null;

            public ContentWrapper(IBookletContent content)
            {
                this.content = content;
            }

            public ContentStatus Status
            {
                get { return status; }
                // Once an entry is New it stays New until ResetStatus, so an added-then-edited
                // entry is still inserted rather than updated.
                set 
                {
                    //Set New should never change
                    if ( status == ContentStatus.New )
                    {
                        return;
                    }
                    status = value;
                }
            }

            public IBookletContent InnerContent
            {
                get { return content; }
            }

            public void ResetStatus()
            {
                status = ContentStatus.Normal;
            }

            #region IBookletContent Members

            public int ID
            {
                get
                {
                    return content.ID;
                }
                // The ID setter does nothing, so the wrapped content's ID cannot be changed
                // through the wrapper.
                set
                {
                }
            }

            public string Name
            {
                get
                {
                    return content.Name;
                }
                set
                {
                    //only set new if needed
                    status = status == ContentStatus.New ? ContentStatus.New : ContentStatus.Updated;
                    content.Name = value;
                }
            }

            public int BookletId
            {
                get
                {
                    return content.BookletId;
                }
                set
                {
                    //only set new if needed
                    status = status == ContentStatus.New ? ContentStatus.New : ContentStatus.Updated;
                    content.BookletId = value;
                }
            }

            public int Level
            {
                get
                {
                    return content.Level;
                }
                set
                {
                    //only set new if needed
                    status = status == ContentStatus.New ? ContentStatus.New : ContentStatus.Updated;
                    content.Level = value;
                }
            }

            public int Order
            {
                get
                {
                    return content.Order;
                }
                set
                {
                    // Returning early on an unchanged order keeps CorrectOrdering from marking
                    // every entry as Updated.
                    if (content.Order == value)
                    {
                         return;
                    }
                    //only set new if needed
                    status = status == ContentStatus.New ? ContentStatus.New : ContentStatus.Updated;
                    content.Order = value;
                }
            }

            public int DocId
            {
                get
                {
                    return content.DocId;
                }
                set
                {
                    //only set new if needed
                    status = status == ContentStatus.New ? ContentStatus.New : ContentStatus.Updated;
                    content.DocId = value;
                }
            }

            public string DocumentName
            {
                get
                {
                    return content.DocumentName;
                }
                set
                {
                    //Document name is not saved - no need to set dirty
                    content.DocumentName = value;
                }
            }

            public DateTime DocumentCreated
            {
                get
                {
                    return content.DocumentCreated;
                }
                set
                {
                    //Created date is not saved - no need to set dirty
                    content.DocumentCreated = value;
                }
            }

            public DateTime DocumentModified
            {
                get
                {
                    return content.DocumentModified;
                }
                set
                {
                    //Modified date is not saved - no need to set dirty
                    content.DocumentModified = value;
                }
            }

            public DateTime DocumentDate
            {
                get
                {
                    return content.DocumentDate;
                }
                set
                {
                    //Document Date is dynamically set - no need to set dirty
                    content.DocumentDate = value;
                }
            }

            public bool Unsorted
            {
                get { return content.Unsorted; }
                set
                {
                    //only set new if needed
                    status = status == ContentStatus.New ? ContentStatus.New : ContentStatus.Updated;
                    content.Unsorted = value;
                }
            }

            public BookletContentType Type
            {
                get { return content.Type; }
            }
            #endregion

            #region ICloneable Members

            /// <summary>
            /// The clone wraps a cloned inner content and keeps the same status, so later edits to
            /// the clone do not affect the original.
            /// </summary>
            public object Clone()
            {
                IBookletContent wrapper = content.Clone() as IBookletContent;
                BookletContentWrapper.ContentWrapper clone = new BookletContentWrapper.ContentWrapper(wrapper);
                clone.status = status;

                return clone;
            }

            #endregion

            public string DocumentTocPages
            {
                get { return content.DocumentTocPages; }
                set
                {
                    //only set new if needed
                    status = status == ContentStatus.New ? ContentStatus.New : ContentStatus.Updated;
                    content.DocumentTocPages = value;
                }
            }

            public override string ToString()
            {
                return string.Format("{0}:{1}", this.Name, this.Type);
            }


            /// <summary>
            /// Equality follows the same ID-only rule as BookletContentImpl, so a wrapper and its
            /// raw content compare equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                return obj is IBookletContent ? (obj as IBookletContent).ID == this.ID : false;
            }

            public override int GetHashCode()
            {
                return ID;
            }
        }

        
        //The content list for the booklet
        private LinkedList<IBookletContent> contentList = new LinkedList<IBookletContent>();
        //Maps each content to its wrapper
        private Dictionary<IBookletContent, ContentWrapper> bookToContentDict = new Dictionary<IBookletContent, ContentWrapper>();
        //Contents that have been deleted by the user
        private List<IBookletContent> deletedContentList = new List<IBookletContent>();

        /// <summary>
        /// Constructs a new BookletContentWrapper with a given content list
        /// </summary>
        /// <param name="contentList">The list of content for the booklet</param>
        public BookletContentWrapper(List<IBookletContent> contentList)
        {
            SetOrdering(contentList);
        }

        #region Linked List methods
        public LinkedListNode<IBookletContent> First
        {
            get { return contentList.First; }
        }

        public LinkedListNode<IBookletContent> Last
        {
            get { return contentList.Last; }
        }

        public LinkedList<IBookletContent>.Enumerator Enumerator
        {
            get { return contentList.GetEnumerator(); }
        }

        /// <summary>
        /// Sets the documents ordering to the given content list by clearing out
        /// the current list and adding the given contents
        /// </summary>
        /// <param name="contents">The contents to set as the order</param>
        public void SetOrdering(List<IBookletContent> contents)
        {
            // Deleted entries are cleared only when the list starts out empty, which is the first
            // load. Reordering an existing list keeps them so they can still be removed from
            // storage.
            bool reset = contentList.Count != 0;
            contentList.Clear();
            if (!reset)
            {
                deletedContentList.Clear();
            }
           
            foreach (IBookletContent content in contents)
            {
                // Contents that are already wrappers are reused, so their status survives a
                // reorder. Raw contents start as Normal.
                ContentWrapper wrapper = content is ContentWrapper ? content as ContentWrapper: new ContentWrapper(content);

                contentList.AddLast(wrapper);
                // The key is the content as passed in, which is the wrapper itself when the
                // content is already wrapped.
                bookToContentDict[content] = wrapper;
            }
        }

        /// <summary>
        /// Corrects node ordering in cases where content is added in a strange 
        /// order and contents should be renumbered sequentially
        /// </summary>
        public void CorrectOrdering()
        {
            // Renumbers from 1 in list order. Through the wrapper's Order setter, only entries
            // whose order actually changes become Updated.
            LinkedList<IBookletContent>.Enumerator i = contentList.GetEnumerator();
            int count = 1;
            while (i.MoveNext())
            {
                IBookletContent content = i.Current;
                content.Order = count++;
            }
        }

        /// <summary>
        /// Adds a new content into the list after the given node
        /// </summary>
        /// <param name="beforeNode">The node that the new content should come after</param>
        /// <param name="newContent">The new content to add</param>
        /// <returns>The node containing the new content</returns>
        public LinkedListNode<IBookletContent> Add(LinkedListNode<IBookletContent> beforeNode, IBookletContent newContent)
        {
            ContentWrapper wrapper = new ContentWrapper(newContent);
            wrapper.Status = ContentStatus.New;
            LinkedListNode <IBookletContent>node = null;

            // A null node inserts at the head, so this covers "insert before everything".
            if (beforeNode == null)
            {
                node = contentList.AddFirst(wrapper);
            }
            else
            {
                node = contentList.AddAfter(beforeNode, wrapper);
            }
            bookToContentDict[newContent] = wrapper;
            return node;
        }

        /// <summary>
        /// Adds new content to the first place in the list
        /// </summary>
        /// <param name="newContent">The new content to be added at the front</param>
        /// <returns>The node containing the new content</returns>
        public LinkedListNode<IBookletContent> AddFirst(IBookletContent newContent)
        {
            ContentWrapper wrapper = new ContentWrapper(newContent);
            wrapper.Status = ContentStatus.New;
            LinkedListNode<IBookletContent> node = contentList.AddFirst(wrapper);
            bookToContentDict[newContent] = wrapper;

            return node;
        }

        /// <summary>
        /// Adds new content to the end of the content list
        /// </summary>
        /// <param name="newContent">The new content to be added at the end</param>
        /// <returns>The node containing the new content</returns>
        public LinkedListNode<IBookletContent> AddLast(IBookletContent newContent)
        {
            ContentWrapper wrapper = new ContentWrapper(newContent);
            wrapper.Status = ContentStatus.New;
            LinkedListNode<IBookletContent> node = contentList.AddLast(wrapper);
            bookToContentDict[newContent] = wrapper;

            return node;
        }

        /// <summary>
        /// Moves one node after another
        /// </summary>
        /// <param name="newParentContent">The content to move after</param>
        /// <param name="newContent">The content to be moved</param>
        public void Move(IBookletContent newParentContent, IBookletContent newContent)
        {
            // Both contents must be present. Find returns null for a missing one and the
            // LinkedList calls then throw. Find matches through Equals, so the first entry with an
            // equal ID is the one moved.
            LinkedListNode<IBookletContent> parent = Find(newParentContent);
            LinkedListNode<IBookletContent> node = Find(newContent);

            contentList.Remove(node);
            contentList.AddAfter(parent, node);
        }

        /// <summary>
        /// Moves content to the top of the list
        /// </summary>
        /// <param name="content">The content to be moved to the top</param>
        public void MoveFirst(IBookletContent content)
        {
            LinkedListNode<IBookletContent> node = Find(content);

            contentList.Remove(node);
            contentList.AddFirst(node);
        }

        /// <summary>
        /// Moves content to the end of the list
        /// </summary>
        /// <param name="content">The content to be moved to the bottom</param>
        public void MoveLast(IBookletContent content)
        {
            LinkedListNode<IBookletContent> node = Find(content);

            contentList.Remove(node);
            contentList.AddLast(node);
        }

        /// <summary>
        /// Marks the given content as deleted and removes it from the list
        /// Note: The content will be placed in the DeletedContents list for later removal from DB
        /// </summary>
        /// <param name="deleteContent">The content to delete</param>
        public void Remove(IBookletContent deleteContent)
        {
            // deleteContent must be a ContentWrapper from this list, otherwise the cast yields
            // null and this throws. The inner content is what is kept for deletion.
            LinkedListNode<IBookletContent> node = Find(deleteContent);
            (deleteContent as ContentWrapper).Status = ContentStatus.Deleted;
            contentList.Remove(node);
            bookToContentDict.Remove(deleteContent);

            deletedContentList.Add((deleteContent as ContentWrapper).InnerContent);
        }

        /// <summary>
        /// Finds the node in the list containing the given content
        /// </summary>
        /// <param name="content">The content to look for</param>
        /// <returns>The node containing the content or null</returns>
        public LinkedListNode<IBookletContent> Find(IBookletContent content)
        {
            return contentList.Find(content);
        }

        /// <summary>
        /// Gets the given contents status
        /// </summary>
        /// <param name="content">The content to get status</param>
        /// <returns>The status of the content</returns>
        public ContentStatus GetStatus(IBookletContent content)
        {
            return (content as ContentWrapper).Status;
        }

        /// <summary>
        /// Gets all content of the given status
        /// </summary>
        /// <param name="status">The status to get content for</param>
        /// <returns>A list of all content with the given status</returns>
        public List<IBookletContent> GetContent(ContentStatus status)
        {
            // Deleted entries are returned as the live internal list, not a copy.
            if (status == ContentStatus.Deleted)
            {
                return deletedContentList;
            }
            List<IBookletContent> contents = new List<IBookletContent>();

            LinkedList<IBookletContent>.Enumerator i = contentList.GetEnumerator();
            while (i.MoveNext())
            {
                IBookletContent content = i.Current;
                // Contents are returned unwrapped, as in Contents.
                if ((content as ContentWrapper).Status == status)
                {
                    contents.Add((content as ContentWrapper).InnerContent);
                }
            }
            return contents;
        }

        /// <summary>
        /// Resets each content back to Normal status and clears the deleted content
        /// Note: should be called when the wrapper reflects actual stored state
        /// </summary>
        public void ResetStatus()
        {
            deletedContentList.Clear();

            LinkedList<IBookletContent>.Enumerator i = contentList.GetEnumerator();
            while (i.MoveNext())
            {
                ContentWrapper wrapper = i.Current as ContentWrapper;
                wrapper.ResetStatus();
            }
        }

        /// <summary>
        /// True of booklet contains unsorted documents
        /// </summary>
        public bool ContainsUnsortedDocuments
        {

            get
            {
                LinkedList<IBookletContent>.Enumerator i = contentList.GetEnumerator();
                while (i.MoveNext())
                {
                    IBookletContent content = i.Current;
                    if ((content as ContentWrapper).InnerContent.Unsorted)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Marks all content as sorted
        /// </summary>
        public void MarkAllContentAsSorted()
        {
            LinkedList<IBookletContent>.Enumerator i = contentList.GetEnumerator();
            while (i.MoveNext())
            {
                IBookletContent content = i.Current;
                if ((content as ContentWrapper).InnerContent.Unsorted)
                {
                    (content as ContentWrapper).InnerContent.Unsorted = false;

                    // A New entry keeps New, and one that is already Updated needs no change.
                    if ((content as ContentWrapper).Status == ContentStatus.Normal)
                    {
                        (content as ContentWrapper).Status = ContentStatus.Updated;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the inner contents
        /// </summary>
        public List<IBookletContent> InnerContents 
        {
            // Unlike Contents, this returns the ContentWrapper objects, which are needed for
            // Remove and GetStatus.
            get
            {
                List<IBookletContent> contents = new List<IBookletContent>();
                LinkedList<IBookletContent>.Enumerator i = contentList.GetEnumerator();
                while(i.MoveNext())
                {
                    contents.Add(i.Current);
                }
                return contents;
            }
        }
        #endregion

        /// <summary>
        /// Gets the contents as BookletContentImpl objects as opposed to the ContentWrapper object that is used to maintain
        /// the state of the booklet contents for editing purposes.
        /// </summary>
        public List<IBookletContent> Contents
        {
            get
            {
                List<IBookletContent> contents = new List<IBookletContent>();
                LinkedList<IBookletContent>.Enumerator i = contentList.GetEnumerator();
                while (i.MoveNext())
                {
                    contents.Add((i.Current as ContentWrapper).InnerContent);
                }
                return contents;
            }
        }


        #region Doc Head Numbering
        /// <summary>
        /// Generates the header numbering for each docheader
        /// </summary>
        /// <returns>Returns a dictionary containing the doc header and its number</returns>
        public Dictionary<IBookletContent, string> GenerateHeaderNumbering()
        {
            Dictionary<IBookletContent, string> dict = new Dictionary<IBookletContent, string>();

            // Counters exist for up to 10 levels, but GenerateHeading resets only indexes below 9.
            // Level must be at least 1.
            int[] levels = new int[10];
            LinkedList<IBookletContent>.Enumerator i = contentList.GetEnumerator();
            while (i.MoveNext())
            {
                IBookletContent content = i.Current;

                if (content.Type != BookletContentType.Section || content.Level > BookletConstants.MAX_HEADING_DEPTH)
                {
                    continue;
                }

                dict[content] = GenerateHeading(content, levels);
            }

            return dict;
        }

         /// <summary>
        /// Generates the header numbering for each docheader
        /// </summary>
        /// <param name="contentList">The list of booklet or folder contents.</param>
        /// <param name="startIndex">The level (1, 2, 3, ... ) that the first content in the list will be defined at (meaning it's just a number)</param>
        /// <returns>Returns a dictionary containing the doc header and its number</returns>
        public static Dictionary<IBookletContent, string> GenerateHeaderNumbering(List<IBookletContent> contentList, int startIndex)
        {
            Dictionary<IBookletContent, string> dict = new Dictionary<IBookletContent, string>();

            int[] levels = new int[10];
            // Starting level 1 at startIndex-1 makes the first top-level section number
            // startIndex. For example, startIndex 3 gives "3", then "3.1".
            levels[0] = startIndex -1;
            List<IBookletContent>.Enumerator i = contentList.GetEnumerator();
            while (i.MoveNext())
            {
                IBookletContent content = i.Current;

                if (content.Type != BookletContentType.Section || content.Level > BookletConstants.MAX_HEADING_DEPTH)
                {
                    continue;
                }

                dict[content] = GenerateHeading(content, levels);
            }

            return dict;
        }

        /// <summary>
        /// Increments the counter at this level, joins the counters for levels 1..Level with dots,
        /// then zeroes deeper counters so a new parent restarts its children. For example, levels
        /// 1,2,2,1,2 give 1, 1.1, 1.2, 2, 2.1.
        /// </summary>
        private static string GenerateHeading(IBookletContent content, int[] levels)
        {
            levels[content.Level - 1]++;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < content.Level; i++)
            {
                sb.Append(levels[i].ToString());
                if ((i + 1) < content.Level)
                {
                    sb.Append(".");
                }
            }
            for (int i = content.Level; i < 9; i++)
            {
                levels[i] = 0;
            }
            return sb.ToString();
        }

        #endregion
    }
}

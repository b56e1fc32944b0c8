/*
 * Contract for a controller that edits a booklet's tree of contents on behalf of an IBookletView.
 * SetView binds the controller to a view, booklet, descriptor, control state and creation
 * location. Contents sit in LinkedListNode entries, so Find yields the node that Add then appends
 * after. Callers can move, indent, reorder, rename, remove and add sections, documents and section
 * splitters. Unsaved-change state is exposed through Dirty and DirtyEvent, and Save returns a
 * bool.
 */
using CMS.Business.Booklet;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.DataDriven.Case;
using CMS.Business.Doc;
using CMS.Events;
using System.Collections.Generic;

namespace CMS.Ui.Doc.Booklet
{
    public interface IBookletController
    {
        void MoveSectionAndContents(IBookletContent moving, IBookletContent movingTo);

        /// <summary>
        /// The node passed here is the kind Find returns, so callers locate an anchor first and
        /// then append the given contents after it.
        /// </summary>
        void Add(List<IBookletContent> appendConent, LinkedListNode<IBookletContent> appendToNode);
        LinkedListNode<IBookletContent> Find(IBookletContent content);

        /// <summary>
        /// The createInInfo and createInFolder arguments are exposed again afterwards as
        /// CreateInInfo and CreateInFolder.
        /// </summary>
        void SetView(IBookletView view, IDDInfoDescriptor infoDes, IBooklet booklet, BookletControlState state,
                            IDDInfoDescriptor createInInfo, int createInFolder);

        BookletControlState State { get; }
        IBooklet Booklet { get; }
        IDDInfoDescriptor InfoDes { get; }
        IDDInfoDescriptor CreateInInfo { get; }
        int CreateInFolder { get; }

        void RenameBooklet(string newName);

        void DeleteBooklet();

        void AddDocuments(IBookletContent parentContent, List<IDocumentInfo> docList);

        void AddSection(IBookletContent parentContent, string sectionName);

        void Rename(IBookletContent content, string name);

        void Remove(List<IBookletContent> contentList);

        ContentStatus GetContentState(IBookletContent content);

        void AddBookletSectionSplitter(IDocumentInfo sectionSplitDoc);

        void AddSectionSplitter(IBookletContent sectonContent, IDocumentInfo sectionSplitDoc);

        /// <summary>
        /// Returns a map from content items to header-number strings rather than storing numbering
        /// on the contents.
        /// </summary>
        Dictionary<IBookletContent, string> GenerateHeaderNumbering();

        List<IDocumentInfo> ContainsDocument(List<IDocumentInfo> docList);

        IDocumentInfo GetDocument(int docId);

        void RemoveAllBookletSectionSplitter();

        void RemoveSectionSplitter(IBookletContent sectonContent);

        void MoveContent(IBookletContent newParentContent, IBookletContent content);

        void MoveUp(IBookletContent content);

        void MoveDown(IBookletContent content);

        void IndentLeft(IBookletContent content);

        void IndentRight(IBookletContent content);

        /// <summary>
        /// Orders the given contents by a BookletSortAttribute, ascending when the flag is true.
        /// </summary>
        void ReorderSection(List<IBookletContent> content, BookletSortAttribute sortAttribute, bool ascending);

        /// <summary>
        /// Dirty is settable, so callers can set or clear it directly as well as listen for
        /// DirtyEvent.
        /// </summary>
        bool Dirty { get; set; }

        bool Save();

        event DirtyEventHandler DirtyEvent;
        event RenameEventHandler RenameEvent;
    }
}

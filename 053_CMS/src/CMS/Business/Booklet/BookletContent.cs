/*
 * Describes one entry in a booklet's contents. An entry is either a section or a document, and
 * Level and Order place it in the contents. The document fields carry the name and dates used for
 * sorting. The enums list entry statuses, entry kinds and sort attributes, and their Description
 * attributes hold display text.
 */
using System;

namespace CMS.Business.Booklet
{
    public interface IBookletContent : ICloneable
    {
        int ID { get; set; }
        int BookletId { get; set; }
        string Name { get; set; }
        int Level { get; set; }
        int Order { get; set; }
        int DocId { get; set;}
        string DocumentName { get; set; }
        DateTime DocumentCreated { get; set; }
        DateTime DocumentModified { get; set; }
        DateTime DocumentDate { get; set; }
        /// <summary>
        /// Entries marked Unsorted keep their place rather than follow the chosen sort attribute.
        /// </summary>
        bool Unsorted { get; set; }
        /// <summary>
        /// Type has only a getter here, so each implementer decides whether an entry is a Section
        /// or a Document.
        /// </summary>
        BookletContentType Type { get; }

        /// <summary>
        /// Page ranges shown for this entry on the contents page.
        /// </summary>
        string DocumentTocPages { get; set; }
    }

    public enum ContentStatus
    {
        Normal,
        New,
        Updated,
        Deleted
    }

    public enum BookletContentType
    {
        [System.ComponentModel.Description("Section")]
        Section,
        [System.ComponentModel.Description("Document")]
        Document
    }

    /// <summary>
    /// Each value's Description holds readable text for that sort choice.
    /// </summary>
    public enum BookletSortAttribute
    {
        [System.ComponentModel.Description("Date document was created")]
        CreatedDate,
        [System.ComponentModel.Description("Document Date")]
        DocumentDate,
        [System.ComponentModel.Description("Date document was last modified")]
        ModifiedDate,
        [System.ComponentModel.Description("Name of document")]
        Name,
    }
}

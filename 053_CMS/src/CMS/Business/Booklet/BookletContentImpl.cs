/*
 * Represents one entry of a booklet, either a section heading or a document, with its position
 * (Level, Order), owning booklet, document id and document metadata. The entry type is fixed by
 * the constructor, and the Name setter trims long names. Equality and hashing use only ID, so two
 * entries are interchangeable in dictionaries and lists whenever their IDs match. Clone builds a
 * new instance of the same type and copies most of the fields.
 */
using System;

using CMS.Business.Doc;
using CMS.Business.Doc.Booklet;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Util;

namespace CMS.Business.Booklet
{
    /// <summary>
    /// Implements IBookletContent
    /// </summary>
    [Serializable]
    public class BookletContentImpl : IBookletContent,ICloneable
    {
        /// <summary>
        /// Stays -1 until assigned, so all unsaved entries share ID -1 and therefore compare equal
        /// to one another under Equals.
        /// </summary>
        private int id = -1;
        private string name = string.Empty;
        private int bookletId = -1;
        private int level = -1;
        private int order = -1;
        private int docId = -1;
        private string documentName = string.Empty;
        /// <summary>
        /// These three dates start at DateTimeUtil.MIN_VALUE_UTC until they are set.
        /// </summary>
        private DateTime documentCreated = DateTimeUtil.MIN_VALUE_UTC;
        private DateTime documentModified= DateTimeUtil.MIN_VALUE_UTC;
        private DateTime documentDate= DateTimeUtil.MIN_VALUE_UTC;

        private bool unsorted = false;

        /// <summary>
        /// The constructor overwrites this default, and Type has no setter, so an entry cannot
        /// change between section and document after it is created.
        /// </summary>
        private BookletContentType type = BookletContentType.Section;

        private string documentTocPages = string.Empty;

        public BookletContentImpl(BookletContentType type)
        {
            this.type = type;
        }

        #region IBookletContent Members

        public int ID
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                // Keeps at most 200 characters, so a 250-character name stores only its first 200.
                // A null value throws when Length is read.
                this.name = value.Length > 200 ? value.Substring(0, 200) : value;
            }
        }

        public int BookletId
        {
            get
            {
                return this.bookletId;
            }
            set
            {
                this.bookletId = value;
            }
        }

        public int Level
        {
            get
            {
                return this.level;
            }
            set
            {
                this.level = value;
            }
        }

        public int Order
        {
            get
            {
                return this.order;
            }
            set
            {
                this.order = value;
            }
        }

        public int DocId
        {
            get
            {
                return this.docId;
            }
            set
            {
                this.docId = value;
            }
        }

        public string DocumentName
        {
            get
            {
                return this.documentName;
            }
            set
            {
                this.documentName = value;
            }
        }

        public DateTime DocumentCreated
        {
            get
            {
                return this.documentCreated;
            }
            set
            {
                this.documentCreated = value;
            }
        }

        public DateTime DocumentModified
        {
            get
            {
                return this.documentModified;
            }
            set
            {
                this.documentModified = value;
            }
        }

        public DateTime DocumentDate
        {
            get
            {
                return this.documentDate;
            }
            set
            {
                this.documentDate=value;
            }
        }

        public bool Unsorted
        {
            get
            {
                return this.unsorted;
            }
            set
            {
                this.unsorted=value;
            }
        }

        public BookletContentType Type
        {
            get
            {
                return type;
            }
        }

        public string DocumentTocPages
        {
            get { return documentTocPages; }
            set { documentTocPages = value; }
        }
        #endregion

        public override string ToString()
        {
            // Produces "name:description:level", where the middle part is the enum description of
            // the entry type.
            return name + ":" + EnumUtil.GetDescription(type) + ":" + level.ToString();
        }

        public override bool Equals(object obj)
        {
            // Any IBookletContent implementation with the same ID counts as equal, not only this
            // class.
            return obj is IBookletContent ? (obj as IBookletContent).ID == this.ID : false;
        }

        public override int GetHashCode()
        {
            // Returns the ID itself, which keeps the hash consistent with Equals.
            return ID;
        }

        #region ICloneable Members

        /// <summary>
        /// Unsorted and DocumentTocPages are not copied, so the clone has their defaults (false and
        /// empty). The name already has at most 200 characters, so the setter leaves it unchanged.
        /// </summary>
        public object Clone()
        {
            BookletContentImpl bookletContent = new BookletContentImpl(this.type);
            bookletContent.BookletId = bookletId;
            bookletContent.DocId = docId;
            bookletContent.ID = id;
            bookletContent.Level = level;
            bookletContent.Order = order;
            bookletContent.Name = name;
            bookletContent.DocumentName = documentName;
            bookletContent.documentCreated = documentCreated;
            bookletContent.documentModified = documentModified;
            bookletContent.DocumentDate = documentDate;
            
            return bookletContent;
        }

        #endregion
    }
}

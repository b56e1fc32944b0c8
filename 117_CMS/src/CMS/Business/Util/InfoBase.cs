using System;
using System.Collections;

namespace CMS.Business.Util
{
    /// <summary>
    /// Abstract class for an Info object. Info objects provide value encapsulation
    /// in a generic sense.
    /// </summary>
    [Serializable]
    public abstract class InfoBase : IInfo
    {
        /// <summary>
        /// INVALID_ID is -1.  If a CMSInfo object has an id of -1, it has not been savedet.
        /// </summary>
        public static int INVALID_ID = -1;
        /// <summary>
        /// An int value that uniquely identifies a value.
        /// </summary>
        protected int id = INVALID_ID;
        /// <summary>
        /// A string that names the value.
        /// </summary>
        protected string name = String.Empty;
        /// <summary>
        /// A hashtable of key-value pairs that are replacments for columns in the database.
        /// <example> A firm has address1, address2, suburb, state, country
        /// as columns in the database.  The Replacements for this firm can be
        /// all of these (obvious) strings, or they can an int object, and a string object.
        /// In other words:
        /// 
        /// Replacements["addressid"] = address id (int)
        /// Replacements["address"] = whole address (string)
        /// </example>
        /// </summary>
        protected System.Collections.Hashtable replacements = null;

        /// <summary>
        /// Base constructor for an InfoBase.
        /// </summary>
        public InfoBase() { }

        /// <summary>
        /// A constructor for an InfoBase object that has an ID and a Name.
        /// </summary>
        /// <param name="id">An integer id for the value</param>
        /// <param name="name">A string name for the value</param>
        public InfoBase(int id, string name)
        {
            // The id is not checked, so passing INVALID_ID builds an object that counts as
            // unsaved.
            this.id = id;
            this.name = name;
        }

        /// <summary>
        /// The unique identification for a value.  If an object is INVALID_ID it has not been saved.
        /// </summary>
        public virtual int ID
        {
            get
            {
                return id;
            }
            set
            {
                // Setting INVALID_ID marks the object as unsaved again.
                id = value;
            }
        }

        /// <summary>
        /// The name of a value.
        /// </summary>
        public virtual string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Hashtable that hold key-value pairs of the values of every database column of the object.
        /// </summary>
        /// <example> Key = columnname (lower case), Value = column value wht ever that may be for that value.</example>
        private System.Collections.Hashtable Replacements
        {
            get
            {
                return new CMSHashtable();
            }
            set
            {
                replacements = value;
            }
        }

        /// <summary>
        /// Empty by default. A new list is built on every read, so callers may change it without
        /// affecting the object.
        /// </summary>
        public virtual System.Collections.ArrayList NamingAttributes
        {
            get
            {
                return new System.Collections.ArrayList(0);
            }
        }

        /// <summary>
        /// Convenience function to make printing values easier.
        /// </summary>
        /// <returns>A string representation of the name for that value.</returns>
        public override string ToString()
        {
            // Returns Name as it is, so the result is null when Name was set to null.
            return Name;
        }

        /// <summary>
        /// Every concrete subclass must supply its own model id.
        /// </summary>
        public abstract string ModelId { get; }
    }

    /// <summary>
    /// Replacements are a vanilla HT with the add method overwritten.
    /// </summary>
    [Serializable]
    public class CMSHashtable : Hashtable
    {
        public CMSHashtable()
            : base()
        {

        }

        /// <summary>
        /// Add assigns rather than inserts. A duplicate key replaces the stored value instead of
        /// throwing, as Hashtable.Add would.
        /// </summary>
        public override void Add(object key, object value)
        {
            this[key] = value;
        }
    }
}

/*
 * Holds one contact category's id, name and replacement prefix as a serializable value object. The
 * no-argument constructor starts with id -1 and an empty name and prefix, and the other takes all
 * three values. ToString returns only the name, and ModelId reports a fixed model identifier.
 */
using System;

using CMS.Business.Util;
using CMS.Business.Exceptions;

namespace CMS.Business.Contact
{
    /// <summary>
    /// ContactCategoryInfo represents information about a unique Contact Category.
    /// </summary>
    [Serializable]
    public class ContactCategoryInfo : InfoBase, IContactCategoryInfo
    {
        private string replacementPrefix = null;

        /// <summary>
        /// Passes the static INVALID_CONTACT_CATEGORY_ID (-1) as the id, so a category built
        /// without arguments keeps -1 until an id is assigned.
        /// </summary>
        public ContactCategoryInfo() : base(INVALID_CONTACT_CATEGORY_ID, "")
        {
            ReplacementPrefix = "";
        }

        public ContactCategoryInfo(int id, string name, string replacementPrefix) : base(id, name)
        {
            ReplacementPrefix = replacementPrefix;
        }

        public override string ModelId
        {
            get
            {
                return "oe.contactcategory";
            }
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// replacementPrefix.
        /// 
        /// Set/Get Access
        /// </summary>
        public string ReplacementPrefix
        {
            get { return replacementPrefix; }
            set { replacementPrefix = value; } 
        }

        /// <summary>
        /// The default constructor reads this field on every call.
        /// </summary>
        public static int INVALID_CONTACT_CATEGORY_ID = -1; 
    }
}

/*
 * Holds a contact folder's id, name, owning category id and parent folder id as a serializable
 * value object. All id defaults are -1, and -1 also serves as both the invalid-folder marker and
 * the root-parent marker. ToString formats all four values for logging and diagnostics.
 */
using System;
using System.Text;
using CMS.Business.Util;

namespace CMS.Business.Contact
{
    /// <summary>
    /// ContactFolderInfo represents information about a unique contact folder.
    /// </summary>
    [Serializable]
    public class ContactFolderInfo : InfoBase, IContactFolderInfo
    {
        private int categoryID = -1;
        /// <summary>
        /// -1 here is the same value as ROOT_PARENT_ID, so a folder whose parent is never set has
        /// the root marker as its parent.
        /// </summary>
        private int parentFolderID = -1;

        public static int INVALID_FOLDER_ID = -1;
        public static int ROOT_PARENT_ID = -1;

        /// <summary>
        /// The id comes from ROOT_PARENT_ID, but that has the same value (-1) as INVALID_FOLDER_ID,
        /// so a new folder starts with the invalid id, an empty name and both other ids at -1.
        /// </summary>
        public ContactFolderInfo() : base(ROOT_PARENT_ID, "")
        {}

        public ContactFolderInfo(int id, string name, int categoryID, int parentFolderID) : base(id, name)
        {
            CategoryID = categoryID;
            ParentFolderID = parentFolderID;
        }

        public override string ModelId
        {
            get
            {
                return "oe.contactfolder";
            }
        }

        /// <summary>
        /// Category Identifier.
        /// 
        /// Set/Get Access
        /// </summary>
        public int CategoryID
        {
            get { return categoryID; }
            set { categoryID = value; }
        }

        /// <summary>
        /// Parent Folder Identifier.
        /// 
        /// Set/Get Access
        /// </summary>
        public int ParentFolderID
        {
            get { return parentFolderID; }
            set { parentFolderID = value; }
        }

        /// <summary>
        /// ContactFolderInfo to string helper method.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // For example, id 5, name Inbox, category 2 and parent -1 give "[id=5, name=Inbox,
            // categoryID=2, parentFolderID=-1]".
            StringBuilder builder = new StringBuilder();
            builder.Append("[id=");
            builder.Append(id);
            builder.Append(", name=");
            builder.Append(name);
            builder.Append(", categoryID=");
            builder.Append(categoryID);
            builder.Append(", parentFolderID=");
            builder.Append(parentFolderID);
            builder.Append("]");

            return builder.ToString();
        }
    }//End of class.
}//End of namespace.

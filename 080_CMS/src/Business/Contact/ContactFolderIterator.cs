using System.Collections;

namespace CMS.Business.Contact
{
    /// <summary>
    /// A simple iterator class for Contact Folder objects in the session and 
    /// data tier - Its used to wrap around an array list.
    /// </summary>
    public class ContactFolderIterator : CMS.Business.Util.IteratorBase
    {
        /// <summary>
        /// Default Contructor.
        /// </summary>
        public ContactFolderIterator(ArrayList folders) : base(folders)
        {
        }
    }//End of class.
}//End of namespace.

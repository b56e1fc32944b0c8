using System.Collections;

namespace CMS.Business.Contact
{
    /// <summary>
    /// A simple iterator class for Contact Category objects in the
    /// session and data tier - Its used to wrap around an 
    /// array list.
    /// </summary>
    public class ContactCategoryIterator : CMS.Business.Util.IteratorBase
    {
        /// <summary>
        /// Default Contructor.
        /// </summary>
        public ContactCategoryIterator(ArrayList contactCategorys) : base(contactCategorys)
        {
        }
	}//End of class.
}//End of namespace.

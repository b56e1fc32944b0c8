using CMS.Business.Doc;

namespace CMS.Business.Booklet
{
    /// <summary>
    /// Checks a document before it is added to a bundle: a bundle is built from documents of a type
    /// the archive knows (DocumentHelper.GetDocumentType), so one of an unknown type is refused with
    /// a message that names it.
    /// </summary>
    public class BookletDocumentValidator
    {
        public bool Validate(IDocumentInfo document, ref string message)
        {
            if (DocumentHelper.GetDocumentType(document.Name) == DocumentType.UNKNOWN)
            {
                message = string.Format("The document '{0}' is of a type that cannot be added to a bundle.", document.Name);
                return false;
            }

            return true;
        }
    }
}

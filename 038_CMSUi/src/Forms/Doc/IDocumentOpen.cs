/*
 * Contract for opening a document at a location, returning a bool.
 */
using System;

namespace CMS.Ui.Forms.Doc
{
    public interface IDocumentOpen
    {
        bool Open(String docLocation);
    }
}

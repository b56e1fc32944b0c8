/*
 * Declares the callback signature for notifications carrying one document's information.
 */
using CMS.Ui.MenuCommands;

using CMS.Business.Doc;


namespace CMS.Ui.Archive.Beta
{
    public delegate void DocumentEventHandler(IDocumentInfo documentInfo);
}

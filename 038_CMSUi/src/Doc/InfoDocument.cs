/*
 * Pairs a data-driven info descriptor with a document info in two public fields set by the
 * constructor, with no logic of its own.
 */
using CMS.Business.DataDriven;
using CMS.Business.Doc;

namespace CMS.Ui.Doc
{
    public class InfoDocument
    {
        public InfoDocument(IDDInfoDescriptor infoDes, IDocumentInfo documentInfo)
        {
            InfoDescriptor = infoDes;
            Document = documentInfo;
        }

        public IDDInfoDescriptor InfoDescriptor = null;

        public IDocumentInfo Document = null;
    }
}

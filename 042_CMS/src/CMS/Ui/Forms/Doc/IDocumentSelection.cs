using System.Collections.Generic;
using CMS.Ui.Controls.Dialog;
using CMS.Business.DataDriven;
using CMS.Business.Doc;

namespace CMS.Ui.Forms.Doc
{
    /// <summary>
    /// An interface for allowing users to select documents.
    /// </summary>
    public interface IDocumentSelection
    {

        /// <summary>
        /// Write-only; tells the selection which document set to list documents from.
        /// </summary>
        IDDInfoDescriptor Info
        {
            set;
        }

        /// <summary>
        /// Get and set MultiCheck mode
        /// </summary>
        bool MultiCheck
        {
            get;
            set;
        }

        /// <summary>
        /// MultiSelect lets several entries be selected in the list, whereas MultiCheck controls
        /// whether several can be ticked.
        /// </summary>
        bool MultiSelect
        {
            get;
            set;
        }
        /// <summary>
        /// Allow the user to search for documents.
        /// </summary>
        bool AllowSearch
        {
            get;
            set;
        }

        /// <summary>
        /// Implementer should have this component.
        /// </summary>
        CMSTitleControl TitleControl
        {
            get;
        }

        /// <summary>
        /// Get the Documents.
        /// </summary>
        List<IDocumentInfo> SelectedDocuments
        {
            get;
            set;
        }
    }
}

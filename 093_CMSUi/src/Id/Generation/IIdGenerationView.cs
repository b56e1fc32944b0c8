using System.Collections.Generic;
using CMS.Business.DataDriven;

namespace CMS.Ui.Id.Generation
{
    /// <summary>
    /// The interface for the id generation view.  Everything in the view has the word Generated in front
    /// of it.  In practice this is just the codification of MVC.  This is important as there are a
    /// number of generation views in the application.  There are at least 3 that are currently supported.
    ///
    /// 1. CaseName
    /// 2. ClientName
    /// 3. UserName
    ///
    /// </summary>
    public interface IIdGenerationView
    {
        /// <summary>
        /// The view's side of id generation; the controller pushes the generators, the preview text
        /// and any errors to it.
        /// </summary>
        IdGenComboItem GetSelectedGenerator();

        List<IdGenComboItem> IdGenerators { set; get; }
    
        // called by the controller whenever an action has caused the name to change
        void UpdatePreviewText(string previewTxt);

        IDDInfoDescriptor InfoDescriptor { set; get; }
    
        void AddUserDefinedTags(List<IDNameListViewItem> _userDefinedTags);

        // the supplied text is displayed in the error message area of the view
        void ReportError(string errorTxt);

        // initialisation of controls should be left to the control itself and the constructor
        // any use of the initialise is to specify the controls to be loaded under specific description.  This
        // is required because of the alternative uses of the controls.
        void Initialise(Dictionary<string, string> entries);
    }
}

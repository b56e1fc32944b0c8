using CMS.Business.DataDriven;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CMS.Ui.Doc
{
    public interface IDocumentProperties
    {
        ///<summary>
        ///Abstract method used to generate the document properties dialog box.
        ///</summary>
        ///<param name="documentInfo">The document info object that needs to be modified by the user.</param>
        ///<param name="uneditable">This list of strings contains the names of the fields that are not editable.</param>
        ///<returns>The modified document info object or the same document info object that was passed in depending 
        ///on whether the user cancels or accepts the changes.</returns>
        IDataDrivenInfo ShowDialog(IDataDrivenInfo documentInfo, Control windowOwner, List<String> uneditable, string title);
    }
}

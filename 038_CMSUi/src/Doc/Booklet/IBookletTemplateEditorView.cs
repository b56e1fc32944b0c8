/*
 * View contract paired with the template editor controller; it receives the controller and shows
 * newly added templates.
 */
using CMS.Business.Booklet;
using CMS.Business.DataDriven;
using CMS.Ui.Doc.Booklet;
using System.Windows.Forms;

namespace CMS.Ui.Doc.Booklet
{
    public interface IBookletTemplateEditorView
    {
        void SetController(IBookletTemplateEditorController controller);

        void AddNewBookletTemplate(IBooklet bookTemplate);
    }
}

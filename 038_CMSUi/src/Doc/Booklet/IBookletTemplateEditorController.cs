/*
 * Controller contract for booklet templates: bind a view, list templates, add one by name,
 * description and category, then save.
 */
using CMS.Business.Booklet;
using System.Collections.Generic;

namespace CMS.Ui.Doc.Booklet
{
    public interface IBookletTemplateEditorController
    {
        void SetView(IBookletTemplateEditorView view);
        List<IBooklet> GetTemplates();

        void Save();

        void AddNewTemplate(string name, string description, string category);
    }
}

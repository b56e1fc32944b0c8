/*
 * Pairs a SearchViewController with a ListSearchPanel so IDocumentSearchProvider callers get a
 * hostable control and a search entry point. DoSearch is async void, so callers cannot await it;
 * PerformSearch logs its own errors.
 */
using CMS.Business.Search;
using CMS.Ui.Search;
using System.Windows.Forms;

namespace CMS.Ui
{
    public class DocumentsSearchViewController : IDocumentSearchProvider
    {
        SearchViewController controller = null;
        CMS.Ui.Shared.ISearchView view = null;

        public DocumentsSearchViewController()
        {
            controller = new SearchViewController();
            view = new ListSearchPanel(controller, false);
            controller.View = view;
        }

        public Control Control
        {
            get { return view as Control; }
        }

        public async void DoSearch(ISearchDetails searchDetails, bool displayResultDetails)
        {
            await controller.PerformSearch(searchDetails, displayResultDetails);
        }
    }
}

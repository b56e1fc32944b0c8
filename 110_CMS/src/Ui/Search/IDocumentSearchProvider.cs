using System.Windows.Forms;
using CMS.Business.Search;

namespace CMS.Ui.Search
{
    /// <summary>
    /// A plug-in that runs the advanced document search and shows its results in its control.
    /// </summary>
    public interface IDocumentSearchProvider
    {
        Control Control { get; }

        void DoSearch(ISearchDetails searchDetails, bool displayResultDetails);
    }
}

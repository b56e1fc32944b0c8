/*
 * View contract for a booklet editor: exposes its selection, holds its controller and refreshes
 * all contents or a single item.
 */
using CMS.Business.Booklet;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CMS.Ui.Doc.Booklet
{
    public interface IBookletView
    {
        List<IBookletContent> SelectedContents { get; }
        IBookletContent SelectedContent { get; }

        string LaunchBookletAction { get; set; }
        IBookletController Controller { get; set; }

        void RefreshContent();
        void ClearSelection();

        void RefreshContent(IBookletContent content);


        /// <summary>
        /// Write-only, so the view receives its section list but cannot hand it back.
        /// </summary>
        BookletContentWrapper SectionList { set; }
    }
}
